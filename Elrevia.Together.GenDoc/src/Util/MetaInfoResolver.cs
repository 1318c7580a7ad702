/*
 * Classifies model elements by reading their $registrationClass, looking up the MetaInfo
 * registered for it, and comparing its category, meta type or metaclass with fixed names. Every
 * test goes through regClass and metaInfo, so each call queries the model again and nothing is
 * cached. DocPathResolver uses these tests to decide how an element's documentation path is built.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.GenDoc.Util;

namespace Elrevia.Together.GenDoc.Util
{
    /// <summary>
    /// Resolves the metaclass, metacategory and registrationClass properties
    /// of model and diagram elements.
    /// </summary>
	public class MetaInfoResolver
	{
	    /// <summary>Returns <strong>true</strong> if the selected element is a node, otherwise <strong>false</strong></summary>
		/// <param name="element">An element</param>
		/// <returns>true if model element referred by the specified <code>type</code> is not a link.</returns>

	    public static bool isNode(Element element)
		{
		    // String == in C# compares content, so a null category simply gives false.
		    return ("Category_Node" == resolveElementMetaCategory(element));
	    }

	    /// <summary>Returns <strong>true</strong> if the selected element is a link, otherwise <strong>false</strong></summary>
		/// <param name="element">An element</param>
		/// <returns>true if model element referred by the specified <code>type</code> is a link.</returns>
	    public static bool isLink(Element element)
		{
	        return("Category_Link" == resolveElementMetaCategory(element));
	    }

	    /// <summary>Returns <strong>true</strong> if the selected element is a digram, otherwise <strong>false</strong></summary>
		/// <param name="element">An element</param>
		/// <returns>true if model element referred by the specified <code>type</code> is a diagram.</returns>
	    public static bool isDigram(Element element)
		{
	        return("Category_Diagram" == resolveElementMetaCategory(element));
	    }

		/// <summary>
		/// Tests if the specified element is a project
		/// </summary>
	    public static bool isProject(Element element)
		{
	        return("Category_Project" == resolveElementMetaCategory(element));
	    }

		/// <summary>
		/// Tests if the specified element is a member
		/// </summary>
		public static bool isMember(Element element) {
			// Attribute and operation registration classes count as members straight away;
			// otherwise the meta type decides.
			String reg = regClass(element);
			if(reg == "eco:Attribute" || reg == "eco:Operation") { //$NON-NLS-1$ //$NON-NLS-2$
				return true;
			}
			String type = metaInfo(element).TheMetaType;
			// Without a meta type, ports, parts and collaboration occurrences count as members
			// only when their parent is a classifier.
			if(type == null){
				type = metaInfo(element).TheMetaclass;
				if ("Port20".Equals(type) || "Part20".Equals(type) || "CollaborationOccurrence20".Equals(type)) { //$NON-NLS-1$ //$NON-NLS-2$ //$NON-NLS-3$
					if(isClassifier(element.getParent())) {
						return true;
					}
				}
			}else{
				if ("mt:Attribute".Equals( type) || "mt:Operation".Equals(type) //$NON-NLS-1$ //$NON-NLS-2$
						|| "mt:Property".Equals(type) || "mt:Constructor".Equals(type) //$NON-NLS-1$ //$NON-NLS-2$
						 || "mt:Destructor".Equals(type) || "mt:Event".Equals(type) //$NON-NLS-1$ //$NON-NLS-2$
						 || "mt:Indexer".Equals(type) || "mt:Operator".Equals(type) || "mt:EnumValue".Equals(type)) {//$NON-NLS-1$ //$NON-NLS-2$
					return true;
				}
				// Design attributes and operations also count only when a classifier owns them,
				// not, for example, a package.
				if ("mt:design:Attribute".Equals(type) || "mt:design:Operation".Equals(type)) { //$NON-NLS-1$ //$NON-NLS-2$
					if(isClassifier(element.getParent())) {
						return true;
					}
				}
			}
			return false;
		}

	    private static String resolveElementMetaCategory(Element element)
		{
			return metaInfo(element).TheMetaCategory;
		}



		public static String regClass(Element element) {
			// The property is read from the entity that ModelSearchHelper.GetEntity returns for
			// the element, not from the element itself.
			Entity e = ModelSearchHelper.GetEntity(element);
			return e.getPropertyValue("$registrationClass");	 //$NON-NLS-1$
		}

		/// <summary>
		/// Returns the meta info for the give element
		/// </summary>
		/// <param name="element">An element</param>
		/// <returns>MetaInfo that stands for the specified element.</returns>
		public static MetaInfo metaInfo(Element element)
		{
			// isClassifier is the only test in this class that accepts a null result from this
			// lookup.
			return ModelAccess.getInstance().getMetaInfo(regClass(element));
		}

		/// <summary>
		/// Null items, items with internal meta info, and a fixed set of association-class aspects,
		/// interaction containers, value specifications, parameters and collaboration links are
		/// special; an item without a registration class is special only when internal.
		/// </summary>
		public static bool isSpecial(Element item) {
			if(item == null) return true;
			MetaInfo minfo = item.getMetaInfo();
			if(minfo != null && minfo.IsInternal) return true;
			String registration = regClass(item);
			return registration != null ?
				"rc:design:AssociationClassLinkAspect".Equals(registration) || //$NON-NLS-1$
					"rc:design:AssociationClassConnectorAspect".Equals(registration) || //$NON-NLS-1$
					"rc:design:AssociationClassLinkAspect20".Equals(registration) || //$NON-NLS-1$
					"rc:design:AssociationClassConnectorAspect20".Equals(registration) || //$NON-NLS-1$
					"rc:AssociationClassLinkAspect".Equals(registration) || //$NON-NLS-1$
					"rc:sc:AssociationClassConnectorAspect".Equals(registration) || //$NON-NLS-1$
					"Interaction Container".Equals(registration) || //$NON-NLS-1$
					"Interaction Container Link".Equals(registration) || //$NON-NLS-1$
					"ValueSpecification".Equals(registration) || //$NON-NLS-1$
					"SD20_Int_CommunicationLink".Equals(registration) || //$NON-NLS-1$
					"Parameter".Equals(registration) || //$NON-NLS-1$
					"CollaborationOccurrenceOwningClassifierLink20".Equals(registration) || //$NON-NLS-1$
					"UML20:Collaborations:CollaborationOccurrence:+type".Equals(registration) //$NON-NLS-1$
					: false;
		}

		public static bool isActivation(Element item) {
			return "Activation" == item.getUniqueName().getMetaclass(); //$NON-NLS-1$
		}

	    /// <summary>
	    /// Null items and items without meta info are never classifiers; the list covers code-level
	    /// types such as class, struct, enum and delegate, plus design-level classes and
	    /// interfaces.
	    /// </summary>
	    public static bool isClassifier(Element item) {
			if(item == null)
				return false;
			MetaInfo minfo = metaInfo(item);
			if(minfo == null) return false;
	        String type = minfo.TheMetaType;
			return "mt:Class".Equals(type) || "mt:Interface".Equals( type) || //$NON-NLS-1$ //$NON-NLS-2$
			        "mt:Struct".Equals( type) || "mt:Enum".Equals( type) || //$NON-NLS-1$ //$NON-NLS-2$
			        "mt:Union".Equals( type) || "mt:Typedef".Equals( type) || //$NON-NLS-1$ //$NON-NLS-2$
			        "mt:Module".Equals( type) || "mt:Delegate".Equals( type) || //$NON-NLS-1$ //$NON-NLS-2$
					"mt:design:Interface".Equals( type) || //$NON-NLS-1$
					"mt:design:Class".Equals( type) || //$NON-NLS-1$
					"mt:design:AssociationClass".Equals( type); //$NON-NLS-1$
		}

	    /// <summary>
	    /// Only packages and the project are namespaces, so classifierName and FindNotClassParent
	    /// climb past enclosing classes.
	    /// </summary>
	    public static bool isNamespace(Element item) {
			String mClass = item.getUniqueName().getMetaclass();
	        return "Package".Equals(mClass) || "Project".Equals(mClass);
		}
	}
}
