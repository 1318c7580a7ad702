/*
 * Loader turns command-line arguments into option fields, sets up one static analyzer held in a
 * static field, and runs each named inspector's analyzers over a project. The public static
 * startAudit fixes the order: parseOption, openLog, the instance startAudit, then closeLog. Bad
 * arguments reach usage, which ends the process with exit code 1, and "--list" prints the
 * inspectors and ends it with code 0 before anything runs. For each inspector, findAnalyzers picks
 * the analyzers by the '+' and '-' names and loads any settings file, and loadParams then applies
 * "--p" values, so command-line values are set last.
 */
namespace com.elrevia.velbero.core
{
	using System;
	
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.util;
	
	using java.io;
	
	/// <summary>
	/// This is the main loader class, contains list of available inspectors, and basic
	/// infrastructure to load user defined inspectors/extensions. This class does not
	/// have any interface ie. no user interface any kind, because of expected running
	/// in various environments.
	/// </summary>
	
	public partial class Loader : ILogListener
	{
		/// <summary>
		/// Severity codes passed to the static analyzer's log; prefix maps each one to a label and
		/// any other value to an empty string.
		/// </summary>
		private const int SEVERITY_INFO = 1;
		private const int SEVERITY_DEBUG = 2;
		private const int SEVERITY_ERROR = 3;
		
		/// <summary>
		/// Static, so setupStaticAnalyzer initialises it once per run and the static log methods
		/// reach the same analyzer.
		/// </summary>
		private static IStaticAnalyzer staticAnalyzer = null;
		private static bool				 flag;
		/// <summary>
		/// Names given with a leading '+', stored without the sign; when this list is non-empty,
		/// findAnalyzers chooses only matching categories or analyzers.
		/// </summary>
		private java.util.ArrayList	 runAnalyzer = new java.util.ArrayList();
		/// <summary>
		/// Names given with a leading '-', stored without the sign; findAnalyzers removes their
		/// matches after choosing.
		/// </summary>
		private java.util.ArrayList	 skipAnalyzer = new java.util.ArrayList();
		/// <summary>
		/// Parallel lists: index i in plugInputNames and in plugInputValues come from the same "--p
		/// name=value" argument.
		/// </summary>
		private SafeArrayList			 plugInputNames = new SafeArrayList();
		private SafeArrayList			 plugInputValues = new SafeArrayList();
		/// <summary>
		/// Stays null unless "--plugins" is given, and is then a one-element array passed to init.
		/// </summary>
		private String[]				 exts = null;
		/// <summary>
		/// Filled at the end of parseOption; it is never empty afterwards, because usage ends the
		/// process first.
		/// </summary>
		private String[]				 inspectors;
		private String					 userClassPath = null;
		private String					 logName = null;
		private Writer					 logWriter = null;
		private bool					 quietMode = false;
		private bool					 xmlMode = false;
		private bool					 assertMode = false;
		private bool					 autofixMode = false;
		private bool					 nolog = false;
		private bool					 list = false;
		/// <summary>
		/// Set by "--cfg": findAnalyzers loads settings from it when it exists, and startAudit
		/// saves settings to it when it does not.
		/// </summary>
		private File					 propFile = null;
		
