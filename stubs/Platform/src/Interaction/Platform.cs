// Stands in for the platform names the interaction diagrams (DiagramInteraction) use for action descriptor slots,
// use areas, descriptor infos, property attributes and resource kinds; for the subjects an action was
// registered for; for the clipboard's map from copied to created elements; for whether a diagram takes
// an element; for the design storage's save and delete; and for the IDE opening an element's source.
namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUIResource
	{
		public static readonly ActionUIResource MenuText = new ActionUIResource("MenuText");
		public static readonly ActionUIResource NodeText = new ActionUIResource("NodeText");
		public static readonly ActionUIResource BigImage = new ActionUIResource("BigImage");
		public static readonly ActionUIResource MenuItemText = new ActionUIResource("MenuItemText");
		public static readonly ActionUIResource Image16 = new ActionUIResource("Image16");
		public static readonly ActionUIResource ActionDescription = new ActionUIResource("ActionDescription");
	}

	public partial class ActionUseArea
	{
		public static ActionUseArea MAIN_MENU { get { return MainMenu; } }
		public static ActionUseArea POPUP_MENU { get { return ContextMenu; } }
	}

	public static partial class InteractionDescriptorInfoTypes
	{
		extension(DescriptorInfoType)
		{
			/// <summary>A descriptor placed among the parts of a node.</summary>
			public static DescriptorInfoType NodePart { get { return (DescriptorInfoType)100; } }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	using System.Collections.Specialized;

	public abstract partial class AbstractAction
	{
		/// <summary>The metaclasses of the subjects the action was registered for.</summary>
		protected StringEnumerator GetSubjectMetaclasses()
		{
			StringCollection metaclasses = new StringCollection();
			foreach (string subject in Subjects)
				metaclasses.Add(subject);
			return metaclasses.GetEnumerator();
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Inspector
{
	public static partial class InteractionPropertyAttributes
	{
		extension(PropertyAttributes)
		{
			public static PropertyAttributes PA_READONLY { get { return PropertyAttributes.ReadOnly; } }
		}

		extension(PropertyEditorType)
		{
			public static PropertyEditorType EXTERNAL { get { return PropertyEditorType.ExternalEditor; } }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Resources
{
	public static partial class InteractionResourceTypes
	{
		extension(ResourceType)
		{
			/// <summary>The resource an element kind is named by: its default name.</summary>
			public static ResourceType ELEMENT { get { return ResourceType.DefaultName; } }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard
{
	public partial interface IClipboardBuffer
	{
		/// <summary>The id of the element a paste created from the copied element with the given id, or -1.</summary>
		int getCreatedId(int copiedId);
		void setCreatedId(int copiedId, int createdId);
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class ReferenceCollection
	{
		/// <summary>Whether the diagram would show the entity: a live entity not on it yet, on a live diagram.</summary>
		public bool canAddReference(Entity entity, Reference template)
		{
			return entity != null && !entity.isDeleted() && !isDeleted() && findReference(entity.getUniqueName().getID()) == null;
		}
	}

	public partial class UniqueNameDescriptor
	{
		private string m_uin;

		public UniqueNameDescriptor(UniqueName name) : this(name.getMetaclass(), name.getName())
		{
			m_uin = name.getUin();
		}

		/// <summary>The unique name of the element described, once it exists.</summary>
		public string getUin() { return m_uin; }
	}
}

namespace Elrevia.Together.DesignModel.DSModel
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	/// <summary>The design model's storage: saving marks a stored diagram as changed.</summary>
	public static partial class DesignModelAccess
	{
		public static DesignModelAccess.Storage Model { get { return s_model; } }

		private static readonly Storage s_model = new Storage();

		public partial class Storage
		{
			public void SaveStorage(int id)
			{
				IDSDiagram diagram = DSDiagramStorageAccess.getInstance().FindById(id) as IDSDiagram;
				if (diagram != null)
					DSUtils.PutDiagramToChanged(diagram);
				ModelAccess.getInstance().MarkChanged();
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using Elrevia.Together.DesignModel.DSModel;
	using Elrevia.Together.InternalAPI.IDEInterop;

	public static partial class InteractionStorageExtensions
	{
		/// <summary>Removes the stored element, with the model element it holds.</summary>
		public static void Delete(this IDSElement element)
		{
			Entity e = ModelAccess.getInstance().findElement(element.Id) as Entity;
			if (e != null && !e.isDeleted())
				e.delete();
		}

		/// <summary>Opens the source file that holds the element, at the element.</summary>
		public static void OpenSourceFileFor(this IIdeService ide, Entity element)
		{
			Elrevia.SCI.SciElement source = Element.Source(element);
			if (source != null && source.Positions != null)
				ide.SelectElement(source, source.Positions.StartOffset);
		}
	}
}
