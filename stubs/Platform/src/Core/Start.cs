// Stands in for the platform's start (Elrevia.Together.Core.TogetherCore, Core.Plugin.PluginManager),
// its undo service (Core.Undo, InternalAPI.Undo, OpenAPI3.Commands), the model explorer access
// (OpenAPI3.ModelView) and the list of model support files (InternalAPI.Util.Persistence).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.InternalAPI.Undo;

namespace Elrevia.Together.Core.Plugin
{
	/// <summary>
	/// Finds the plug-ins: every public ITogetherPlugin class with a default constructor in the
	/// assemblies of the plug-in folder (the program's folder) that reference the platform.
	/// </summary>
	public partial class PluginManager
	{
		private static readonly ArrayList s_pluginTypes = new ArrayList();
		private static bool s_started;

		public static string PluginDirectory = AppDomain.CurrentDomain.BaseDirectory;

		public static IList PluginTypes { get { return ArrayList.ReadOnly(s_pluginTypes); } }

		/// <summary>Finds the plug-ins; at setup each is also installed (Install).</summary>
		public static void Start(bool setupMode)
		{
			Discover();
			if (setupMode)
				foreach (Type type in s_pluginTypes)
					((ITogetherPlugin)Activator.CreateInstance(type)).Install();
		}

		private static void Discover()
		{
			if (s_started)
				return;
			s_started = true;
			string platform = typeof(PluginManager).Assembly.GetName().Name;
			ArrayList files = new ArrayList(Directory.GetFiles(PluginDirectory, "*.dll"));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				Assembly assembly;
				try
				{
					assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
				}
				catch (Exception)
				{
					continue;
				}
				bool usesPlatform = false;
				foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
					usesPlatform |= reference.Name == platform;
				if (!usesPlatform)
					continue;
				Type[] types;
				try
				{
					types = assembly.GetExportedTypes();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("plug-in assembly " + assembly.GetName().Name + " not loaded: " + e.Message);
					continue;
				}
				foreach (Type type in types)
					if (typeof(ITogetherPlugin).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
						s_pluginTypes.Add(type);
			}
		}
	}
}

namespace Elrevia.Together.Core
{
	using Elrevia.Together.Core.Plugin;

	/// <summary>The platform's normal start: resources, actions, then every plug-in loaded (OnLoad).</summary>
	public partial class TogetherCore
	{
		/// <summary>Why a plug-in (by type) did not load: the error its OnLoad threw, or that a module plug-in registered no module.</summary>
		public static readonly Hashtable Failures = new Hashtable();

		public static bool Started { get; private set; }