		/// <summary>
		/// Scans the arguments left to right; each option that takes a value consumes the next
		/// argument through ++i. Other arguments that start with neither '-' nor '+' are ignored.
		/// For example, "--inspector X +naming -naming.short" sets inspectors to {X}, runAnalyzer
		/// to {naming} and skipAnalyzer to {naming.short}.
		/// </summary>
		private void  parseOption(String[] args)
		{
			// A valid call needs at least "--inspector name", so fewer than two arguments can
			// never be enough.
			if (args.Length < 2)
				usage();
			var analyzerNames = new SafeArrayList();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i].Equals("--inspector"))
				{
					// The option is the last argument, so no value follows it.
					if (i == args.Length - 1)
						usage();
					analyzerNames.add(args[++i]);
				}
				else if (args[i].Equals("--help"))
				{
					usage();
				}
				else if (args[i].Equals("--list"))
				{
					this.list = true;
				}
				else if (args[i].Equals("--quiet"))
				{
					this.quietMode = true;
				}
				else if (args[i].Equals("--nolog"))
				{
					this.nolog = true;
				}
				else if (args[i].Equals("--xml"))
				{
					this.xmlMode = true;
				}
				else if (args[i].Equals("--assert"))
				{
					this.assertMode = true;
				}
				else if (args[i].Equals("--autofix"))
				{
					this.autofixMode = true;
				}
				else if (args[i].Equals("--plugins"))
				{
					if (i == args.Length - 1)
						usage();
					// A new array is made each time, so a repeated "--plugins" keeps only the last
					// path.
					this.exts = new String[1];
					this.exts[0] = args[++i];
				}
				else if (args[i].Equals("--p"))
				{
					if (i == args.Length - 1)
						usage();
					
					String opt = args[++i];
					// Splits at the first '='. For "depth=3", pos is 5, giving name "depth" and
					// value "3". For "a=b=c" the value is "b=c".
					int pos = opt.IndexOf('=');
					
					// Rejects a missing '=' (pos -1), an empty name such as "=3" (pos 0) and an
					// empty value such as "depth=" (pos at the last character).
					if (pos == 0 || pos == - 1 || pos == opt.Length - 1)
						usage();
					
					plugInputNames.add(opt.Substring(0, (pos) - (0)));
					plugInputValues.add(opt.Substring(pos + 1, (opt.Length) - (pos + 1)));
				}
				else if (args[i].Equals("--f"))
				{
					if (i == args.Length - 1)
						usage();
					this.logName = args[++i];
				}
				else if (args[i].Equals("--cfg"))
				{
					if (i == args.Length - 1)
						usage();
					this.propFile = new File(args[++i]);
				}
				else if (args[i].Equals("--cp"))
				{
					if (i == args.Length - 1)
						usage();
					this.userClassPath = args[++i];
				}
				else if (args[i].Length == 0)
				{
					usage();
				}
				else if (args[i][0] == '-')
				{
					skipAnalyzer.add(args[i].Substring(1, (args[i].Length) - (1)));
				}
				else if (args[i][0] == '+')
				{
					runAnalyzer.add(args[i].Substring(1, (args[i].Length) - (1)));
				}
			}
			
			// At least one "--inspector" is required.
			if (analyzerNames.size() == 0)
				usage();
			
			inspectors = (String[]) analyzerNames.toArray(new String[analyzerNames.size()]);
		}
		
		/// <summary>
		/// Prints the localized usage lines to standard error and ends the process with code 1, so
		/// no caller code runs after it.
		/// </summary>
		private void  usage()
		{
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.Usage_Loader.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.where_options.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.analyzer_option.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.inspector_parameter.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.redirect_output.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.read_settings.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.set_parameter.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.report.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.use_path.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.generate_XML.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.quiet_mode.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.assert.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.show_list.key"));
			System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.help.key"));
			
			System.Console.Error.WriteLine();
			
			System.Environment.Exit((System.Int32) 1);
		}
		
		/// <summary>
		/// Serves "--list". For each named inspector it prints every category and that category's
		/// analyzers; an unknown inspector is logged and skipped. An analyzer is hidden only when
		/// its "language" list parameter exists and its "csharp" entry is false; analyzers without
		/// that parameter are shown. It then shuts the analyzer down and exits with code 0.
		/// </summary>
		private void  findInspectors()
		{
			for (int i = 0; i < inspectors.Length; i++)
			{
				ICodeInspectorDescriptor descriptor = staticAnalyzer.getCodeInspector(inspectors[i]);
				
				if (descriptor == null)
				{
					log(SEVERITY_ERROR, "Loader.inspectorNotFound", new System.Object[]{inspectors[i]});
					continue;
				}
				
				IAnalyzerRegistry registry = descriptor.getRegistry();
				IAnalyzerCategory[] categories = registry.getCategories();
				
				for (int j = 0; j < categories.Length; j++)
				{
					System.Console.Out.WriteLine(categories[j].getName());
					
					System.Collections.IEnumerator it = categories[j].getDescriptors().GetEnumerator();
					while (it.MoveNext() == true)
					{
						IAnalyzerDescriptor analyzerDesc = (IAnalyzerDescriptor) it.Current;
						
						IListParameter param = (IListParameter) analyzerDesc.getParameterRegistry().getParameter("language", 5);
						if (param != null && !param.getBooleanValue("csharp", false))
							continue;
						
						System.Console.Out.WriteLine('\t' + analyzerDesc.getId() + " (" + analyzerDesc.getName() + ")");
					}
				}
			}
			
			staticAnalyzer.shutdown();
			System.Environment.Exit((System.Int32) 0);
		}
		
		/// <summary>
		/// Returns at once if the static analyzer is already set. This loader listens to the
		/// analyzer's log before init, so init's own messages reach it. If init fails, the field is
		/// cleared so a later call starts over, and false is returned.
		/// </summary>
		private bool  setupStaticAnalyzer()
		{
			if (staticAnalyzer != null)
			{
				return true;
			}
			
			staticAnalyzer = Factory.getStaticAnalyzer();
			staticAnalyzer.getLog().addLogListener(this);
			
			if (!staticAnalyzer.init(exts, null, null))
			{
				staticAnalyzer = null;
				return false;
			}
			
			IExtensionDescriptor[] extensions = staticAnalyzer.getExtensions();
			log(SEVERITY_DEBUG, "Loader.extensionsLoaded", new System.Object[]{new java.lang.Integer(extensions.Length)});
			ICodeInspectorDescriptor[] inspectors = staticAnalyzer.getCodeInspectors();
			log(SEVERITY_DEBUG, "Loader.inspectorsLoaded", new System.Object[]{new java.lang.Integer(inspectors.Length)});
			
			return true;
		}
		
		/// <summary>
		/// Returns without running if setup fails.
		/// </summary>
		private void  startAudit(com.elrevia.velbero.apt.AptModel model, IProject project)
		{
			if (!setupStaticAnalyzer())
				return ;
			
			// In list mode findInspectors ends the process, so no analyzers run.
			if (list)
				findInspectors();
			
			// Project log messages also reach this loader, and with "--xml" the project log is
			// switched to XML output.
			project.getLog().addLogListener(this);
			if (xmlMode)
				project.getLog().setXML();
			
			// A single job is shared by all inspectors; nothing in JobControl resets its completed
			// total, so the percentage carries on from one inspector's run into the next.
			JobControl job = new Loader.ConsoleJobControl(this);
			
			for (int i = 0; i < inspectors.Length; i++)
			{
				// findInspector logs an unknown name, which is then skipped.
				ICodeInspectorDescriptor inspector = findInspector(staticAnalyzer, inspectors[i]);
				if (inspector == null)
					continue ;
				
				var analyzers = findAnalyzers(inspector);
				loadParams(inspector, analyzers);
				// findAnalyzers runs before loadParams, so a "--p" value overrides the same
				// setting loaded from the "--cfg" file.
				IAnalyzerDescriptor[] chosen = (IAnalyzerDescriptor[]) analyzers.toArray(new IAnalyzerDescriptor[analyzers.size()]);
				
				// Each inspector runs over the same project with its own filtered analyzer list
				// and the same progress job.
				staticAnalyzer.run(project, chosen, job, IStaticAnalyzer_Fields.PLATFORM_TVS_ID);
				// A settings file named with "--cfg" that does not exist yet receives the settings
				// of this run, so that later runs read them back.
				if (propFile != null && !propFile.exists())
					com.elrevia.velbero.core.misc.XMLConfigStorage.saveSettings(propFile, chosen);
			}
			
			// After the shutdown the next run sets the analyzer up again.
			staticAnalyzer.shutdown();
			// The static field is cleared after shutdown and log removal, so setupStaticAnalyzer
			// builds a new analyzer on its next call.
			staticAnalyzer.getLog().removeLogListener(this);
			staticAnalyzer = null;
		}
		
		/// <summary>
		/// Each '+' or '-' name is tried both as a category, matching all of its analyzers, and as
		/// a single analyzer id; both matches may apply. With no '+' names, every analyzer in the
		/// registry starts chosen. List remove drops only the first equal element, so a descriptor
		/// added twice keeps one copy after a single removal.
		/// </summary>
		private java.util.List findAnalyzers(ICodeInspectorDescriptor inspector)
		{
			IAnalyzerRegistry registry = inspector.getRegistry();
			
			java.util.List analyzers = new java.util.ArrayList();
			
			if (runAnalyzer.size() > 0)
			{
				java.util.Iterator it = runAnalyzer.iterator();
				while (it.hasNext())
				{
					System.String name = (System.String) it.next();
					IAnalyzerCategory category = registry.getCategory(name);
					
					if (category != null)
					{
						IAnalyzerDescriptor[] analyzerDescriptors = category.getDescriptors();
						
						for (int j = 0; j < analyzerDescriptors.Length; j++)
							analyzers.add(analyzerDescriptors[j]);
					}
					
					IAnalyzerDescriptor analyzerDescriptor = registry.getDescriptor(name);
					
					if (analyzerDescriptor != null)
						analyzers.add(analyzerDescriptor);
					
					// A "not found" error is logged only when exactly one inspector is named,
					// since with several inspectors the name may belong to another inspector's
					// registry.
					if (inspectors.Length == 1 && category == null && analyzerDescriptor == null)
						log(SEVERITY_ERROR, "Loader.analyzerNotFound", new System.Object[]{name});
				}
			}
			else
			{
				IAnalyzerDescriptor[] analyzerDescriptors = registry.getDescriptors();
				
				for (int i = 0; i < analyzerDescriptors.Length; i++)
					analyzers.add(analyzerDescriptors[i]);
			}
			
			java.util.Iterator i2 = skipAnalyzer.iterator();
			while (i2.hasNext())
			{
				System.String name = (System.String) i2.next();
				IAnalyzerCategory category = registry.getCategory(name);
				
				if (category != null)
				{
					IAnalyzerDescriptor[] analyzerDescriptors = category.getDescriptors();
					
					for (int j = 0; j < analyzerDescriptors.Length; j++)
						analyzers.remove(analyzerDescriptors[j]);
				}
				
				IAnalyzerDescriptor analyzerDescriptor = registry.getDescriptor(name);
				
				if (analyzerDescriptor != null)
					analyzers.remove(analyzerDescriptor);
				
				if (inspectors.Length == 1 && category == null && analyzerDescriptor == null)
					log(SEVERITY_ERROR, "Loader.analyzerNotFound", new System.Object[]{name});
			}
			
			// Settings are loaded only into the analyzers left after filtering.
			if (propFile != null && propFile.exists())
				com.elrevia.velbero.core.misc.XMLConfigStorage.loadSettings(propFile, (IAnalyzerDescriptor[]) analyzers.toArray(new IAnalyzerDescriptor[analyzers.size()]));
			
			return analyzers;
		}
		
		/// <summary>
		/// Each "--p" name is looked up in the inspector's own parameter registry and in that of
		/// every chosen analyzer. It is set in every registry that has it, and an error is logged
		/// only when no registry has it.
		/// </summary>
		private void  loadParams(ICodeInspectorDescriptor inspector, java.util.List analyzers)
		{
			// The inspector's parameters first, then those of each analyzer chosen to run.
			java.util.List all = new java.util.ArrayList();
			all.add(((IExtensionDescriptor) inspector).getParameterRegistry());
			all.addAll(analyzers);
			
			for (int i = 0; i < plugInputNames.size(); i++)
			{
				System.String pName = (System.String) plugInputNames.get(i);
				System.String pValue = (System.String) plugInputValues.get(i);
				
				bool found = false;
				for (int k = 0; k < all.size(); k++)
				{
					System.Object owner = all.get(k);
					// The list mixes the inspector's registry with analyzer descriptors, so
					// descriptors are unwrapped to their parameter registries here.
					IParameterRegistry registry = owner is IAnalyzerDescriptor ? ((IAnalyzerDescriptor) owner).getParameterRegistry() : (IParameterRegistry) owner;
					IParameter[] ins = registry.getParameters(true);
					for (int j = 0; j < ins.Length; j++)
					{
						// Sets the first parameter whose id matches in each registry; a rejected
						// value is logged but still counts as found.
						if (ins[j].getId().Equals(pName))
						{
							found = true;
							if (!ins[j].setValue(pValue))
							{
								log(SEVERITY_ERROR, "Loader.2", new System.Object[]{pName});
							}
							
							break;
						}
					}
				}
				
				if (!found)
					log(SEVERITY_ERROR, "Loader.parameterNotFound", new System.Object[]{pName});
			}
		}
		
		/// <summary>
		/// Returns null for an unknown inspector name after logging the error; callers skip that
		/// name.
		/// </summary>
		private ICodeInspectorDescriptor findInspector(IStaticAnalyzer manager, System.String iname)
		{
			ICodeInspectorDescriptor descriptor = manager.getCodeInspector(iname);
			
			if (descriptor == null)
				log(SEVERITY_ERROR, "Loader.inspectorNotFound", new System.Object[]{iname});
			return descriptor;
		}
		
		/// <summary>
		/// This function prints out log messages with different severity levels.
		/// </summary>
		/// <param name="severity">Different severity levels.</param>
		/// <param name="msg">Message to print it out.</param>
		private static void  log(System.Int32 severity, System.String msg, System.Object[] values, java.lang.Exception e)
		{
			((com.elrevia.velbero.@internal.core.StaticAnalyzer) com.elrevia.velbero.@internal.core.StaticAnalyzer.getInstance()).log(severity, msg, values, e);
		}
		
		/// <summary>
		/// Delegates with no exception to the overload that writes to the StaticAnalyzer instance's
		/// log. Being static, it can be called without a Loader instance.
		/// </summary>
		private static void  log(System.Int32 severity, System.String msg, System.Object[] values)
		{
			log(severity, msg, values, (java.lang.Exception) null);
		}
		
		private static System.String prefix(System.Int32 severity)
		{
			System.String prefix;
			switch (severity)
			{
				
				case SEVERITY_ERROR: 
					prefix = "ERROR: ";
					break;
				
				case SEVERITY_DEBUG: 
					prefix = "DEBUG: ";
					break;
				
				case SEVERITY_INFO: 
					prefix = "INFO: ";
					break;
				
				default: 
					prefix = "";
					break;
				
			}
			return prefix;
		}
		
		/// <summary>
		/// A new Loader is made on each call, so option fields start fresh, while the static
		/// analyzer field is shared across calls.
		/// </summary>
		public static void  startAudit(com.elrevia.velbero.apt.AptModel model, IProject project, System.String[] args)
		{
			var loader = new Loader();
			
			loader.parseOption(args);
			loader.openLog();
			loader.startAudit(model, project);
			loader.closeLog();
		}
		
		/// <summary>
		/// Internal class used to monitor a particular job.
		/// </summary>
		public class ConsoleJobControl : JobControl
		{
			private Loader enclosingInstance;
			
			/// <summary>
			/// Intentionally does nothing; only percentages are reported.
			/// </summary>
			override public void  start(System.String task)
			{
			}
			
			/// <summary>Notifies the job of its progress.</summary>
			/// <param name="completed">between 0 and 100</param>
			override public void  complete(System.Int32 completed)
			{
				// Receives the rounded running total from JobControl.update. For example,
				// update(0.25) at scale 1.0 adds 25 to the total, so a first call prints the
				// localized label followed by "25%".
				System.Console.Error.WriteLine(com.elrevia.velbero.@internal.core.Messages.getString("Loader.JOB.key") + completed + '%');
			}
			
			public ConsoleJobControl(Loader enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
	}
}
