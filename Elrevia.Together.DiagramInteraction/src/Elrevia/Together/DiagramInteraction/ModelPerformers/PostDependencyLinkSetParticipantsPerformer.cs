/*
 * After a dependency link's source or destination changes, rebinds the messages of the link's
 * parent so they follow the link's new ends.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	internal class PostDependencyLinkSetParticipantsPerformer : ModelBasics.BasicPerformers.BasicPostSetParticipantsPerformer
	{
		public PostDependencyLinkSetParticipantsPerformer()
		{
		}

		#region Utility Methods
		protected override void PostSetParticipants(Entity link, Entity source, Entity destination)
		{
            ActionUtil.RebindMessages(link.getParent());
		}
		#endregion
	}
}
