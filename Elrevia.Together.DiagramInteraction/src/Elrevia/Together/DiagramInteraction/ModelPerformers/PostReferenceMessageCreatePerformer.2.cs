/*
 * Runs after a message reference is created. It moves a pending "Ref_Chain_Number" from the entity
 * into the reference's "ChainNumber", but only when the reference lies in the diagram recorded in
 * "Actual_Diagram_Id".
 */
using System;

using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PostReferenceMessageCreatePerformer : BasicPostReferenceCreatePerformer
	{
		protected override void PostCreate(Reference parent, Reference child, ReferenceCollection refCollection)
		{
			Entity entity = child.getEntity();
			string text = entity.getObjectPropertyValue("Ref_Chain_Number") as string;
			if (text != null)
			{
				int num = Convert.ToInt32(entity.getObjectPropertyValue("Actual_Diagram_Id"));
				// If the diagram IDs differ, both pending values stay on the entity. They are
				// cleared only once they have been applied.
				if (ModelSearchHelper.FindParentDiagram(child).getUniqueName().getID() == num)
				{
					child.setPropertyValue("ChainNumber", text);
					entity.setObjectPropertyValue("Ref_Chain_Number", null);
					entity.setObjectPropertyValue("Actual_Diagram_Id", null);
				}
			}
		}
	}
}
