/*
 * Deletes a return link and keeps its message in step. The message preceding the return link's
 * source is looked up first, and once the base delete succeeds, a @ReturnArrow of True on that
 * message is switched to False.
 */
using System;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for ReturnLinkDeletePerformer.
	/// </summary>
	public class ReturnLinkDeletePerformer : ModelBasics.DesignPerformers.DMDeletePerformer 
	{
		#region Utility Methods
		protected override bool Delete(Entity entity)
		{
			Entity source = (entity as Link).Source as Entity;
			// The predecessor is found before the delete runs, while the link and its source are
			// still intact.
			Entity messageLink = InteractionModelUtil.GetPredecessorMessage(source);
			bool performResult = base.Delete(entity);
			if (performResult)
			{
				// Set the return flag to false if the return link is deleted.
				bool returnArrow = bool.TrueString.Equals(((PropertyMap)messageLink).getPropertyValue ("@ReturnArrow"));

				if (returnArrow)
				{
					// A veto on clearing the flag is ignored, and the delete result is returned
					// either way.
					try
					{
						((PropertyMap)messageLink).setPropertyValue ("@ReturnArrow", bool.FalseString);
					}
					catch (VetoException)
					{
					}
				}
			}
			return performResult;
		}
		#endregion
	}
}
