/*
 * Customizes the VB.NET copy, cut, paste, create and child-listing performers by subclassing
 * shared base performers and tightening their checks. Many of the Can... overrides ask the base
 * class first and only then apply an extra condition, so they can turn a base yes into no but
 * never the reverse. The recurring extra test is ModelElementUtils.IsEmptyRootNamespaceForProject
 * on the target container. IsNotExtern guards copy and cut, and IsTypeOwnedByPackageOrProject
 * guards moves and VB cuts. The five filter create performers share ChildMetaclassFilter's fixed
 * name set, and paste steps exchange references through the "MovedReference" and
 * "CreatedReference" properties of the template entity.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.ModelPerformers.Children;
using Elrevia.Together.ModelPerformers.CopyPaste;
using Elrevia.Together.ModelPerformers.Create;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

internal class ClassAssociationLinksPerformer : ClassChildLinksPerformer
{
	/// <summary>
	/// Collects design dependencies and then association links into one set, with both passes
	/// sharing the same LinksFan. sciClass is null when the parent's SCI element is not a class,
	/// and it is passed on unchanged.
	/// </summary>
	protected override ICollection GetChildLinks(Entity parent, Boolean onlyNew)
	{
		SciClass sciClass = SciHelper.FindSciElement(parent) as SciClass;
		Hashset links = new Hashset();
		LinksFan linksFan = new LinksFan();
		DetectDesignDependencies(parent, links, linksFan, onlyNew);
		FindAssociationLinks(parent, sciClass, links, linksFan, onlyNew);
		return links;
	}
}

internal class NamespaceValidKindPerformer : NamespaceChildEntitiesPerformer
{
	/// <summary>
	/// Only the six type-level kinds listed here are accepted as namespace children, and every
	/// other kind returns false.
	/// </summary>
	protected override Boolean IsValidSciKind(int kind)
	{
		switch (kind)
		{
		case SciElementKind.CLASS:
		case SciElementKind.INTERFACE:
		case SciElementKind.STRUCT:
		case SciElementKind.ENUM:
		case SciElementKind.DELEGATE:
		case SciElementKind.SOURCE_MODULE:
			return true;
		default:
			return false;
		}
	}
}

internal class ProjectValidKindPerformer : ProjectChildNodesPerformer
{
	/// <summary>
	/// Accepts exactly the same six kinds as NamespaceValidKindPerformer, here for project
	/// children.
	/// </summary>
	protected override Boolean IsValidSciKind(int kind)
	{
		switch (kind)
		{
		case SciElementKind.CLASS:
		case SciElementKind.INTERFACE:
		case SciElementKind.STRUCT:
		case SciElementKind.ENUM:
		case SciElementKind.DELEGATE:
		case SciElementKind.SOURCE_MODULE:
			return true;
		default:
			return false;
		}
	}
}

internal class EntityPastePerformer : SciPasteNodePerformer
{
	/// <summary>
	/// Pasting needs the base check plus IsEmptyRootNamespaceForProject on the resolved container.
	/// A null container, or a null resolved entity, gives false.
	/// </summary>
	protected override Boolean CanPaste(Element element, Entity container, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanPaste(element, container, template))
		{
			Entity target = GetContainerEntity(container);
			if (target != null)
				containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(target);
		}
		return containerCheck;
	}

	/// <summary>
	/// Replaces a diagram with its parent entity, so pasting onto a diagram is judged by the
	/// element that owns the diagram. Any other entity, or one whose metaclass has no MetaInfo, is
	/// returned unchanged, and null gives null.
	/// </summary>
	private Entity GetContainerEntity(Entity entity)
	{
		if (entity == null)
			return null;
		Entity ret = null;
		MetaInfo metaInfo = entity.getModel().getMetaInfo(entity.getUniqueName().getMetaclass());
		if (metaInfo != null && "Category_Diagram" == metaInfo.TheMetaCategory)
			ret = entity.getParent();
		else
			ret = entity;
		return ret;
	}

	/// <summary>
	/// The extra move condition looks only at the element's type owner; the container is consulted
	/// only by the base call.
	/// </summary>
	protected override Boolean CanMove(Element element, Entity container, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanMove(element, container, template))
			containerCheck = ModelElementUtils.IsTypeOwnedByPackageOrProject(element);
		return containerCheck;
	}
}

internal class MovedReferencePastePerformer : EntityPastePerformer
{
	/// <summary>
	/// After the base move, a shortcut to the moved entity is added to the target unless the
	/// template already carries a MovedReference. A target that is not a ReferenceCollection gets
	/// no shortcut.
	/// </summary>
	protected override void PostMoveElement(Element element, Entity entity, Entity container, Entity target, Entity template)
	{
		base.PostMoveElement(element, entity, container, target, template);
		ReferenceCollection referenceCollection = target as ReferenceCollection;
		Reference reference = template.getObjectPropertyValue("MovedReference") as Reference;
		if (reference == null && referenceCollection != null)
		{
			Reference reference2 = DMPerformerUtil.AddShortcut(referenceCollection, entity);
			// On a Package Diagram the stored diagram element for the new shortcut is found by its
			// ID and its shortcut flag is cleared.
			if (reference2 != null && target.getUniqueName().getMetaclass() == "Package Diagram")
			{
				IDSElement iDSElement = DSDiagramStorageAccess.getInstance().FindById(reference2.getUniqueName().getID());
				if (iDSElement != null)
					iDSElement.IsShortcut = false;
			}
			// The new reference, which may be null, is handed to later steps through the template.
			template.setObjectPropertyValue("CreatedReference", reference2);
		}
	}
}

internal class NamespaceNoMovePastePerformer : SciPasteNamespacePerformer
{
	/// <summary>
	/// Namespaces handled by this performer can only be pasted, never moved.
	/// </summary>
	protected override Boolean CanMove(Element element, Entity container, Entity template)
	{
		return false;
	}

	/// <summary>
	/// Uses the same container rule as EntityPastePerformer.CanPaste: a diagram target is swapped
	/// for its parent before the root-namespace check.
	/// </summary>
	protected override Boolean CanPaste(Element element, Entity container, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanPaste(element, container, template))
		{
			Entity target = GetContainerEntity(container);
			if (target != null)
				containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(target);
		}
		return containerCheck;
	}

	private Entity GetContainerEntity(Entity entity)
	{
		if (entity == null)
			return null;
		Entity ret = null;
		MetaInfo metaInfo = entity.getModel().getMetaInfo(entity.getUniqueName().getMetaclass());
		if (metaInfo != null && "Category_Diagram" == metaInfo.TheMetaCategory)
			ret = entity.getParent();
		else
			ret = entity;
		return ret;
	}
}

/// <summary>
/// Extern elements cannot be copied or cut, even when the base class would allow it.
/// </summary>
internal class CopyCutGuardPerformer : SciCopyCutPerformer
{
	protected override Boolean CanCopy(Element element)
	{
		return base.CanCopy(element) && ModelElementUtils.IsNotExtern(element);
	}

	protected override Boolean CanCut(Element element)
	{
		return base.CanCut(element) && ModelElementUtils.IsNotExtern(element);
	}
}

/// <summary>
/// Applies the same extern guard on the paste side, refusing both copy-into and move-into for
/// extern elements.
/// </summary>
internal class NodePasteGuardPerformer : SciPasteNodePerformer
{
	protected override Boolean CanCopy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
	{
		return base.CanCopy(element, container, buffer, template) && ModelElementUtils.IsNotExtern(element);
	}

	protected override Boolean CanMove(Element element, Entity container, Entity template)
	{
		return base.CanMove(element, container, template) && ModelElementUtils.IsNotExtern(element);
	}
}

namespace Elrevia.Together.LanguageSupport.VBNET.ModelPerformers.CopyPaste
{
	public class VBSciCopyCutPerformer : SciCopyCutPerformer
	{
		/// <summary>
		/// A cut also needs the element's type to be owned by a package or project, the same
		/// condition EntityPastePerformer.CanMove uses for moves.
		/// </summary>
		protected override Boolean CanCut(Element element)
		{
			Boolean containerCheck = false;
			if (base.CanCut(element))
				containerCheck = ModelElementUtils.IsTypeOwnedByPackageOrProject(element);
			return containerCheck;
		}
	}

}

internal class ClassCreatePerformer : CreateClassPerformer
{
	/// <summary>
	/// Creation needs both the base check and the parent root-namespace check. The create
	/// performers below repeat this pattern for their own base classes.
	/// </summary>
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}
}

internal class EnumCreatePerformer : CreateDelegatePerformer
{
	/// <summary>
	/// Adds the parent root-namespace check on top of CreateDelegatePerformer's own CanCreate.
	/// </summary>
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}
}

internal class EnumCreateCheckPerformer : CreateEnumPerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}
}

internal class InterfaceCreatePerformer : CreateInterfacePerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}
}

internal class InterfaceCreateFilterPerformer : CreateInterfacePerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		// Calls the one-parameter CanCreate overload inherited from the base, not this override,
		// so there is no recursion. The child metaclass must also be in ChildMetaclassFilter's
		// set, and the base three-argument check is not consulted.
		return CanCreate(parent) && ChildMetaclassFilter.IsChildMetaclass(childMetaclass);
	}
}

internal class ClassCreateFilterPerformer : CreateClassPerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		return CanCreate(parent) && ChildMetaclassFilter.IsChildMetaclass(childMetaclass);
	}
}

internal class StructCreateFilterPerformer : CreateStructPerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		return CanCreate(parent) && ChildMetaclassFilter.IsChildMetaclass(childMetaclass);
	}
}

internal class EnumCreateFilterPerformer : CreateEnumPerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		return CanCreate(parent) && ChildMetaclassFilter.IsChildMetaclass(childMetaclass);
	}
}

internal class DelegateCreateFilterPerformer : CreateDelegatePerformer
{
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		return CanCreate(parent) && ChildMetaclassFilter.IsChildMetaclass(childMetaclass);
	}
}

/// <summary>
/// Holds one fixed set of eight metaclass names that all five filter create performers share.
/// </summary>
internal class ChildMetaclassFilter
{
	private static Hashset metaclasses;

	/// <summary>
	/// Fills the set once, before the class is first used, and nothing else in the class changes
	/// it. For example, IsChildMetaclass("Operation") is true, while "Attribute" or "Constructor"
	/// is false.
	/// </summary>
	static ChildMetaclassFilter()
	{
		metaclasses = new Hashset();
		metaclasses.Add("Class");
		metaclasses.Add("Interface");
		metaclasses.Add("Struct");
		metaclasses.Add("Enum");
		metaclasses.Add("Delegate");
		metaclasses.Add("Property");
		metaclasses.Add("Event");
		metaclasses.Add("Operation");
	}

	public static Boolean IsChildMetaclass(String metaclass)
	{
		return metaclasses.Contains(metaclass);
	}

	public static ICollection ChildMetaclasses
	{
		// Returns the set's Clone() result rather than the private static field.
		get { return metaclasses.Clone(); }
	}
}

internal class NodeKindCreatePerformer : SciCreateNodePerformer
{
	/// <summary>
	/// Creating the node needs the base check plus the parent root-namespace check.
	/// </summary>
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}

	/// <summary>
	/// Tells the base performer which SCI element kind to create for this node.
	/// </summary>
	protected override int GetElementKind()
	{
		return SciElementKind.SOURCE_MODULE;
	}
}

internal class NamespaceCreatePerformer : CreateNamespacePerformer
{
	/// <summary>
	/// Allowed when the base check passes and either the template already has an attached SCI
	/// element or the parent passes the root-namespace check. The attached-element test runs first
	/// and short-circuits the other.
	/// </summary>
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = HasAttachedSciElement(parent, template) || ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}

	/// <summary>
	/// True exactly when getAttachedSciElement(template) returns a non-null element.
	/// </summary>
	protected Boolean HasAttachedSciElement(Entity parent, Entity template)
	{
		Boolean flag = false;
		SciElement parentSci = getAttachedSciElement(template);
		SciHelper.FindSciProject(parent);
		if (parentSci != null)
			flag = true;
		return flag;
	}
}

internal class StructCreateCheckPerformer : CreateStructPerformer
{
	/// <summary>
	/// Adds the parent root-namespace check on top of CreateStructPerformer's own CanCreate.
	/// </summary>
	protected override Boolean CanCreate(Entity parent, String childMetaclass, Entity template)
	{
		Boolean containerCheck = false;
		if (base.CanCreate(parent, childMetaclass, template))
			containerCheck = ModelElementUtils.IsEmptyRootNamespaceForProject(parent);
		return containerCheck;
	}
}
