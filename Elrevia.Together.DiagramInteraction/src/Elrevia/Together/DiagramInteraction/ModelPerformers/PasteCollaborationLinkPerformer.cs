/*
 * Lets collaboration links be pasted only as part of a standard paste: copying and moving are both
 * refused unless InteractionModelUtil.IsStandardPaste accepts the template, and even then the base
 * link performer must also allow it.
 */
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PasteCollaborationLinkPerformer : DesignPerformers.DMPasteLinkPerformer
	{
		#region Utility Methods
		protected override bool CanCopy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
		{
			// standard set of copies performed by the Copy command
			return InteractionModelUtil.IsStandardPaste(template) && 
					base.CanCopy(element, container, buffer, template); 
		}
		
		protected override bool CanMove(Element element, Entity container, Entity template)
		{
			// Moves follow the same standard-paste rule as copies.
			return InteractionModelUtil.IsStandardPaste(template) 
				&& base.CanMove(element, container, template); 
		}
		#endregion
	}
}
