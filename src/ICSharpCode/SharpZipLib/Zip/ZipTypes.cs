/*
 * Zip-layer enums, storage and data-source interfaces, and the delegate for test-progress
 * callbacks.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Stored 0, Deflated 8 and Deflate64 9 are the ZIP format's method codes, so values are sparse
	/// and casting an arbitrary int may name no member.
	/// </summary>
	public enum CompressionMethod
	{
		Stored = 0,
		Deflated = 8,
		Deflate64 = 9,
		BZip2 = 11,
		WinZipAES = 99
	}

	public enum FileUpdateMode
	{
		Safe,
		Direct
	}

	/// <summary>
	/// UpdateMode reports Safe or Direct; the methods cover both a temporary-output path and a
	/// direct update of an existing stream.
	/// </summary>
	public interface IArchiveStorage
	{
		FileUpdateMode UpdateMode { get; }
		System.IO.Stream GetTemporaryOutput();
		System.IO.Stream ConvertTemporaryToFinal();
		System.IO.Stream MakeTemporaryCopy(System.IO.Stream stream);
		System.IO.Stream OpenForDirectUpdate(System.IO.Stream stream);
		void Dispose();
	}

	public interface IDynamicDataSource
	{
		System.IO.Stream GetSource(ZipEntry entry, string name);
	}

	public interface IStaticDataSource
	{
		System.IO.Stream GetSource();
	}

	internal interface ITaggedDataFactory
	{
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}

	public enum TestOperation
	{
		Initialising,
		EntryHeader,
		EntryData,
		EntryComplete,
		MiscellaneousTests,
		Complete
	}

	public enum TestStrategy
	{
		FindFirstError,
		FindAllErrors
	}

	public enum UseZip64
	{
		Off,
		On,
		Dynamic
	}

	public delegate void ZipTestResultHandler(TestStatus status, string message);
}
