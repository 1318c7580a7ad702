/*
 * Parses command-line options into include and exclude lists, paired parameter names and values,
 * and flags, then starts the static analyzer platform and runs each named inspector's chosen
 * analyzers over a project. parseArgs must run first to fill inspectors, include, exclude and
 * configFile. run then calls initialize, and either lists analyzers and exits or asks getAnalyzers
 * for each inspector's analyzer set before handing that set to the platform. Problems go through
 * the static error helpers, and a bad command line ends in usage, which throws. ReportMessage
 * turns an audit message into a report entry with its enclosing package, file, type and method
 * names, and ProgressJobControl prints completion percentages.
 */
using System;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.report;
using com.elrevia.velbero.@internal.core;

namespace com.elrevia.velbero.core.misc
{

    /// <summary>
    /// Command line tool for running audit analyzers.
    /// </summary>
    public partial class Loader : ILogListener
    {

        #region Private members

        /// <summary>
        /// Static analyzer instance.
        /// </summary>
        private IStaticAnalyzer platform;

        /// <summary>
        /// List of analyzers to include.
        /// </summary>
        private SafeArrayList include = new SafeArrayList();

        /// <summary>
        /// List of analyzers to exclude.
        /// </summary>
        private SafeArrayList exclude = new SafeArrayList();

        /// <summary>
        /// List of parameter names.
        /// </summary>
        private SafeArrayList paramNames = new SafeArrayList();

        /// <summary>
        /// List of parameter values.
        /// </summary>
        private SafeArrayList paramValues = new SafeArrayList();

        /// <summary>
        /// Plug-ins path.
        /// </summary>
        private string[] pluginPath;

        /// <summary>
        /// List of code inspectors.
        /// </summary>
        private string[] inspectors;

        /// <summary>
        /// Name of audited file.
        /// </summary>
        private string filename;

        /// <summary>
        /// File where to redirect output.
        /// </summary>
        private java.io.PrintWriter flog;

        /// <summary>
        /// Enables quiet mode.
        /// </summary>
        private bool quiet;

        /// <summary>
        /// Generate XML output.
        /// </summary>
        private bool xml;

        /// <summary>
        /// Disable logging.
        /// </summary>
        private bool nolog;

        /// <summary>
        /// Enables auto fix of messages.
        /// </summary>
        private bool autofixEnabled;

        /// <summary>
        /// List code inspectors.
        /// </summary>
        private bool list;

        /// <summary>
        /// List for storing messages to report.
        /// </summary>
        private java.util.List messageList;

        /// <summary>
        /// File where to read analyzer settings from XML.
        /// </summary>
        private java.io.File configFile;

        private IProject project;

        /// <summary>
        /// Charset name from --charset; parseArgs keeps it only after CharSet.isSupported accepts
        /// it.
        /// </summary>
        private string logCharset;

        /// <summary>
        /// Set by the --xmlext switch; parseArgs only records it.
        /// </summary>
        private bool xmlext;


        #endregion

        #region Debugging support

        private static bool debug = false;

        #endregion

        /// <summary>
        /// Message severities.
        /// </summary>
        private const int SEVERITY_INFO = 1;
        /// <summary>
        /// Severities passed to error and mapped to output prefixes by getPrefix; any other value
        /// gets no prefix.
        /// </summary>
        private const int SEVERITY_DEBUG = 2;
        private const int SEVERITY_ERROR = 3;

        /// <summary>
        /// Type of a list parameter.
        /// </summary>
        private const int LIST_PARAMETER = 5;

        /// <summary>
        /// Created in run from the project's language; each ReportMessage uses it to expand its
        /// message template.
        /// </summary>
        private ITemplateFormatter templateFormatter;

        /// <summary>
        /// Creates a new instance of loader with the given for plugins.
        /// </summary>
        private Loader(IStaticAnalyzer platform)
        {
            // May be null, in which case initialize creates and initialises the platform; a
            // non-null platform is used as given and skips that setup.
            this.platform = platform;
        }

