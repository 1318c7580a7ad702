namespace Elrevia.Together.DiagramInteraction.Actions {
	using System;

	using Elrevia.Together.DiagramBasics;
	using Elrevia.Together.DiagramBasics.Actions;
   	using Elrevia.Together.OpenAPI3.Actions;
	using Elrevia.Together.OpenAPI3.Actions.Utils;
	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Model.Elements;


	public class UnlinkClassAction :  BaseDiagramAction {

		public UnlinkClassAction(AbstractAction.ActionInitializer initializer)
		   :base(initializer) {
		}

		/// <summary>
		/// This method is for optimization purpose before calling Apply.
		/// If this method returns <b>false</b> then Apply will never be called.
		/// Otherwise (this method returned <b>true</b>) can call Apply.
		/// </summary>
		/// <param name="context">The context of the action.</param>
		/// <returns>True - can modify this context, Apply is enable to debug.
		/// False - can't modify this context, Apply is disable to debug.</returns>
		public override bool CanApply(IActionContext context) {
	        // False unless the subject exists, is not read-only and has a dependency target to
	        // unlink.
	        bool bRet = false;

	        Entity subject = this.GetRealSubject(context);

	        if ((subject != null) && 
	            !(bool.TrueString.Equals(subject.getPropertyValue("ReadOnly"))) ) {
		        // The unlink is offered only when a classifier is found through the subject's
		        // dependency.
		        Entity type = MethodSignatureRegex.FindDependencyTarget(subject);

		        bRet = (type != null) ;
	        }
	        return bRet;
		}		

		/// <summary>
		/// The method invoked to carry out the effect of this action.
		/// That is, all of what each concrete action does is now carried out by this method.
		/// Callers should first use CanApply to test the action before calling it.
		/// </summary>
		/// <param name="context">The context of the action.</param>
		/// <returns>True if the action has been carried out, false otherwise.</returns>
	    public override bool Apply(IActionContext context) {
			// Apply takes the entity from context.Subject directly, while CanApply uses
			// GetRealSubject.
			Entity subject = base.GetEntity(context.Subject);

	        // A null subject is skipped but still reports success.
	        if (subject != null)
	            MethodSignatureRegex.ResetMessageOperations(subject, true, true);
	        return true;
		}

	}
}
