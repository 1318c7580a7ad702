/*
 * Copies and moves diagram objects into the interaction container that owns them rather than into
 * the diagram, and controls which children travel with them. When the target is an interaction
 * diagram, a standard paste takes the container from the template's new_interaction_container
 * value, and any other paste looks it up from the diagram. A target of any other kind goes
 * straight to the base performer. The standardPaste flag is raised only around the base call, so
 * ProcessChildNodes and ProcessChildLinks, called back from inside it, know which mode is running.
 */
using System;
using System.Diagnostics;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.DesignModel.DSModel.DSUtils;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
    /// <summary>
    /// Summary description for PasteObjectPerformer.
    /// </summary>
    public class PasteObjectPerformer : DesignPerformers.DMPasteNodePerformer
    {
        /// <summary>
        /// True only while a standard-paste base Copy or Move is running; ProcessChildNodes and
        /// ProcessChildLinks read it during that call, and it is set back to false once the call
        /// returns.
        /// </summary>
        private bool standardPaste = false;

        /// <summary>
        /// Copy.
        /// </summary>
        protected override Element Copy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
        {
            Entity interactionContainer;
            if ("Interaction Diagram".Equals(container.getUniqueName().getMetaclass()))
            {
                if (InteractionModelUtil.IsStandardPaste(template))
                {
                    interactionContainer = template.getObjectPropertyValue("new_interaction_container") as Entity;
                }
                else
                {
                    interactionContainer = InteractionModelUtil.GetInteractionContainerSafe(container as ReferenceCollection);
                }
                // If no interaction container can be found, nothing is copied and null is returned
                // instead of falling back to the diagram.
                if (interactionContainer == null)
                    return null;
            }
            else if ("Interaction Container".Equals(container.getUniqueName().getMetaclass()))
            {
                interactionContainer = container;
            }
            else
            {
            	// If the container is not an interaction diagram nor an interaction container, 
            	// we can not call the performer in the Interaction_Diagram profile. 
                return base.Copy(element, container, buffer, template);
            }

            if (InteractionModelUtil.IsStandardPaste(template))
            {
                standardPaste = true;
                Element result = base.Copy(element, interactionContainer, buffer, template);
                standardPaste = false;
                return result;
            }
            else
            {
                // A non-standard paste yields a fresh object, so its @Constructed and @Destructed
                // values are cleared. A veto stops the clearing, but the copy is still returned.
                Element newElement = base.Copy(element, interactionContainer, buffer, template);

                Entity newObj = ModelSearchHelper.GetEntity(newElement);
                try
                {
                    ((PropertyMap) newObj).setPropertyValue("@Constructed", null);
                    ((PropertyMap) newObj).setPropertyValue("@Destructed", null);
                }
                catch (VetoException)
                {
                }
                return newElement;
            }
        }

        /// <summary>
        /// Move.
        /// </summary>
        protected override UniqueNameDescriptor Move(Element element, ref Entity container, Entity template)
        {
            Entity interactionContainer;
            if ("Interaction Diagram".Equals(container.getUniqueName().getMetaclass()))
            {
                if (InteractionModelUtil.IsStandardPaste(template))
                {
                    interactionContainer = template.getObjectPropertyValue("new_interaction_container") as Entity;
                }
                else
                {
                    interactionContainer = InteractionModelUtil.GetInteractionContainerSafe(container as ReferenceCollection);
                }
                // As in Copy, a missing interaction container ends the move and returns null.
                if (interactionContainer == null)
                    return null;
            }
            else if ("Interaction Container".Equals(container.getUniqueName().getMetaclass()))
            {
                interactionContainer = container;
            }
            else
            {
            	// If the container is not an interaction diagram nor an interaction container, 
            	// we can not call the performer in the Interaction_Diagram profile. 
                return base.Move(element, ref container, template);
            }

            // Both branches call the base Move with the resolved container; only a standard paste
            // raises the flag. Because interactionContainer is passed by ref here, any change the
            // base makes to it does not reach the caller's container.
            if (InteractionModelUtil.IsStandardPaste(template))
            {
                standardPaste = true;
                UniqueNameDescriptor result = base.Move(element, ref interactionContainer, template);
                standardPaste = false;
                return result;
            }

            return base.Move(element, ref interactionContainer, template);
        }

        /// <summary>
        /// Process child nodes.
        /// </summary>
        protected override bool ProcessChildNodes(Entity objParent, Entity objChild)
        {
            // Child nodes are carried along only during a standard paste; otherwise the base is
            // not consulted and false is returned.
            return standardPaste && base.ProcessChildNodes(objParent, objChild);
        }

        /// <summary>
        /// Process child links.
        /// </summary>
        protected override bool ProcessChildLinks(Entity objParent, Entity objChild)
        {
            if (standardPaste)
            {
                return base.ProcessChildLinks(objParent, objChild);
            }
            else
            {
                // Outside a standard paste every child link except message links is processed, so
                // a copied object keeps its other links but not its messages.
                string metaClass = objChild.getUniqueName().getMetaclass();
                if ("Message Link".Equals(metaClass))
                {
                    return false;
                }

                return true;
            }
        }
    }
}