        /// <summary>
        /// Parses the command line arguments.
        /// </summary>
        private void parseArgs(string[] args)
        {
            // Fewer than two arguments cannot hold --inspector plus its value, so the usage text
            // is shown; usage always throws, so none of the usage calls in this method returns.
            if (args.Length < 2)
            {
                usage();
            }
            SafeArrayList inspectorList = new SafeArrayList();
            // Options are matched exactly and in this order, so any other argument starting with
            // '-' (even an unknown --option) falls through to the exclude branch, and arguments
            // starting with neither '-' nor '+' are ignored.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("--inspector"))
                {
                    // Each option that takes a value checks that another argument follows before
                    // consuming it with ++i.
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    // --inspector may repeat; every value is collected, and run handles them in
                    // this order.
                    inspectorList.add(args[++i]);
                }
                else if (args[i].Equals("--help"))
                {
                    usage();
                }
                else if (args[i].Equals("--list"))
                {
                    list = true;
                }
                else if (args[i].Equals("--quiet"))
                {
                    quiet = true;
                }
                else if (args[i].Equals("--nolog"))
                {
                    nolog = true;
                }
                else if (args[i].Equals("--xml"))
                {
                    xml = true;
                }
                else if (args[i].Equals("--xmlext"))
                {
                    xmlext = true;
                }
                else if (args[i].Equals("--autofix"))
                {
                    autofixEnabled = true;
                }
                else if (args[i].Equals("--report"))
                {
                    // Creating the list is what switches on report mode; the check after the loop
                    // then requires --f as well.
                    messageList = new java.util.ArrayList(1000);
                }
                else if (args[i].Equals("--plugins"))
                {
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    // A later --plugins replaces an earlier one, because the path is always a
                    // single-element array.
                    pluginPath = new string[] { args[++i] };
                }
                else if (args[i].Equals("--charset"))
                {
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    logCharset = args[i = i + 1];
                    // An unsupported charset prints an error naming it and then ends in usage.
                    if (!CharSet.isSupported(logCharset))
                    {
                        Console.Error.WriteLine(java.text.MessageFormat.format(Messages.getString("Loader.charset_is_not_supported"), new object[] { logCharset }));
                        usage();
                    }
                }
                else if (args[i].Equals("--p"))
                {
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    String arg = args[++i];
                    // Splits at the first '=', so "limit=a=b" gives name "limit" and value "a=b";
                    // "=5" (sep 0), "limit=" (sep at the end) and text with no '=' (sep -1) are
                    // all rejected.
                    int sep = arg.IndexOf('=');
                    if (sep == 0 || sep == -1 || sep == arg.Length - 1)
                    {
                        usage();
                    }
                    // Names and values are appended in step, so index k of paramNames pairs with
                    // index k of paramValues.
                    paramNames.add(arg.Substring(0, sep));
                    paramValues.add(arg.Substring(sep + 1, arg.Length - (sep + 1)));
                }
                else if (args[i].Equals("--f"))
                {
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    filename = args[++i];
                }
                else if (args[i].Equals("--cfg"))
                {
                    if (i == args.Length - 1)
                    {
                        usage();
                    }
                    configFile = new java.io.File(args[++i]);
                }
                else if (args[i].Length == 0)
                {
                    usage();
                }
                else if (args[i][0] == '-')
                {
                    // The leading sign is dropped, so "-naming" stores "naming" as an analyzer or
                    // category id to remove; the '+' branch does the same for the include list.
                    exclude.add(args[i].Substring(1));
                }
                else if (args[i][0] == '+')
                {
                    include.add(args[i].Substring(1));
                }
            }
            // At least one inspector is required, and --report needs --f to name the report file.
            if (inspectorList.size() == 0 || (messageList != null && filename == null))
            {
                usage();
            }
            // inspectors is set only after the whole command line has parsed without a usage call.
            inspectors = (string[])inspectorList.toArray(new string[inspectorList.size()]);
        }

        /// <summary>
        /// Shows correct usage and exits.
        /// </summary>
        public static void usage()
        {
            Console.Error.WriteLine(Messages.getString("Loader.valid_options.key"));
            Console.Error.WriteLine(Messages.getString("Loader.analyzer_option.key"));
            Console.Error.WriteLine(Messages.getString("Loader.inspector_parameter.key"));
            Console.Error.WriteLine(Messages.getString("Loader.redirect_output.key"));
            Console.Error.WriteLine(Messages.getString("Loader.read_settings.key"));
            Console.Error.WriteLine(Messages.getString("Loader.set_parameter.key"));
            Console.Error.WriteLine(Messages.getString("Loader.generate_XML.key"));
            Console.Error.WriteLine(Messages.getString("Loader.package.key"));
            Console.Error.WriteLine(Messages.getString("Loader.packageNext.key"));
            Console.Error.WriteLine(Messages.getString("Loader.class.key"));
            Console.Error.WriteLine(Messages.getString("Loader.classNext.key"));
            Console.Error.WriteLine(Messages.getString("Loader.quiet_mode.key"));
            Console.Error.WriteLine(Messages.getString("Loader.report.key"));
            Console.Error.WriteLine(Messages.getString("Loader.show_list.key"));
            Console.Error.WriteLine(Messages.getString("Loader.help.key"));
            Console.Error.WriteLine();
            throw new java.lang.Exception();
        }

