/*
 * Context action that removes the operation assigned to a message. CanApply decides whether it is
 * offered, and Apply clears the operation by writing an empty value.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.UI;

namespace Elrevia.Together.DiagramInteraction.Actions
{
	internal class UnlinkOperationAction : OperationAssignmentAction
	{
		public UnlinkOperationAction (AbstractAction.ActionInitializer initializer) : base (initializer)
        {
		}

		public override bool CanApply(IActionContext context) {
			bool result = false;
			Entity operationAssignment = this.GetRealSubject(context); 
			if (operationAssignment != null 
				&& ! bool.TrueString.Equals(operationAssignment.getPropertyValue("$ReadOnly")))
			{
				string opName = operationAssignment.getPropertyValue("@Operation");
				// A blank or whitespace-only operation counts as no operation, so nothing is
				// offered.
				if (opName != null && opName.Trim().Length > 0)
				{
					result = true;
				}
			}
			return result;
		}

		public override bool Apply(IActionContext context) {
			bool success = false;
			Entity operationAssignment = this.GetRealSubject(context); 
			if (operationAssignment != null)
			{
				// Apply does not repeat the CanApply checks. If the change is vetoed, it returns
				// false instead of throwing.
				try
				{
					operationAssignment.setPropertyValue("@Operation", "");
					success = true;
				}
				catch (VetoException)
				{
				}
			}
			return success;
		}
	}
}
