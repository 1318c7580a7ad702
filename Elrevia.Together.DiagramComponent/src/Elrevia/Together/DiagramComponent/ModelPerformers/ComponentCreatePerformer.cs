/*
 * Component-node creation rules. Creation is refused under a parent whose stereotype is
 * "interface", unless the parent is a ReferenceCollection. Elements created from an "interface"
 * template take their default name from a resource string instead of the shape type.
 */
using System;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Relation;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Auxiliary class for the cration of Components
	/// </summary>
	public class ComponentCreatePerformer : DMCreateNodePerformer
	{
		/// <summary>
		/// Resource key, not the name itself; the text is read from the calling resource provider.
		/// </summary>
		private static string c_DEF_NAME_INTERFACE = "default_name_interface";
		
		#region OVERRIDES
		protected override bool CanCreate(Entity parent,
			string childMetaclass, Entity template)
		{
			bool result = base.CanCreate(parent, childMetaclass, template);

			if(result)
			{
				if(!(parent is ReferenceCollection))
				{
					string stereotype = parent.getPropertyValue("@stereotype");
					// A parent with no stereotype is allowed.
					result = stereotype == null || !stereotype.Equals("interface");
				}
			}
			return result;
		}
		
		protected override string generateNewElementName(IDSElement dsElement,
				string sShapetype, Entity template)
		{
			string element = sShapetype;
			string stereotype = base.getTemplateElementProperty(template, "@stereotype");
			if(stereotype != null && "interface" == stereotype)
			{
				// Only the seed name changes; base.generateNewElementName still produces the final
				// name.
				element = ResManager.CallerResourceProvider().GetString(c_DEF_NAME_INTERFACE);
			}
			
			return base.generateNewElementName(dsElement, element, template);
		}
		#endregion //OVERRIDES
	}
}
