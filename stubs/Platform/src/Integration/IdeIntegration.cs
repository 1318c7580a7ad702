// Stands in for the platform interfaces that the Visual Studio package (Elrevia.Together.Integration) hands to
// the IDE: diagram documents and the model view (InternalAPI.Diagram, InternalAPI.ModelView), the
// property inspector (OpenAPI3.Inspector), the selection (OpenAPI3.Selection, the model explorer's), the option pages
// (OpenAPI3.Config), and the dispatcher's unsubscription by listener id.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Elrevia.Together.InternalAPI.Diagram
{
	public delegate void DiagramDocumentEventHandler(IDiagramDocument Sender);

	public partial interface IDiagramDocument
	{
		event DiagramDocumentEventHandler SelectionChanged;
		void Save();
		void Close();
		bool IsReadOnly();
		bool IsDirty();
		bool OnTranslateAccelerator(Keys Key);
	}
}

namespace Elrevia.Together.InternalAPI.ModelView
{
	public delegate void ModelViewEventHandler(object Sender);

	public partial interface IModelViewService
	{
		event ModelViewEventHandler SelectionChanged;
		bool OnTranslateAccelerator(Keys Key);
	}
}

namespace Elrevia.Together.OpenAPI3.Inspector
{
	public partial interface IProperty
	{
	}

	public partial interface IPropertyDescriptor
	{
		/// <summary>The values a property of this kind can take (for the IDE's drop-down).</summary>
		string[] GetValues();
	}

	public partial interface IInspectableObject
	{
		string InspectedObjectDescription { get; }
		string InspectedObjectClassName { get; }
		IProperty[] Properties { get; }
	}
}

namespace Elrevia.Together.OpenAPI3.Selection
{
	public partial interface ISelection
	{
		ICollection SelectedElementIds { get; }
	}

	public partial interface ISelectionManager
	{
		ISelection Selection { get; }
	}

	public partial class SelectionManagerAccess
	{
		public static ISelectionManager Manager { get; set; } = new SelectionManager();
	}

	/// <summary>The platform's selection: the element selected in the model explorer, by id.</summary>
	public partial class SelectionManager : ISelectionManager, ISelection
	{
		public ISelection Selection { get { return this; } }

		public ICollection SelectedElementIds
		{
			get
			{
				int id = Elrevia.Together.OpenAPI3.ModelView.ModelViewAccess.GetInstance().ModelViewTree.Selected;
				return id == 0 ? new ArrayList() : new ArrayList { id };
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Config
{
	public partial interface IConfig
	{
		/// <summary>The option page shown in the IDE's options dialog at that index.</summary>
		Control getOptionPage(uint Index);
	}

	public partial class ConfigAccess
	{
		/// <summary>The configuration that supplies the option pages; none is installed outside the IDE.</summary>
		private static IConfig s_Instance;

		public static IConfig getInstance() { return s_Instance; }
	}
}

namespace Elrevia.Together.OpenAPI3.Notify
{
	public partial class NotificationDispatcher
	{
		/// <summary>Removes the category's listener that has this id.</summary>
		public void UnsubscribeToCategory(EVENT_CATEGORY category, string listenerId)
		{
			foreach (INotificationListener listener in Listeners(category).ToArray())
				if (listener.Id == listenerId)
					Listeners(category).Remove(listener);
		}
	}
}
