/*
 * Runs after a dependency link has been deleted. The matching element in the design storage, found
 * by the uid taken from the link's uin, is deleted as well. The messages of the link's parent are
 * then rebound so they follow the links that remain.
 */
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignModel.DSModel.DSUtils;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
    /// <summary>
    /// Summary description for PostDeleteDependencyPerformer.
    /// </summary>
    public class PostDeleteDependencyPerformer : BasicPerformers.BasicPostDeletePerformer
    {
        #region Utility Methods
        protected override void PostDelete(Entity entity)
        {
            IDSElement dsEl =
                DesignModel.DSModel.DesignModelAccess.Model.FindByUid(UinHelper.getUid(entity.getUniqueName().getUin()));
            if (dsEl != null)
            {
                // remove the map element from the design storage
                dsEl.Delete();
            }

            ActionUtil.RebindMessages(entity.getParent());
        }
        #endregion
    }
}
