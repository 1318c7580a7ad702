/*
 * Unlinks an operation by clearing the subject entity's "Operation" property. Apply checks only
 * for a missing entity, so the read-only and non-blank checks hold only if CanApply is consulted
 * first.
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

internal class UnlinkOperationAction : EntityActionBase
{
	public UnlinkOperationAction(AbstractAction.ActionInitializer initializer) : base(initializer){}


	public override bool CanApply(IActionContext context)
	{
		bool result = false;
		Entity link = GetRealSubject(context);
		// The match with "True" is case-sensitive, so a missing property or "true" counts as
		// writable.
		if (link != null && !(System.Boolean.TrueString).Equals(link.getPropertyValue("ReadOnly")))
		{
			string op = link.getPropertyValue("Operation");
			// A whitespace-only value counts as unlinked.
			if (op!=null && op.Trim().Length>0)
			{
				result = true;
			}
		}

		return result;
	}

	public override bool Apply(IActionContext context)
	{
		bool ret = false;

		Entity link = GetRealSubject(context);
		if (link != null)
		{
			// Storing an empty string makes CanApply return false afterwards.
			link.setPropertyValue("Operation", "");

			ret = true;
		}

		return ret;
	}
}