        /// <summary>
        /// Lists the analyzers.
        /// </summary>
        private void printAnalysers()
        {
            // Prints each category name followed by its analyzers' ids and names, tab-indented,
            // for every requested inspector.
            for (int k = 0; k < inspectors.Length; k++)
            {
                ICodeInspectorDescriptor inspector = platform.getCodeInspector(inspectors[k]);
                if (inspector == null)
                {
                    error(SEVERITY_ERROR, "Loader.inspectorNotFound", new object[] { inspectors[k] });
                }
                else
                {
                    IAnalyzerRegistry registry = inspector.getRegistry();
                    IAnalyzerCategory[] categories = registry.getCategories();
                    for (int i = 0; i < categories.Length; i++)
                    {
                        Console.WriteLine(categories[i].getName());
                        foreach (IAnalyzerDescriptor da in categories[i].getDescriptors())
                        {
                            // An analyzer with a language list parameter is shown only if that
                            // list's csharp entry is true; analyzers without the parameter are
                            // always listed.
                            IListParameter language = (IListParameter)da.getParameterRegistry().getParameter("language", LIST_PARAMETER);
                            if (language != null && !language.getBooleanValue("csharp", false))
                            {
                                continue;
                            }
                            Console.WriteLine("\t" + da.getId() + " (" + da.getName()
                            + ")");
                        }
                    }
                }
            }
            // Listing mode shuts the platform down and ends the process with exit code 0, so run
            // never continues past printAnalysers.
            platform.shutdown();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Starts the static analyzer.
        /// </summary>
        private bool initialize()
        {
            // An existing platform is taken as ready; it gets no log listener from here and init
            // is not called on it.
            if (platform != null)
            {
                return true;


            }
            platform = Factory.getStaticAnalyzer();
            // The listener is added before init, so messages logged while plug-ins load reach this
            // loader.
            platform.getLog().addLogListener(this);

            // init reads plug-ins from pluginPath, which stays null when --plugins was not given;
            // a false result makes run return without doing anything.
            if (!platform.init(pluginPath, null, null))
            {
                return false;


            }
            IExtensionDescriptor[] extensions = platform.getExtensions();
            // The extension and inspector counts are logged at debug severity only.
            error(SEVERITY_DEBUG, "Loader.extensionsLoaded", new object[] { new java.lang.Integer(extensions.Length) });

            ICodeInspectorDescriptor[] inspectors = platform.getCodeInspectors();
            error(SEVERITY_DEBUG, "Loader.inspectorsLoaded", new object[] { new java.lang.Integer(inspectors.Length) });

            return true;
        }

        /// <summary>
        /// Runs the loader.
        /// </summary>
        private void run(IProject project)
        {
            if (!initialize())
            {
                return;
            }
            if (list)
            {
                printAnalysers();
            }
            // The formatter depends on the project's language, so it is built inside run from the
            // project passed in.
            templateFormatter = new com.elrevia.velbero.core.misc.template.TemplateFormatter(project.getProjectLanguage());

            // Registering on the project's log as well lets messages raised during analysis reach
            // this loader.
            project.getLog().addLogListener(this);

            if (xml)
            {
                project.getLog().setXML();
            }
            // A single job control is shared by every inspector's run.
            JobControl jobControl = new ProgressJobControl(this);
            for (int i = 0; i < inspectors.Length; i++)
            {
                // getCodeInspector logs unknown ids and returns null; those inspectors are skipped
                // and the rest still run.
                ICodeInspectorDescriptor inspector = getCodeInspector(platform,
                    inspectors[i]);
                if (inspector == null)
                {
                    continue;
                }
                SafeArrayList analyzers = getAnalyzers(inspector);
                setParameters(analyzers);
                // Each inspector gets its own platform.run call with the analyzer set computed for
                // it.
                platform.run(project, (IAnalyzerDescriptor[])analyzers.toArray(new IAnalyzerDescriptor[analyzers.size()]), jobControl, null);
            }
            if (messageList != null)
            {
                // The collected messages go to the loaded reporters, into the file named with --f.
                new ReportManager().run(project.getProjectName(), reporters(), new IMessageFilter[0], new java.io.File(filename), messageList, jobControl);
            }
            // The platform is shut down once, after all inspectors have run.
            platform.shutdown();
            platform.getLog().removeLogListener(this);
        }

        /// <summary>
        /// Gets the analyzers to run, according to command line options.
        /// Logs an error for each identifier that is not found.
        /// </summary>
        private SafeArrayList getAnalyzers(ICodeInspectorDescriptor inspector)
        {
            // Builds the set in stages: take analyzers from the include list (or all of them),
            // apply XML settings, then drop disabled and excluded ones. For example, with no
            // include list, analyzers A (enabled) and B (disabled), and -A on the command line,
            // the result is empty: B is removed as disabled and A as excluded.
            IAnalyzerRegistry registry = inspector.getRegistry();
            SafeArrayList analyzers = new SafeArrayList();

            if (include.size() > 0)
            {
                for (int i = 0; i < include.size(); i++)
                {
                    string id = (string)include.get(i);
                    // Each id is looked up both as a category and as a single analyzer, and both
                    // matches are added, so one id can bring in a whole category.
                    IAnalyzerCategory category = registry.getCategory(id);
                    if (category != null)
                    {
                        IAnalyzerDescriptor[] des = category.getDescriptors();

                        for (int j = 0; j < des.Length; j++)
                        {
                            analyzers.add(des[j]);
                        }
                    }
                    IAnalyzerDescriptor da = registry.getDescriptor(id);
                    if (da != null)
                    {
                        analyzers.add(da);
                    }
                    // Unknown ids are reported only when a single inspector runs, since with
                    // several an id may belong to another inspector's registry.
                    if (inspectors.Length == 1 && category == null && da == null)
                    {
                        error(SEVERITY_ERROR, Messages.getString("Loader.analyzerNotFound"), new object[] { id });
                    }
                }
            }
            else
            {
                IAnalyzerDescriptor[] des = registry.getDescriptors();

                for (int i = 0; i < des.Length; i++)
                {
                    analyzers.add(des[i]);
                }
            }
            // Settings are loaded into the collected descriptors before the enabled check below,
            // so the XML file can switch analyzers on or off.
            if (configFile != null)
            {
                XMLConfigStorage.loadSettings(configFile, (IAnalyzerDescriptor[])analyzers.toArray(new IAnalyzerDescriptor[analyzers.size()]));
            }
            SafeArrayList removed = new SafeArrayList();
            // The enabled filter applies only without an include list; analyzers named with '+'
            // run even when their enabled parameter is false, and a missing parameter counts as
            // false.
            if (include.size() == 0)
            {
                for (int i = 0; i < analyzers.size(); i++)
                {
                    IAnalyzerDescriptor analyzer = (IAnalyzerDescriptor)analyzers.get(i);
                    if (!analyzer.getParameterRegistry().getBooleanValue("enabled", false))
                    {
                        removed.add(analyzer);
                    }
                }
            }
            // Exclusions apply in both modes and after the enabled filter, so an id given with '-'
            // is removed even if it was also given with '+'.
            for (int i = 0; i < exclude.size(); i++)
            {
                string cat = (string)exclude.get(i);
                IAnalyzerCategory category = registry.getCategory(cat);
                if (category != null)
                {
                    IAnalyzerDescriptor[] des = category.getDescriptors();

                    for (int j = 0; j < des.Length; j++)
                    {
                        removed.add(des[j]);
                    }
                }
                IAnalyzerDescriptor da = registry.getDescriptor(cat);
                if (da != null)
                {
                    removed.add(da);
                }
                if (inspectors.Length == 1 && category == null && da == null)
                {
                    error(SEVERITY_ERROR, Messages.getString("Loader.analyzerNotFound"), new object[] { cat });
                }
            }
            if (removed.size() > 0)
            {
                // Removals are collected first and applied in one removeAll, so analyzers is not
                // changed while the loops above walk it.
                analyzers.removeAll((ISafeList)removed);
            }
            return analyzers;
        }

        /// <summary>
        /// Gets the code inspector with the given identifier or  
        /// shows an error if it is not found.
        /// </summary>
        private ICodeInspectorDescriptor getCodeInspector(IStaticAnalyzer platform, string id)
        {
            // Returns null after logging when the id is unknown, so callers must check for null.
            ICodeInspectorDescriptor inspector = platform.getCodeInspector(id);
            if (inspector == null)
            {
                error(SEVERITY_ERROR, "Loader.inspectorNotFound", new object[] { id });
            }
            return inspector;
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        private static void error(int severity, string messageKey, object[] values, java.lang.Exception e)
        {
            // Logging goes through the shared StaticAnalyzer instance rather than this loader's
            // platform field.
            StaticAnalyzer.getInstance().log(severity, messageKey, values, e);
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        private static void error(int severity, string messageKey, object[] values)
        {
            // Overload for messages with no exception attached.
            error(severity, messageKey, values, null);
        }

        /// <summary>
        /// Gets the prefix for a given severity.
        /// </summary>
        private static string getPrefix(int severity)
        {
            String s;
            // Maps the three severity constants to prefixes; any other value yields an empty
            // prefix.
            switch (severity)
            {
                case SEVERITY_ERROR:
                    s = "ERROR: ";
                    break;
                case SEVERITY_DEBUG:
                    s = "DEBUG: ";
                    break;
                case SEVERITY_INFO:
                    s = "INFO: ";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Report entry built from one audit message. Location names are resolved once in the
        /// constructor, while message text, analyzer, severity and position are read from the
        /// wrapped message on each call.
        /// </summary>
        private class ReportMessage : IReportMessage
        {

            private IAuditMessage message;
            private string methodName;
            private string className;
            private string fileName;
            private string packageName = "";
            private string projectName;
            private IReportMessage[] subMessages;
            private readonly ITemplateFormatter templateFormatter;

            public ReportMessage(ITemplateFormatter templateFormatter, string projectName, IAuditMessage message)
            {
                this.templateFormatter = templateFormatter;
                this.projectName = projectName;
                this.message = message;

                // Sub-messages are wrapped recursively with the same formatter and project name; a
                // null array becomes an empty one, so getSubMessages never returns null.
                IAuditMessage[] subMessages = message.getSubMessages();
                if (subMessages != null)
                {
                    this.subMessages = new ReportMessage[subMessages.Length];
                    for (int i = 0; i < this.subMessages.Length; i++)
                    {
                        this.subMessages[i] = new ReportMessage(templateFormatter, projectName, subMessages[i]);
                    }
                }
                else
                {
                    this.subMessages = new IReportMessage[0];
                }
                // Walks from the innermost scope outwards, and later matches overwrite earlier
                // ones, so for a method in class Inner nested in class Outer, className ends as
                // Outer. A name with no enclosing scope of its kind stays null, but the package's: a
                // compilation unit lies in no namespace, so a finding on a file is in the global one, "".
                for (AptObject scope = message.getPosition().getScope(); scope != null; scope = scope.getParent())
                {
                    if (scope is AptMethod)
                    {
                        methodName = ((AptMethod)scope).getQualifiedName();
                    }
                    else
                        if (scope is AptClass)
                    {
                        className = ((AptClass)scope).getName();
                    }
                    else
                        if (scope is AptCompilationUnit)
                    {
                        fileName = ((AptCompilationUnit)scope).getName();
                    }
                    else
                        if (scope is AptPackage)
                    {
                        packageName = ((AptPackage)scope).getQualifiedName();
                    }

                }
                // A class's parent is its package and a compilation unit's name is its file's name
                // alone, so the file is the path of the message's position.
                fileName = message.getPosition().getFilePath();
            }

            public virtual string getMessage()
            {
                // Text is formatted on each call with the formatter passed to the constructor.
                return message.getMessage(templateFormatter);
            }

            public virtual string getPackageName()
            {
                return packageName;
            }

            public virtual string getFileName()
            {
                return fileName;
            }

            public virtual string getTypeName()
            {
                return className;
            }

            public virtual string getMethodName()
            {
                return methodName;
            }

            public virtual IAnalyzerDescriptor getAnalyzer()
            {
                return message.getAnalyzer();
            }

            public virtual string getProjectName()
            {
                return projectName;
            }

            public virtual int getSeverity()
            {
                return message.getSeverity();
            }

            public virtual int getStartLine()
            {
                // Start line and start offset come from the message's position on each call.
                return message.getPosition().getStartLine();
            }

            public virtual int getStartOffset()
            {
                return message.getPosition().getStartOffset();
            }

            public virtual IReportMessage[] getSubMessages()
            {
                return subMessages;
            }
        }

        /// <summary>
        /// Job control that prints progress to stderr.
        /// </summary>
        public class ProgressJobControl : JobControl
        {
            private Loader loader;

            /// <summary>
            /// Task starts print nothing; only completion is reported.
            /// </summary>
            public override void start(string task) { }

            public override void complete(int completed)
            {
                // Prints a localized prefix followed by the completion value and a percent sign,
                // so 40 prints the prefix and then "40%".
                java.lang.System.err.println(Messages.getString("Loader.JOB.key") + completed + '%');
            }

            public ProgressJobControl(Loader loader)
            {
                this.loader = loader;
            }
        }
    }
}
