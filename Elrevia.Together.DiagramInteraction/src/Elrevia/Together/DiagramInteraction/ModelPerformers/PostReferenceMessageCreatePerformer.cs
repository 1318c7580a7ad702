/*
 * Restores a message's chain number after a paste. When a new message reference is created, the
 * values stored on its entity under Ref_Chain_Number and Actual_Diagram_Id are used to copy the
 * number onto the reference's @ChainNumber.
 */
using System;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramClass;



namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for PostReferenceMessageCreatePerformer.
	/// </summary>
	public class PostReferenceMessageCreatePerformer : BasicPerformers.BasicPostReferenceCreatePerformer
	{
		#region Utility Methods

		protected override void PostCreate(Reference parent, Reference child, ReferenceCollection refCollection)
		{
			Entity child_entity = child.getEntity();

			string s = child_entity.getObjectPropertyValue("Ref_Chain_Number") as string;
			if (s != null)
			{
				//New reference created subsequent to a pasting action
				int parent_diagram_id = Convert.ToInt32(child_entity.getObjectPropertyValue("Actual_Diagram_Id"));

				//Check if the child reference is created in the same diagram where it was pasted.	 
				Entity child_diagram = ModelSearchHelper.FindParentDiagram(child);
				// Only a reference created in the diagram recorded in Actual_Diagram_Id takes the
				// number and clears both values; a reference in any other diagram leaves them in
				// place for a later one. A veto on @ChainNumber is ignored, and both values are
				// still cleared.
				if (child_diagram.getUniqueName().getID() == parent_diagram_id)
				{
					try
					{
						((PropertyMap)child).setPropertyValue("@ChainNumber", s);
					}
					catch (VetoException)
					{
					}
					child_entity.setObjectPropertyValue("Ref_Chain_Number", null);
					child_entity.setObjectPropertyValue("Actual_Diagram_Id", null);
				}
			}

		}
		#endregion
	}
}
