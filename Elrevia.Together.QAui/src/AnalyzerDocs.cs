/*
 * Finds the documentation file for an analyzer under the plugin root's docs folder and shows it in
 * the IDE. HTML files open in the internal browser, and RTF files are read into a string. Both
 * first try a name suffixed with the current thread culture's two-letter language code, then the
 * plain name. When neither file exists, nothing opens and the text is empty. It also selects the
 * source range an audit message points to.
 */
using System;
using Elrevia.Together.InternalAPI.IDEInterop;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using Elrevia.Together.OpenAPI3.Config;
using System.IO;
using System.Threading;
using System.Globalization;
using Elrevia.SCI;

class AnalyzerDocs
{
	public static void OpenUrl(String url)
	{
		IdeService.Instance.OpenURLInInternalBrowser(url);
	}

	public static void OpenAnalyzerDocs(IAnalyzerDescriptor analyzer)
	{
		OpenDocFile(analyzer.getId());
	}
	public static void OpenAuditMessageDocs(IAuditMessage message)
	{
		// A message without an analyzer opens nothing.
		if (message.getAnalyzer() != null)
		{
			OpenDocFile(message.getAnalyzer().getId());
		}
	}
	private static void OpenDocFile(String analyzerId)
	{
		// For analyzer id "X" under a German culture, docs\X.de.html is checked before
		// docs\X.html.
		String docBase = PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.ROOT_DIR) + "\\docs\\" + analyzerId;
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		String language = culture.TwoLetterISOLanguageName;
		String docPath = null;
		if (File.Exists(docBase + "." + language + ".html"))
		{
			docPath = docBase + "." + language + ".html";
		}
		else if (File.Exists(docBase + ".html"))
		{
			docPath = docBase + ".html";
		}
		if (docPath != null)
		{
			IdeService.Instance.OpenURLInInternalBrowser("file://" + docPath);
		}
	}

	public static String GetAnalyzerDocText(IAnalyzerDescriptor analyzer)
	{
		return ReadDocText(analyzer.getId());
	}

	private static String ReadDocText(String analyzerId)
	{
		String text = "";

		String docBase = PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.ROOT_DIR) + "\\docs\\" + analyzerId;
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		String language = culture.TwoLetterISOLanguageName;
		String docPath = null;
		if (File.Exists(docBase + "." + language + ".rtf"))
		{
			docPath = docBase + "." + language + ".rtf";
		}
		else if (File.Exists(docBase + ".rtf"))
		{
			docPath = docBase + ".rtf";
		}
		if (docPath != null)
		{
			StreamReader reader = null;
			// Any exception while opening or reading is swallowed, so the caller gets an empty
			// string; finally closes the reader only if it was opened.
			try
			{
				reader = File.OpenText(docPath);
				text = reader.ReadToEnd();
			} 
			catch (Exception) 
			{
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}

		}

		return text;
	}

	public static void SelectAuditMessageSource(IAuditMessage message)
	{

		AptDeclaration scope = null;
		if (message.getPosition() != null)
		{
			scope = message.getPosition().getScope();
		}
		if (scope == null)
		{
			return;
		}

		// The AptObject cast throws if the scope is another type; a non-SciObject underlying
		// object just ends quietly.
		SciObject element = ((AptObject)scope).getUnderlyingObject() as SciObject;
		if (element == null)
		{
			return;
		}

		IdeService.Instance.SelectElement(element,
			message.getPosition().getStartOffset(), message.getPosition().getEndOffset());
	}
}
