/*
 * Adds a shortcut on the current diagram to the entity a selected element depends on. Both methods
 * resolve the dependency target of the real subject through MethodSignatureRegex and build a
 * reference template flagged Shortcut "True". CanApply only asks the diagram whether that
 * reference may be added, while Apply actually adds it.
 */
using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

namespace Elrevia.Together.DiagramInteraction.Actions
{
    public class ImportClassAction : BaseDiagramAction
    {
        public ImportClassAction(AbstractAction.ActionInitializer initializer)
            : base(initializer)
        {
        }

        public override bool CanApply(IActionContext context)
        {
            bool retval = false;

            Entity elementHandler = GetRealSubject(context);

            if (elementHandler != null)
            {
                Entity entity = MethodSignatureRegex.FindDependencyTarget(elementHandler);
                ReferenceCollection diagram = context.Diagram as ReferenceCollection;
                if (entity != null && diagram != null
                    && !bool.TrueString.Equals(diagram.getPropertyValue("ReadOnly")))
                {
                    Reference template = ModelAccess.getInstance().createReferenceTemplate();
                    template.setPropertyValue("Shortcut", bool.TrueString);
                    retval = diagram.canAddReference(entity, template);
                }
            }

            return retval;
        }

        public override bool Apply(IActionContext context)
        {
            bool retval = false;

            Entity elementHandler = GetRealSubject(context);

            if (elementHandler != null)
            {
                Entity entity = MethodSignatureRegex.FindDependencyTarget(elementHandler);
                ReferenceCollection diagram = context.Diagram as ReferenceCollection;
                // Here there is no ReadOnly test; only a missing target or a missing diagram makes
                // Apply return false.
                if (entity != null && diagram != null)
                {
                    Reference template = ModelAccess.getInstance().createReferenceTemplate();
                    template.setPropertyValue("Shortcut", bool.TrueString);
                    Reference refe = diagram.addReference(entity, template);
                    // Success means the diagram returned a reference; a null result reports false.
                    retval = (refe != null);
                }
            }

            return retval;
        }
    }

}
