/*
 * Deflate strategy choice; Default is 0 and HuffmanOnly is 2.
 */
namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	public enum DeflateStrategy
	{
		Default,
		Filtered,
		HuffmanOnly
	}
}
