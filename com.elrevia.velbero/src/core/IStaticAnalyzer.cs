/*
 * Analyzer engine contract. init takes plug-in paths, property URLs and class loaders and returns
 * bool. Code inspectors and extensions are then looked up by id or category, and run applies the
 * chosen analyzers to a project under job control for one platform id string.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IStaticAnalyzer
	{
		bool init(string[] pluginPath, java.net.URL[] pluginPropPath, java.lang.ClassLoader[] loaders);
		void shutdown();
		ILog getLog();
		ICodeInspectorDescriptor[] getCodeInspectors();
		ICodeInspectorDescriptor getCodeInspector(string id);
		ICodeInspectorDescriptor[] getCodeInspectors(string category);
		IExtensionDescriptor[] getExtensions();
		IExtensionDescriptor getExtension(string id);
		void run(IProject project, IAnalyzerDescriptor[] analyzers, JobControl jobControl, string platform);
		JobControl getJobControl();
	}

	public static class IStaticAnalyzer_Fields
	{
		public const string PLATFORM_TEC_ID = "tec";
		public const string PLATFORM_TVS_ID = "tvs";
		public const string PLATFORM_JB_ID = "jb";
		public const string PLATFORM_DELPHI_ID = "delphi";
	}
}
