/*
 * Walks an AuditItem tree depth-first, keeps the rule items that pass a selection filter, and
 * exposes their analyzer descriptors together with an empty result container (an audit list or a
 * metric tree) held in a shared listener slot. Opener is a static helper that builds help-file
 * paths from the application home, the inspector folder, an optional locale and a language, falls
 * back from localized to neutral docs, and asks the IDE to show pages, diagrams or source
 * positions.
 */
using System;
using System.Collections;
using System.IO;
using Elrevia.SCI;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using Elrevia.Together.QAui.Core.ListModel;
using Elrevia.Together.QAui.Core.Registry;
using Elrevia.Together.QAui.Core.TreeModel;
using Elrevia.Together.QAui.Gate;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.QA;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Together.QAui.AuditView
{
	internal class FactoryQAModel
	{
		private ArrayList qaAudits;
		private ILogListener auditItems;

		/// <summary>
		/// The rule list is built once here, so later changes to the tree are not reflected.
		/// </summary>
		internal FactoryQAModel(AuditItem qaRoot, bool selected)
		{
			initAuditList(qaRoot, selected);
		}

		public ILogListener Listener
		{
			set {auditItems = value;}
			get { return auditItems; }
		}

   		/// <summary>
   		/// The root itself is never tested; only its children and their descendants can be
   		/// collected.
   		/// </summary>
   		private void initAuditList(AuditItem qaRoot, bool selected)
		{
			qaAudits = new ArrayList();
			for (int i = 0; i < qaRoot.Count; ++i)
			{
				AuditItem ai = qaRoot[i];
				addItem(ai, selected);
			}
		}   
		
		/// <summary>
		/// Pre-order recursion: an item is added before its children, so the list follows tree
		/// order, and non-QA_ITEM nodes are still searched for QA items below them.
		/// </summary>
		private void addItem(AuditItem item, bool selected)
		{
			if (item.Type == AuditItem.QA_ANALYZER)
			{
				// With selected true only enabled items pass; with false every QA item passes,
				// whatever its Enabled state.
				if (selected && item.Enabled || !selected)
				{
					qaAudits.Add(item);
				}
			}
			for (int i = 0; i < item.Count; ++i)
			{
				AuditItem ai = item[i];
				addItem(ai, selected);
			}
		}

		/// <summary>
		/// Items whose Tag is not a descriptor are skipped, so the array can be shorter than the
		/// collected list, and it is empty when none match.
		/// </summary>
		public IAnalyzerDescriptor[] getAnalizers()
		{
			ArrayList aList = new ArrayList();
			for (int i = 0; i < qaAudits.Count; ++i)
			{
				AuditItem ai = qaAudits[i] as AuditItem;
				if (ai.Tag != null && ai.Tag is IAnalyzerDescriptor)
				{
					aList.Add(ai.Tag);
				}
			}
			return (IAnalyzerDescriptor[])aList.ToArray(typeof(IAnalyzerDescriptor));
		}		
	}

	internal class FactoryAuditModel : FactoryQAModel
	{
		internal FactoryAuditModel(AuditItem qaRoot, bool selected)
			: base(qaRoot, selected)
		{
			// The base constructor has already collected the rules by the time the listener is
			// assigned; Audits returns null if Listener is later set to another type.
			Listener = new AuditListItems(new AuditListModel(null));
		}
		
		public AuditListItems Audits
		{
			get{ return Listener as AuditListItems; }
		}
	}

	internal class FactoryMetricModel : FactoryQAModel
	{
		internal FactoryMetricModel(AuditItem qaRoot, bool selected)
			: base(qaRoot, selected)
		{
			// Metrics returns null if Listener is later replaced with something other than
			// MetricTreeItems.
			Listener = new MetricTreeItems(new MetricTreeModel(null));
		}
		
		public MetricTreeItems Metrics
		{
			get{ return Listener as MetricTreeItems; }
		}
	}

	internal class Opener 
	{
		/// <summary>
		/// The private constructor prevents instances; every member is static.
		/// </summary>
		private Opener()
		{
		}

		public static void OpenBrowser(string url)
		{
			IdeService.Instance.OpenURLInInternalBrowser(url);
		}
		
		public static void OpenExplanation(IAnalyzerDescriptor descriptor, string language)
		{
			string fileName = getLocalFile(descriptor, language, "html");
			// Nothing opens when neither the localized nor the neutral HTML page exists.
			if (fileName != null) IdeService.Instance.OpenURLInInternalBrowser("file://" + fileName);
		}

		public static void OpenExplanation(IAuditMessage message, string language)
		{
			if (message.getAnalyzer() != null) OpenExplanation(message.getAnalyzer(), language);
		}

		/// <summary>
		/// Returns the empty string both when no RTF file is found and when opening or reading it
		/// throws, so callers cannot tell the two cases apart.
		/// </summary>
		public static string ReadExplanation(IAnalyzerDescriptor descriptor, string language)
		{
			string fileContent = "";
			string fileName = ExplanationRtfFile(descriptor, language);
			if (fileName != null) 
			{
				StreamReader sr = null;
				try 
				{
					sr = File.OpenText(fileName);
					fileContent = sr.ReadToEnd();
				}
				catch (Exception) {}
				finally { if (sr != null) sr.Close(); }
			}
			return fileContent;
		}

		public static string ExplanationRtfFile(IAnalyzerDescriptor descriptor, string language)
		{
			return getLocalFile(descriptor, language, "rtf");
		}
		
		public static string ExplanationHtmlFile(IAnalyzerDescriptor descriptor, string language)
		{
			return getLocalFile(descriptor, language, "html");
		}
		
		public static string BlankHtmlFile()
		{
			return FolderGate.GetInstance().GetQAApplicationHome() + "\\transform\\blank.html";
		}

		public static void OpenDiagram(string fileName)
		{
			try 
			{
				IQADocumentManager iqa = ServiceProvider.Instance.GetService(typeof(IQADocumentManager)) as IQADocumentManager;
				if (iqa != null) 
				{
					iqa.getDocument(fileName);
					IdeService.Instance.OpenDiagram(fileName);
				}
			}
			catch (Exception e)
			{
				// Failures from the document manager or the IDE are only traced, and only when
				// debug tracing at error level is on.
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) Tracer.Trace(Tracer.ERROR,e);
			}
		}

		/// <summary>
		/// Returns the parts only for a class split into more than one part; any other object or a
		/// single-part class gives null.
		/// </summary>
		public static Elrevia.SCI.SciClassPart[] getOpenAction(com.elrevia.velbero.apt.AptDeclaration ad)
		{
			if (ad == null) return null;
			Elrevia.SCI.SciObject so = ad.getUnderlyingObject() as Elrevia.SCI.SciObject;
			if (so == null) return null;

			if (so is Elrevia.SCI.SciClass)
			{
				Elrevia.SCI.SciClass cls = (Elrevia.SCI.SciClass)so;
				ArrayList parts = new ArrayList();
				if (!cls.IsSingleParted)
				{
					foreach (SciClassPart p in cls.Parts)
					{
						parts.Add(p);
					}
				}
				if (parts.Count > 1) 
					return (SciClassPart[])parts.ToArray(typeof(SciClassPart));
				
			}
			return null;
		}

		public static void Open(com.elrevia.velbero.apt.AptDeclaration ad)
		{
			if (ad == null) return;
			Elrevia.SCI.SciObject so = ad.getUnderlyingObject() as Elrevia.SCI.SciObject;
			if (so == null) return;

			// Passing the start offset twice gives an empty selection at the element's start.
			IdeService.Instance.SelectElementInCenter(so, so.Positions.StartOffset, so.Positions.StartOffset);
		}

		public static void Open(SciClassPart part)
		{
			IdeService.Instance.OpenSourceFile(part);
		}

		/// <summary>
		/// The position's scope picks the element, while the message's own offsets set the
		/// selection; without a position nothing happens.
		/// </summary>
		public static void Open(com.elrevia.velbero.core.audit.IAuditMessage message)
		{
			AptDeclaration ad = null;
			if (message.getPosition() != null)
			{
				ad = message.getPosition().getScope();
			}
			if (ad == null) return;
			Elrevia.SCI.SciObject so = ad.getUnderlyingObject() as Elrevia.SCI.SciObject;
			if (so == null) return;

			IdeService.Instance.SelectElementInCenter(so, message.getPosition().getStartOffset(), message.getPosition().getEndOffset());
		}
	
		/// <summary>
		/// With home H, inspector folder "audit", locale "de" and language L this yields
		/// H\audit\nl\de\docs\L\; with no locale it yields H\audit\docs\L\. The trailing backslash
		/// lets callers append the file name directly.
		/// </summary>
		private static string getRoot(IAnalyzerDescriptor descriptor, string language, string locale)
		{
			string ip = getInspectorPath(descriptor);
			string root = FolderGate.GetInstance().GetQAApplicationHome() + "\\" + ip;
			if (locale != null && locale.Length > 0)
			{
				return root + "\\nl\\" + locale + "\\docs\\" + language + "\\";
			} 
			else 
			{
				return root + "\\docs\\" + language + "\\";
			}
		}

		/// <summary>
		/// For id R1 and ext "rtf" the localized R1.rtf is checked first, then the neutral one;
		/// null when neither exists.
		/// </summary>
		private static string getLocalFile(IAnalyzerDescriptor descriptor, string language, string ext)
		{
			string root = getRoot(descriptor, language, Locale);
			string id = descriptor.getId();
			if (System.IO.File.Exists(root + id + "." + ext)) return root + id + "." + ext;

			root = getRoot(descriptor, language, null);
			if (System.IO.File.Exists(root + id + "." + ext)) return root + id + "." + ext;

			return null;
		}

		public static string Locale
		{
			get
			{
				// Taken from the thread's culture rather than its UI culture, for example "de" for
				// a German culture.
				return System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
			}
		}
			
		/// <summary>
		/// Does the same lookup as getLocalFile but reports where it matched: the locale code, the
		/// empty string for the neutral folder, or null when no file exists.
		/// </summary>
		public static string getLocale(IAnalyzerDescriptor descriptor, string language, string ext)
		{
			string root = getRoot(descriptor, language, Locale);
			string id = descriptor.getId();
			if (System.IO.File.Exists(root + id + "." + ext)) return Locale;

			root = getRoot(descriptor, language, null);
			if (System.IO.File.Exists(root + id + "." + ext)) return "";

			return null;
		}

		public static string getInspectorPath(IAnalyzerDescriptor descriptor)
		{
			// The cast throws InvalidCastException if the inspector is not an
			// IExtensionDescriptor; the result is decided by the suffix of the location's last
			// segment, and any other folder gives null.
			string s = ((IExtensionDescriptor)descriptor.getInspector()).getLocation().getFile();
			s = FolderGate.trimLastSlash(s);

			if (s.EndsWith("audit")) return "audit";
			if (s.EndsWith("detect")) return "detect";
			if (s.EndsWith("metric")) return "metric";
			return null;
		}

	}
}
