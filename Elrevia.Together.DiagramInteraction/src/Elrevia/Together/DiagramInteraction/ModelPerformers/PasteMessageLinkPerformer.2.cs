/*
 * Blocks clipboard paste of message links. Both the copy check and the move check return false for
 * every element, container and template.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PasteMessageLinkPerformer : DMPasteLinkPerformer
	{
		protected override bool CanCopy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
		{
			return false;
		}

		protected override bool CanMove(Element element, Entity container, Entity template)
		{
			return false;
		}
	}
}
