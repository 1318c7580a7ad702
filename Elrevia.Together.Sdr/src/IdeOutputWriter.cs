/*
 * Writes text to one IDE output pane, created with a localized title on first use and kept in a
 * static field. Each write also shows the output window.
 */
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Output;
using Elrevia.Together.OpenAPI3.Resources;

internal
class IdeOutputWriter
{
  internal static void WriteToOutputPane(string text)
  {
    if (outputPane == null)
    {
      outputPane = IdeCoreAccess.IdeOutput.Add(Resources2.GetString2("$outputPaneTitle"));
    }

    outputPane.OutputText(text, true);
    IdeCoreAccess.IdeOutput.Visible = true;
  }

  private static IIdeOutputPane outputPane = null;
}
