/*
 * Decides whether an association or aggregation link may be created in the component model. A
 * Hashtable filled in the constructor maps a client metaclass to the supplier metaclasses it may
 * aggregate. CanCreate first defers to DMCreateLinkPerformer, then checks "aggregation" and
 * "aggregationByValue" templates against that table and against parent/destination metaclass
 * rules. Other link types get only the base check.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Relation;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Auxiliary class for the cration of AssociationLinks
	/// </summary>
	public class AssociationLinkCreatePerformer : DMCreateLinkPerformer
	{
		/// <summary>
		/// Keyed by client metaclass name, valued by a string[] of allowed supplier metaclasses; a
		/// client missing from the table can aggregate nothing.
		/// </summary>
		private Hashtable aggregLinkInfo = new Hashtable();

		/// <summary>
		/// Object may aggregate Object; Component may aggregate Component or Object.
		/// </summary>
		public AssociationLinkCreatePerformer()
		{
			string client = "Object";
			string[] suppliers = new string[] { "Object" };
			this.AddAggregationLinkInfo(client, suppliers);

			client = "Component";
			suppliers = new string[] { "Component", "Object" };
			this.AddAggregationLinkInfo(client, suppliers);
	
		}

		#region OVERIDES

		protected override bool CanCreate(Entity parent,
				String childMetaclass,
				Entity template,
				Entity source,
				Entity destination)
		{
			bool canCreate = base.CanCreate(parent, childMetaclass, template, source, destination);
			if (!canCreate)
				return false;
			string templateType = base.getTemplateElementProperty(template, "@link");
			if (templateType == "aggregation" ||
				templateType == "aggregationByValue")
			{
				// With both endpoints set, the pair is checked. Otherwise the parent alone
				// decides, and a null parent or a component interface parent is refused.
				if(destination != null && source != null)
				{
					canCreate = CheckParticipants(source, destination);
				}
				else
				{
					canCreate = CheckForComponentInterface(parent);
				}
			}

			if(!canCreate)
				return false;

			if ("aggregationByValue".Equals(templateType) ||
				"aggregation".Equals(templateType))
			{
				// Second pass on the parent and destination entities found by ModelSearchHelper.
				// It runs only when a destination entity is found and differs from the parent, and
				// it can only turn the result to false.
				Elrevia.Together.OpenAPI3.Model.Elements.Element parentEntity = ModelSearchHelper.GetEntity(parent);
				Elrevia.Together.OpenAPI3.Model.Elements.Element dest = ModelSearchHelper.GetEntity(destination);
				if (dest != null)
				{
					string parentMetaClass = parentEntity.getUniqueName().getMetaclass();
					string parentStereotype = parentEntity.getPropertyValue("@stereotype");
					string destMetaClass = dest.getUniqueName().getMetaclass();
					string destStereotype = dest.getPropertyValue("@stereotype");
					if (parentEntity != dest)
					{
						if ("Component".Equals(parentMetaClass))
						{
							if ("interface".Equals(parentStereotype))
							{
								if (!"Component".Equals(destMetaClass) ||
										!"interface".Equals(destStereotype))
								{
									canCreate = false;
								}
							}

							// A Component parent never aggregates a Node or a component interface.
							if ("Node".Equals(destMetaClass))
							{
								canCreate = false;
							}
							else
							if ("Component".Equals(destMetaClass) &&
									"interface".Equals(destStereotype))
							{
								canCreate = false;
							}
						}
						else
						if ("Object".Equals(parentMetaClass))
						{
							// An Object parent aggregates neither a Component nor a Node.
							if ("Component".Equals(destMetaClass) ||
									"Node".Equals(destMetaClass))
							{
								canCreate = false;
							}
						}
					}
				}
			}
			return canCreate;
		}

		#endregion OVERIEDS

		/// <summary>
		/// Replaces any earlier supplier list for the same client rather than merging with it.
		/// </summary>
		protected void AddAggregationLinkInfo(string client, string[] suppliers)
		{
			aggregLinkInfo[client] = suppliers;
		}

		/// <summary>
		/// Linear search of the client's list using string equality. Client "Component" with
		/// supplier "Object" finds {"Component","Object"} and returns true; client "Object" with
		/// supplier "Component" returns false.
		/// </summary>
		protected bool CheckParticipants(string client, string supplier)
		{
			bool retVal = false;
			string[] suppliers = aggregLinkInfo[client] as string[];
			if(suppliers != null)
			{
				for(int i = 0; i < suppliers.Length; ++i)
				{
					if (suppliers[i] == supplier)
					{
						retVal = true;
						break;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Both ends must be non-null and must not be component interfaces before their metaclasses
		/// are looked up in the table.
		/// </summary>
		protected bool CheckParticipants(Element client, Element supplier)
		{
			bool retVal = false;
			if (CheckForComponentInterface(supplier) && CheckForComponentInterface(client))
			{
				retVal = CheckParticipants(client.getUniqueName().getMetaclass(), supplier.getUniqueName().getMetaclass());
			}
			return retVal;
		}

		/// <summary>
		/// Returns true when the element is not a component interface (metaclass "Component" with
		/// stereotype "interface"), the reverse of what its name says, and returns false for null.
		/// </summary>
		protected bool CheckForComponentInterface(Element element)
		{
			bool retVal = false;
			if(element != null)
			{
				string elemMeta = element.getUniqueName().getMetaclass();
				string elemStereo = element.getPropertyValue("@stereotype");
				retVal = !("Component" == elemMeta && "interface" == elemStereo);
			}
			return retVal;
		}
		
	}
}
