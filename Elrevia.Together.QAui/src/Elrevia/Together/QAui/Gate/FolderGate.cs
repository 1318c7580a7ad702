/*
 * Resolves the plug-in's folders from the IDE configuration as backslash paths with no trailing
 * slash: the QA home, a per-user QA folder created when absent, and a project's root folder. A
 * single lazily created instance is shared by all callers.
 */
namespace Elrevia.Together.QAui.Gate {
	using System;
	using System.IO;

	using Elrevia.Together.OpenAPI3.Config;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.IDECore;
	using Elrevia.Together.OpenAPI3.IDECore.Project;
	
	internal class FolderGate {
		private static FolderGate ourInstance;
		
		private FolderGate () {}
		
		public static FolderGate GetInstance() {
			if (ourInstance == null)
				ourInstance = new FolderGate();
			return ourInstance;
		}
		
		public string GetQAApplicationHome () {
			return trimLastSlash(PluginConfigAccess.getInstance().getDirectory(OpenAPI3.Config.PluginConfigDirectory.QA_APPLICATION_HOME));
		}
		
		/// <summary>
		/// Trims the text, turns slashes into backslashes, halves doubled backslashes, and drops
		/// one trailing backslash and, on Windows, one leading backslash. E.g. " C:/qa//home/ "
		/// becomes "C:\qa\home"; "/home/qa/" becomes "\home\qa" where paths start at "/".
		/// </summary>
		public static string trimLastSlash ( string s ) {
			s = s.Trim().Replace("/", "\\");
			s = s.Replace("\\\\", "\\");
			if (s.EndsWith("\\")) {
				s = s.Substring(0, s.Length - 1);
			}
			if (s.StartsWith("\\") && Path.DirectorySeparatorChar == '\\') {
				s = s.Substring(1);
			}
			return s;
		}
		
		public string GetQAUserApplicationHome () {
			// "QA" is appended after trimming, and the folder is created on first use so callers
			// can write to it at once.
			string		path	= trimLastSlash(PluginConfigAccess.getInstance().getDirectory(OpenAPI3.Config.PluginConfigDirectory.QA_USER_APPLICATION_HOME)) + "\\QA";
			if (!(Directory.Exists(path))) {
				Directory.CreateDirectory(path);
			}
			return path;
		}

		public string getProjectRootFolder ( Entity project ) {

			string projectRootFolder = null;
			IIdeProject modelProject = null; 
			if (project != null ) {
				// Looks up the IDE project by its unique name. If no entity is given or no project
				// is found, the libraries model support folder is used.
				modelProject = IdeCoreAccess.ProjectManager.SupportedGroup.GetProject(project.getUniqueName().getName());
			} 
            if (modelProject != null) {
                projectRootFolder = modelProject.Folder;
            }
			else {
                projectRootFolder = IdeCoreAccess.ProjectManager.GetLibrariesModelSupportFolderPath();
			}
			
			return trimLastSlash(projectRootFolder);
		}
	}
}
