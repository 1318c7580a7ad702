/*
 * Validates creation of dependency links, treating the "supports" stereotype specially. For
 * "supports" templates, the source must be a plain component and the destination a component
 * interface; without both ends, the parent must be a plain component. Every other dependency is
 * refused only when its parent is a component interface.
 */
using System;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Relation;
using Elrevia.Together.DiagramComponent.ModelPerformers;

namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Auxiliary class for the cration of DependencyLinks
	/// </summary>
	public class DependencyLinkCreatePerformer : DMCreateLinkPerformer
	{
		#region OVERIDES

		protected override bool CanCreate(Entity parent,
				String childMetaclass,
				Entity template,
				Entity source,
				Entity destination)
		{
			bool canCreate = base.CanCreate(parent, childMetaclass, template, source, destination);
			if(canCreate)
			{
				string templateType = base.getTemplateElementProperty(template, "@stereotype");
				if(templateType == "supports")
				{
					if(destination != null && source != null)
					{
						canCreate = CheckParticipants(source, destination);
					}
					else
					{
						// A null parent gives false here, since IsComponent returns false for
						// null.
						canCreate = IsComponent(parent);
					}
				}
				else
				{
					// A null parent passes this check, since IsComponentInterface(null) is false.
					canCreate = !IsComponentInterface(parent);
				}
			}
			return canCreate;
		}

		#endregion //OVERIDES

		protected bool CheckParticipants(Element client, Element supplier)
		{
			// A Component as client and a component interface as supplier gives true; two plain
			// Components give false.
			bool retVal = IsComponent(client) && IsComponentInterface(supplier);
			return retVal;
		}

		protected bool IsComponentInterface(Element element)
		{
			bool retVal = false;
			if (element != null)
			{
				string elemMeta = element.getUniqueName().getMetaclass();
				string elemStereo = element.getPropertyValue("@stereotype");
				retVal = "Component" == elemMeta && "interface" == elemStereo;
			}
			return retVal;
		}

		protected bool IsComponent(Element element)
		{
			bool retVal = false;
			if (element != null)
			{
				string elemMeta = element.getUniqueName().getMetaclass();
				string elemStereo = element.getPropertyValue("@stereotype");
				// A Component with no stereotype (null) counts as a plain component, because null
				// differs from "interface".
				retVal = "Component" == elemMeta && "interface" != elemStereo;
			}
			return retVal;
		}
	}
}
