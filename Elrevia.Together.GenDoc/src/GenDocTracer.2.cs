/*
 * Writes text from the Elrevia.Together.GenDoc.Strings resources to an IDE output pane. The
 * constructor loads the resources, adds a pane titled by the pane_title entry, shows the output
 * and clears the pane. The trace methods then look keys up through that ResourceManager and write
 * the result. The exceptions are traceString, which writes its argument as given, and
 * traceException, which throws.
 */
namespace Elrevia.Together.GenDoc
{
	using System;
	using System.Reflection;
	using System.Resources;
	using Elrevia.Together.OpenAPI3.IDECore;
	using Elrevia.Together.OpenAPI3.IDECore.Output;
	
	public class GenDocTracer
	{
		public GenDocTracer()
		{
			rm = new ResourceManager("Elrevia.Together.GenDoc.Strings", Assembly.GetExecutingAssembly());
			String pane_title = (String) rm.GetObject("pane_title");
	 		outPane = IdeCoreAccess.IdeOutput.Add(pane_title);
			IdeCoreAccess.IdeOutput.Visible = true;
			outPane.Activate();
			outPane.Clear();
			outPane.Activate();
		}

		public void traceKey(String key)
		{
			String outstr = (String) rm.GetObject(key);
			outPane.OutputText(outstr, true);
		}
		
		public String traceKeyAndReturn(String key)
		{
			String outstr = (String) rm.GetObject(key);
			outPane.OutputText(outstr, true);
			return outstr;
		}

		public String getByKey(String key)
		{
			return (String)rm.GetObject(key);
		}

		public void traceError(String text)
		{
			String outerr = (String) rm.GetObject("error");
			outPane.OutputText(outerr + text, true);
		}
		
		public void traceTabbedKey(String key)
		{
			outPane.OutputText("\t", true);
			String outstr = (String) rm.GetObject(key);
			outPane.OutputText(outstr, true);
		}

		public void traceString(String text)
		{
			outPane.OutputText(text, true);
		}
		
		public void traceException(String key)
		{
			String outstr = (String) rm.GetObject(key);
			// The looked-up text becomes the exception message, and nothing is written to the
			// pane.
			throw new Exception(outstr);
		}
		
		#region private section
		private ResourceManager		rm;
		private IIdeOutputPane		outPane;
		#endregion
	}
}
