/*
 * Reports the $imported state of an object reference. An object whose parent is not an interaction
 * container counts as imported. One that lives in the interaction container of the reference's own
 * diagram is not imported. Every other case is decided by the base shortcut performer.
 */
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
    public class ObjectShortcutPropertyPerformer : ModelBasics.DesignPerformers.ShortcutPropertyPerformer
    {
        public ObjectShortcutPropertyPerformer() : base("$imported")
        {
        }
        #region Utility Methods
        protected override string GetValue(Element element, string propName)
        {
            Entity entity = ModelSearchHelper.GetEntity(element);
            Element parentElement = entity.getParent();
            if ("Interaction Container" !=
                parentElement.getMetaInfo().TheRegistrationClass)
            {
                return bool.TrueString;
            }
            //An interaction diagram is always imported unless the reference is created
            //inside the interaction container
            ReferenceCollection referenceCollection =
                (element as Reference).getReferenceCollection();

            if (InteractionModelUtil.GetInteractionContainerSafe(referenceCollection)
                == parentElement)
            {
                // Null rather than a false string is what marks this local case.
                return null;
            }
            return base.GetValue(element, propName);
        }
        #endregion
    }
}
