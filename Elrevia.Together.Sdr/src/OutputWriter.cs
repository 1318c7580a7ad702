/// <summary>
/// Sink for the arrow- and plus-prefixed trace lines that MessageLog writes.
/// </summary>
internal
class OutputWriter
{
  internal static void Write(string text)
  {
  }
}