		public static void Start()
		{
			if (Started)
				return;
			Started = true;
			if (!(Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager is Elrevia.Together.Core.Resources.ResourceManager))
				new Elrevia.Together.Core.Resources.ResourceManager();
			if (Elrevia.Together.OpenAPI3.Actions.ActionsAccess.ActionRegistry == null)
				new Elrevia.Together.Actions.ActionManager();
			PluginManager.Start(false);
			foreach (Type type in PluginManager.PluginTypes)
			{
				try
				{
					ITogetherPlugin plugin = (ITogetherPlugin)Activator.CreateInstance(type);
					plugin.OnLoad();
					Elrevia.Together.OpenAPI3.ModuleManager.Basics.BaseModule module = plugin as Elrevia.Together.OpenAPI3.ModuleManager.Basics.BaseModule;
					if (module != null && Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.FindModule(module.Name) == null)
						Failures[type] = "registered no module";
				}
				catch (Exception e)
				{
					Failures[type] = (e.InnerException ?? e).Message;
				}
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Commands
{
	public partial interface IUndoableCommand
	{
		string Description { get; }
		void Execute();
	}
}

namespace Elrevia.Together.InternalAPI.Undo
{
	public partial interface IFileProxy
	{
		string GetContent();
		string FilePath { get; }
		void Create();
		void SetContent(string content);
		bool IsDirectory { get; }
		void Delete();
		void PrepareForUndo();
	}

	public partial interface IFileChanges
	{
		IFileProxy[] GetDeletedFiles();
		IFileProxy[] GetNewFiles();
		IFileProxy[] GetModifiedFiles();
	}

	public partial interface IUndoProvider
	{
		IFileChanges StartSavingChanges();
		void FinishSavingChanges(IFileChanges changes);
		string GetOriginalContentForFile(string filePath);
		void ClearChanges();
	}

	public partial interface IUndoService
	{
		void AddUndoProvider(IUndoProvider provider);
		void Execute(IUndoableCommand command);
		bool CanUndo { get; }
		void Undo();
	}
}

namespace Elrevia.Together.Core.Undo
{
	/// <summary>
	/// Runs commands between BeforeExecute and AfterExecute while the undo providers record the files
	/// they change; Undo puts the files of the last command back as they stood before it, then the model with them
	/// (what the platform keeps in diagram files too: a pattern's element and its node), so a type the sources read
	/// again bring back is the element it was, with its id, links and nodes.
	/// </summary>
	public partial class UndoService : IUndoService
	{
		private readonly ArrayList m_providers = new ArrayList();
		private readonly Stack m_done = new Stack();
		/// <summary>For each command running (the innermost last), the text each file had before the command first changed it, null for a file it added.</summary>
		private readonly ArrayList m_before = new ArrayList();

		/// <summary>Hears of the files changed as the IDE's undo context does, so each command's undo puts back the files as they stood before it.</summary>
		public UndoService()
		{
			Elrevia.SCI.VS.ClsModel.Instance.fileChangeListener += delegate(Elrevia.SCI.SciFile file, Elrevia.SCI.Ext.SciFileChangeKind change)
			{
				foreach (Hashtable before in m_before)
					if (!before.ContainsKey(file.QualifiedName))
						before[file.QualifiedName] = change == Elrevia.SCI.Ext.SciFileChangeKind.Added || change == Elrevia.SCI.Ext.SciFileChangeKind.RenamedFile ? null : file.GetText();
			};
		}

		public void AddUndoProvider(IUndoProvider provider) { m_providers.Add(provider); }

		protected virtual void BeforeExecute(IUndoableCommand command) { }
		protected virtual void AfterExecute(IUndoableCommand command) { }

		/// <summary>Runs the command recording the files it changes, each with its text before the command; a command run inside another is recorded with the files it changes itself, and its record gives way to that one's once that one is done.</summary>
		public void Execute(IUndoableCommand command)
		{
			int below = m_done.Count;
			ArrayList changes = new ArrayList();
			foreach (IUndoProvider provider in m_providers)
			{
				if (m_depth == 0)
					provider.ClearChanges();
				changes.Add(provider.StartSavingChanges());
			}
			object model = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().takeSnapshot();
			Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().getModelDelta().snapshotTaken(model);
			Hashtable texts = new Hashtable();
			m_before.Add(texts);
			BeforeExecute(command);
			m_depth++;
			try
			{
				command.Execute();
			}
			finally
			{
				m_depth--;
				m_before.Remove(texts);
				AfterExecute(command);
				ArrayList undo = new ArrayList();
				undo.Add(model);
				for (int i = 0; i < m_providers.Count; i++)
				{
					IUndoProvider provider = (IUndoProvider)m_providers[i];
					IFileChanges c = (IFileChanges)changes[i];
					provider.FinishSavingChanges(c);
					ArrayList files = new ArrayList(c.GetNewFiles());
					files.AddRange(c.GetModifiedFiles());
					files.AddRange(c.GetDeletedFiles());
					foreach (IFileProxy f in files)
						if (texts.ContainsKey(f.FilePath))
							undo.Add(new object[] { f, texts[f.FilePath] });
				}
				while (m_done.Count > below)
					m_done.Pop();
				m_done.Push(undo);
			}
		}

		private int m_depth;

		public bool CanUndo { get { return m_done.Count > 0; } }

		/// <summary>Forgets the commands done, as the IDE's undo context of a solution closed.</summary>
		internal void Clear() { m_done.Clear(); }

		public void Undo()
		{
			ArrayList undo = (ArrayList)m_done.Pop();
			foreach (object[] change in undo.GetRange(1, undo.Count - 1))
			{
				IFileProxy file = (IFileProxy)change[0];
				file.PrepareForUndo();
				if (change[1] == null)
					file.Delete();
				else
					file.SetContent((string)change[1]);
			}
			Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().restoreSnapshot(undo[0]);
			Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().getModelDelta().snapshotRestored(undo[0]);
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.update();
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModelView
{
	public partial interface ITreeSelection
	{
		void SetSelection(int id);
		int Selected { get; }
	}

	public partial interface IModelTree
	{
		ITreeSelection Selection { get; }
	}

	/// <summary>The model explorer: which model element is selected; a new selection is sent to the SELECTION_EVENT listeners.</summary>
	public partial class ModelViewTree : IModelTree, ITreeSelection
	{
		public ITreeSelection Selection { get { return this; } }
		public int Selected { get; private set; }

		public void SetSelection(int id)
		{
			Selected = id;
			Elrevia.Together.OpenAPI3.Notify.NotificationDispatcher.Instance.SendNotification(new Elrevia.Together.OpenAPI3.Notify.NotificationEventArgs(
				Elrevia.Together.OpenAPI3.Notify.EVENT_CATEGORY.SELECTION_EVENT, Elrevia.Together.OpenAPI3.Notify.SELECTION_EVENTS.CHANGED, id));
		}
	}

	public partial class ModelViewAccess
	{
		private static readonly ModelViewAccess s_instance = new ModelViewAccess();
		public static ModelViewAccess GetInstance() { return s_instance; }
		public ModelViewTree ModelViewTree = new ModelViewTree();
	}
}

namespace Elrevia.Together.InternalAPI.Util.Persistence
{
	/// <summary>Files the model keeps in a project: the model file and diagram files.</summary>
	public partial class ModelSupportFiles
	{
		public static readonly ModelSupportFiles Instance = new ModelSupportFiles();
		private static readonly string[] s_extensions = { ".txv", ".tgs" };

		public bool isModelSupportFile(string fileName)
		{
			return Path.GetFileName(fileName) == Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.ModelFileName
				|| Array.IndexOf(s_extensions, Path.GetExtension(fileName)) >= 0;
		}
	}
}
