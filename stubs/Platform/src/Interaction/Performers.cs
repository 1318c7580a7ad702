// Stands in for the platform's performer bases the interaction diagrams (DiagramInteraction) derive from: the
// hooks the model calls after a delete, a reference creation, a change of link ends, and the last
// step of a new link's create performer before the link is committed; the copy,
// move and reference-creation rules; the registration class of an element. Each default does what
// the model does without a module's rule (nothing more after a change; copy, move and reference
// creation allowed and done plainly).
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public partial class BasicPostDeletePerformer
	{
		protected virtual void PostDelete(Entity entity) { }
	}

	public partial class BasicPostReferenceCreatePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPostReferenceCreateStep
	{
		protected virtual void PostCreate(Reference parent, Reference child, ReferenceCollection refCollection) { }
		public void AfterCreate(Reference parent, Reference child, ReferenceCollection refCollection) { PostCreate(parent, child, refCollection); }
	}

	public partial class BasicPostSetParticipantsPerformer
	{
		protected virtual void PostSetParticipants(Entity link, Entity source, Entity destination) { }
	}

	/// <summary>The registration class of an element: its metaclass.</summary>
	public partial class RegistrationClassPropertyPerformer
	{
		protected virtual String GetRegistrationClassForElement(Element element)
		{
			return element.getUniqueName().getMetaclass();
		}

		protected virtual String GetRegistrationClassForMetaclass(String metaClass, Element template, Entity parent)
		{
			return metaClass;
		}
	}

	/// <summary>Keeps a diagram's derived data in step: when it is opened and after each change.</summary>
	public partial class BasicRefCollectionPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IRefCollectionStep
	{
		protected virtual bool Initialized(ReferenceCollection refColl) { return true; }
		protected virtual bool Modified(ReferenceCollection refColl, ElementDelta delta) { return true; }
		public bool AfterOpen(ReferenceCollection refColl) { return Initialized(refColl); }
		public bool AfterChange(ReferenceCollection refColl, ElementDelta delta) { return Modified(refColl, delta); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension
{
	/// <summary>Pastes the clipboard's elements into a container.</summary>
	public partial class PastePerformer
	{
		protected virtual bool Copy(Element[] elements, Entity container, IClipboardBuffer buffer, Entity template)
		{
			return elements != null && container != null;
		}

		protected virtual bool ProcessOutgoingLinks(IClipboardBuffer buffer) { return true; }
	}
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	/// <summary>Puts an entity on a diagram: allowed where the container lies on that diagram.</summary>
	public partial class ReferenceCreatePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IReferenceCreateStep
	{
		public bool IsCreatable(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template) { return CanCreate(origin, container, refCollection, template); }
		public UniqueNameDescriptor PerformCreate(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template) { return Create(origin, container, refCollection, template); }

		protected virtual bool CanCreate(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template)
		{
			return origin != null && !origin.isDeleted() && refCollection != null;
		}

		protected virtual UniqueNameDescriptor Create(Entity origin, Element refContainer, ReferenceCollection refCollection, PropertyMap template)
		{
			return new UniqueNameDescriptor(origin.getUniqueName().getMetaclass(), origin.getUniqueName().getName());
		}
	}

	/// <summary>Copies and moves design nodes with their child nodes and links.</summary>
	public partial class DMPasteNodePerformer : Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer
	{
		/// <summary>A new element of the element's kind in the container under a name no other of its kind there has (its own where free, else numbered), with its properties, a copy of each child node ProcessChildNodes takes and of each link from it ProcessChildLinks takes (from the copy to the same end).</summary>
		protected virtual Element Copy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
		{
			Entity original = (Entity)element;
			string metaclass = original.getUniqueName().getMetaclass(), name = original.getName();
			for (int n = 1; Entity.Taken(container, null, metaclass, name, null); n++)
				name = original.getName() + n;
			Entity copy = Like(original, container, name);
			foreach (Element child in original.m_children.ToArray())
			{
				Link link = child as Link;
				if (link != null && link.Source == original && ProcessChildLinks(original, link))
				{
					Link made = ModelAccess.getInstance().CreateLink(link.getUniqueName().getMetaclass(), copy, link.Destination);
					foreach (System.Collections.DictionaryEntry p in link.m_properties)
						made.m_properties[p.Key] = p.Value;
				}
				else if (link == null && child is Entity && !(child is Reference) && ProcessChildNodes(original, (Entity)child))
					Copy(child, copy, buffer, template);
			}
			return copy;
		}

		/// <summary>The copy Copy makes of the element in the container.</summary>
		public override Entity PerformCopy(Entity element, Entity container)
		{
			return Copy(element, container, null, null) as Entity;
		}

		protected virtual UniqueNameDescriptor Move(Element element, ref Entity container, Entity template)
		{
			ModelAccess.getInstance().Move((Entity)element, container);
			return new UniqueNameDescriptor(element.getUniqueName());
		}

		protected virtual bool ProcessChildLinks(Entity objParent, Entity objChild) { return true; }
		protected virtual bool ProcessChildNodes(Entity objParent, Entity objChild) { return true; }
	}

	public partial class DMPasteLinkPerformer
	{
		protected virtual bool CanCopy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
		{
			return element != null && container != null;
		}

		protected virtual UniqueNameDescriptor Move(Element element, ref Entity container, Entity template)
		{
			ModelAccess.getInstance().Move((Entity)element, container);
			return new UniqueNameDescriptor(element.getUniqueName());
		}
	}

	/// <summary>The last step before a new link is committed runs once the model has made the link.</summary>
	public partial class DMCreateLinkPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPostCreateStep
	{
		/// <summary>Last step before a new link is committed to the model.</summary>
		protected virtual void BeforeCommit(Entity newEntity, Entity template) { }
		public void AfterCreate(Entity parent, Entity child) { BeforeCommit(child, null); }
	}

	/// <summary>Whether an element stands on a diagram only as a shortcut: its shortcut property.</summary>
	public partial class ShortcutPropertyPerformer : PropertyPerformer
	{
	}

	/// <summary>Property rules that may depend on the template an element is created from.</summary>
	public partial class PropertiesPerformer
	{
		protected virtual bool CanSetValue(Element element, string propName, string propValue, Element template)
		{
			return CanSetValue(element, propName, propValue);
		}

		protected virtual Property SetValue(Element element, string propName, string propValue, Element template)
		{
			SetValue(element, propName, propValue);
			return new Property(element, propName, element.getPropertyValue(propName));
		}
	}
}
