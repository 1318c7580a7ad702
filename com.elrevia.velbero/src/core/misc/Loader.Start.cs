using com.elrevia.velbero.core.misc.report;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.core.misc
{
    public partial class Loader
    {
        /// <summary>
        /// Runs the analyzers the arguments choose over the project; a bad command line throws
        /// after the usage text, and "--list" ends the process.
        /// </summary>
        public static void startAudit(IProject project, string[] args)
        {
            Loader loader = new Loader(null);
            loader.parseArgs(args);
            loader.project = project;
            loader.templateFormatter = new com.elrevia.velbero.core.misc.template.TemplateFormatter(project.getProjectLanguage());
            loader.run(project);
        }

        /// <summary>
        /// Sets the values given with --p on the analyzers chosen to run; an unknown name or a
        /// rejected value is logged.
        /// </summary>
        private void setParameters(SafeArrayList analyzers)
        {
            for (int i = 0; i < paramNames.size(); i++)
            {
                string name = (string)paramNames.get(i);
                bool found = false;
                for (int k = 0; k < analyzers.size(); k++)
                {
                    foreach (IParameter parameter in ((IAnalyzerDescriptor)analyzers.get(k)).getParameterRegistry().getParameters(true))
                    {
                        if (parameter.getId().Equals(name))
                        {
                            found = true;
                            if (!parameter.setValue((string)paramValues.get(i)))
                            {
                                error(SEVERITY_ERROR, "Loader.2", new object[] { name });
                            }
                            break;
                        }
                    }
                }
                if (!found)
                {
                    error(SEVERITY_ERROR, "Loader.parameterNotFound", new object[] { name });
                }
            }
        }

        /// <summary>
        /// The reporters among the loaded extensions.
        /// </summary>
        private IReporter[] reporters()
        {
            java.util.List list = new java.util.ArrayList();
            foreach (IExtensionDescriptor extension in platform.getExtensions())
            {
                IExtension executable = extension.createExecutableExtension();
                if (executable is IReporter)
                {
                    list.add(executable);
                }
            }
            return (IReporter[])list.toArray(new IReporter[list.size()]);
        }
    }
}
