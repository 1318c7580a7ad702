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

	/// <summary>Writes source files and tells the listeners what changed; a file made is read into its project.</summary>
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
			project = current(project);
			SciFile file = project.FindFile(fileName);
			if (file == null)
				foreach (SciProject reopened in com.tormera.openapi.sci.SciModelAccess.reopen((com.tormera.openapi.sci.model.SciProjectImpl)project, fileName).Projects)
					file = reopened.Name == project.Name ? reopened.FindFile(fileName) : file;
			else if (fileChangeListener != null)
				fileChangeListener(file, SciFileChangeKind.Added);
			return file;
		}

		/// <summary>Writes the file in its encoding; one its project no longer holds (a file renamed or deleted since it was found) is made again.</summary>
		public void SetFileText(SciFile file, string text)
		{
			if (current(file.Project).FindFile(file.QualifiedName) == null)
			{
				CreateFile(file.Project, file.QualifiedName, text);
				return;
			}
			if (fileChangeListener != null)
				fileChangeListener(file, SciFileChangeKind.ContentChanged);
			File.WriteAllText(file.QualifiedName, text, com.tormera.openapi.sci.model.SciSourceWriter.EncodingOf(file.QualifiedName));
			com.tormera.openapi.sci.SciModelAccess.followFiles();
		}

		/// <summary>The project of the source model now read that stands for the project (the source model reads a project anew when its files change).</summary>
		private static SciProject current(SciProject project)
		{
			foreach (SciProject p in ((SciModel)com.tormera.openapi.sci.SciModelAccess.getModel()).Projects)
				if (p.Name == project.Name)
					return p;
			return project;
		}
	}
}
