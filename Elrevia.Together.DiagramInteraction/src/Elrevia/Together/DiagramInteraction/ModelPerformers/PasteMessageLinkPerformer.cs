/*
 * Restricts pasting of message links to a standard paste: a copy or move is allowed only when the
 * template marks a standard paste and the base link performer agrees. This matches the object
 * paste, where message links are dropped outside a standard paste.
 */
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for PasteMessageLinkPerformer.
	/// </summary>
	public class PasteMessageLinkPerformer : DesignPerformers.DMPasteLinkPerformer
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
			return InteractionModelUtil.IsStandardPaste(template) 
				&& base.CanMove(element, container, template); 
		}
		#endregion
	}
}
