/*
 * Routes messages. User-facing text goes to the IDE output pane, either always or only while a
 * static enabled flag, off by default, is set. Trace lines prefixed with arrows or pluses go to
 * OutputWriter.
 */
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.OpenAPI3.SDA;

internal
class MessageLog
{
  internal static void WriteToIde(string text)
  {
    IdeOutputWriter.WriteToOutputPane(text);
  }

  internal static void WriteIfEnabled(string text)
  {
    if (GetEnabled())
    {
      IdeOutputWriter.WriteToOutputPane(text);
    }
  }

  private static bool enabled = false;
  internal static void SetEnabled(bool value)
  {
    enabled = value;
  }

  internal static bool GetEnabled()
  {
    return enabled;
  }

  internal static void WriteDebug(string text)
  {
    OutputWriter.Write("--> " + text);
  }

  /// <summary>
  /// Writes the heading, then each item indented by four spaces. A null item throws when ToString
  /// is called on it.
  /// </summary>
  internal static void WriteList(string text, object[] items)
  {
    OutputWriter.Write("--> " + text);
    foreach (object item in items)
    {
      OutputWriter.Write("    " + item.ToString());
    }
  }

  internal static void WriteNewObject(SdaObject sdaObject)
  {
    OutputWriter.Write("+++ New Object " + sdaObject.Name);
  }

  internal static void WriteNewMessage(SdaMessage message)
  {
    OutputWriter.Write("+++ New Message " + message.OperationName + " on " + message.DestinationObject.Name);
  }
}
