using System;
using System.IO;
using EnvDTE;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Together.IDECoreImpl.Project
{
	/// <summary>
	/// Lookups of IDE project items.
	/// </summary>
	internal abstract class IdeProjectUtil
	{
		private const string FOLDER_KIND = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

		/// <summary>
		/// True if the item is a folder of the project.
		/// </summary>
		public static bool IsFolder(ProjectItem item)
		{
			return item != null && FOLDER_KIND.Equals(item.Kind);
		}

		/// <summary>
		/// The project item of a file in the solution, or null.
		/// </summary>
		public static ProjectItem FindProjectItem(string file)
		{
			return GetProjectItem(file);
		}

		/// <summary>
		/// The folder item with the given path among the items and their sub folders, or null.
		/// </summary>
		public static ProjectItem FindFolder(string folder, ProjectItems items)
		{
			string path = folder.TrimEnd(Path.DirectorySeparatorChar, '\\');
			foreach (ProjectItem item in items)
			{
				if (!IsFolder(item))
					continue;
				if (item.get_FileNames(1).TrimEnd(Path.DirectorySeparatorChar, '\\') == path)
					return item;
				ProjectItem found = FindFolder(folder, item.ProjectItems);
				if (found != null)
					return found;
			}
			return null;
		}

		public static ProjectItem GetProjectItem(string fileName)
		{
			_DTE dte = ServiceProvider.Instance.GetService(typeof(_DTE)) as _DTE;
			if (dte == null || fileName == null)
				return null;
			return dte.Solution.FindProjectItem(fileName);
		}
	}
}
