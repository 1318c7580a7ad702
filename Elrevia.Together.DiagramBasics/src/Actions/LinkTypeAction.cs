/*
 * Sets the "@link" property of the context's real subject to the value fixed at construction. The
 * action shows as checked when the subject already holds that value, and it is enabled only when
 * the entity accepts that value. All three checks resolve the subject through GetRealSubject. A
 * null subject gives unchecked, unavailable and not applied.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class LinkTypeAction : BaseDiagramAction
	{
		private string linkValue;

		public LinkTypeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, string type) : base(initializer)
		{
			linkValue = type;
		}

		protected override bool IsCheckedState(IActionContext context)
		{
			bool result = false;
			Entity element = this.GetRealSubject(context);
			if(element != null)
			{
				// Equals is called on the stored value, so a null property value on the entity
				// compares as false.
				result = this.LinkValue().Equals(element.getPropertyValue("@link"));
			}
			return result;
		}

		public override bool CanApply(IActionContext context)
		{
			bool result = false;
			Entity element = this.GetRealSubject(context);
			if(element != null)
			{
				result = element.canSetPropertyValue("@link", this.LinkValue());
			}
			return result;
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			Entity element = this.GetRealSubject(context);
			if(element != null)
			{
				element.setPropertyValue("@link", this.LinkValue());
				result = true;
			}
			return result;
		}

		protected string LinkValue()
		{
			return linkValue;
		}
	}
}
