/*
 * Builds an SdaModel over an existing diagram, or over a new sequence-view Interaction Diagram
 * created under a parent entity.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	public class SdaModelAccessImpl : Elrevia.Together.OpenAPI3.SDA.SdaModelAccess
	{
		public override Elrevia.Together.OpenAPI3.SDA.SdaModel setupModel(Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram)
		{
			return new SdaModelImpl(diagram);
		}

		public override Elrevia.Together.OpenAPI3.SDA.SdaModel setupModel(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
		{
			ReferenceCollection diag = ModelAccess.getInstance().createReferenceCollectionTemplate();
			System.Collections.Hashtable propertyMap = new System.Collections.Hashtable();
			propertyMap["ViewType"] = "Sequence";
			diag.setObjectPropertyValue("ElementProperties", propertyMap);
			// Returns null when the parent refuses such a child diagram or creation yields none;
			// the template's ViewType entry marks the new diagram as a sequence view.
			if (parent.canCreateChildReferenceCollection("Interaction Diagram", diag))
			{
				ReferenceCollection diagram = parent.createChildReferenceCollection("Interaction Diagram", diag);
				if (diagram != null)
				{
					return new SdaModelImpl(diagram);
				}
			}
			return null;
		}
	}
}
