// Stand-in for J#'s java.io.FileOutputStream: as in Java, flushing a file stream that is already
// closed does nothing (the engine's report manager flushes after a reporter has closed the stream).
namespace java.io
{
	public partial class FileOutputStream
	{
		public override void flush()
		{
			if (stream.CanWrite)
			{
				stream.Flush();
			}
		}
	}
}
