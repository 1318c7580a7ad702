// Stands in for the IDE side of the platform's source-code model (Elrevia.SCI.VS, Elrevia.SCI.Ext):
// files as items of the IDE's projects, files written through the IDE or by the source model, and the file-change events
// the IDE core's undo records.
using System.IO;
using Elrevia.SCI;
using Elrevia.SCI.Ext;

namespace Elrevia.SCI.Ext
{
	public enum SciFileChangeKind { Added, Removed, ContentChanged, RenamingFile, RenamedFile, NameChanged }

	public delegate void SciFileListener(SciFile sciFile, SciFileChangeKind change);
}

namespace Elrevia.SCI.VS
{
	/// <summary>A source file that is an item of an IDE project.</summary>
	public interface ClsFile : SciFile
	{
		EnvDTE.ProjectItem GetProjectItem();
	}

	/// <summary>Writes source files and tells the listeners what changed.</summary>
	public class ClsModel
	{
		public static ClsModel Instance = new ClsModel();

		/// <summary>The IDE's solution, whose project items the source files are.</summary>
		public EnvDTE.Solution Solution;

		public event SciFileListener fileChangeListener;

		/// <summary>The IDE hears of every change the source model makes to its files; a file the source model adds becomes an item of the project whose folder holds it.</summary>
		public ClsModel()
		{
			com.tormera.openapi.sci.SciModelAccess.FileChanged += delegate(SciFile file, string change)
			{
				if (change == "Added" && Solution != null && Solution.FindProjectItem(file.QualifiedName) == null)
					foreach (EnvDTE.Project project in Solution.Projects)
						if (file.QualifiedName.StartsWith(Path.GetDirectoryName(project.FullName) + Path.DirectorySeparatorChar))
						{
							project.ProjectItems.AddFromFile(file.QualifiedName);
							break;
						}
				if (fileChangeListener != null)
					fileChangeListener(file, (SciFileChangeKind)System.Enum.Parse(typeof(SciFileChangeKind), change));
			};
		}

		public SciFile CreateFile(SciProject project, string fileName, string text)
		{
			File.WriteAllText(fileName, text);
			SciFile file = project.FindFile(fileName);
			if (file != null && fileChangeListener != null)
				fileChangeListener(file, SciFileChangeKind.Added);
			return file;
		}

		public void SetFileText(SciFile file, string text)
		{
			if (fileChangeListener != null)
				fileChangeListener(file, SciFileChangeKind.ContentChanged);
			File.WriteAllText(file.QualifiedName, text);
			com.tormera.openapi.sci.SciModelAccess.followFiles();
		}
	}
}
