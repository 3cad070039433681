/*
 * Event-handler delegate signatures for directory scanning and progress reporting, plus two
 * interfaces: one maps file and directory names to new names, the other decides whether a name
 * matches a filter.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);

	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);

	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);

	public interface INameTransform
	{
		string TransformFile(string name);
		string TransformDirectory(string name);
	}

	public interface IScanFilter
	{
		bool IsMatch(string name);
	}

	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);

	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);

	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
