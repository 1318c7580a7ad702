/*
 * Creates nodes the way its base class does, then writes background and foreground color
 * properties onto the new diagram reference as ColorUtils color strings.
 */
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Utils;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Properties;

namespace Elrevia.Together.DiagramBasics.Actions
{
    public class BaseCreateNodeActionWithSpecColors : BaseCreateNodeAction
    {
        /// <summary>
        /// Color.Empty in either field leaves that property unset. The two-argument constructor
        /// leaves both colors empty, so it behaves exactly like the base action.
        /// </summary>
        private Color backColor;
        private Color foreColor;

        public BaseCreateNodeActionWithSpecColors(
            ActionInitializer initializer,
            string metaclassToCreate)
            : base(initializer, metaclassToCreate)
        {
            backColor = Color.Empty;
            foreColor = Color.Empty;
        }

        public BaseCreateNodeActionWithSpecColors(
            ActionInitializer initializer,
            string metaclassToCreate,
            Color back, Color fore)
            : base(initializer, metaclassToCreate)
        {
            backColor = back;
            foreColor = fore;
        }

        protected override Reference CreateReference(Entity entity,
                                                     Reference parentReference,
                                                     Rectangle bounds)
        {
            // Colors are written only when the base actually returns a reference. That requires
            // both a created entity and a parent reference from the context.
            Reference reference = base.CreateReference(entity, parentReference,
                bounds);

            if (reference != null)
            {
                if (backColor != Color.Empty)
                {
                    reference.setPropertyValue("background_color",
                        ColorUtils.getColorString(backColor));
                }

                if (foreColor != Color.Empty)
                {
                    reference.setPropertyValue("foreground_color",
                        ColorUtils.getColorString(foreColor));
                }
            }

            return reference;
        }
    }
}
