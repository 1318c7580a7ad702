/*
 * Two link updaters share one view rule. In a sequence view, isValidParticipantAndParentReferences
 * returns false; in any other view it returns true and makes the source reference the parent.
 * validateLinkReference clears the parent, source and destination references and returns true only
 * in a sequence view, and otherwise returns false without touching them. The collaboration updater
 * also rejects any collection whose metaclass is not Interaction Diagram.
 */
using Elrevia.Together.ModelBasics.BasicUpdaters;
using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Update {
    public class AssociationLinkReferenceUpdater : LinkReferenceUpdater {
                            
        /// <summary>
        /// parentRef is assigned only when the result is true; in a sequence view it keeps the
        /// value the caller passed.
        /// </summary>
        public override bool isValidParticipantAndParentReferences(Entity origin, ReferenceCollection refColl, Reference sourceRef, Reference destRef, ref Reference parentRef) {
            bool value = true;
            string vw= refColl.getPropertyValue("ViewType");
            if("Sequence" == vw) 
                value= false;
            else parentRef = sourceRef;
            return value;
        }

        protected override bool validateLinkReference(Entity origin, ReferenceCollection refColl, ref Reference parentRef, ref Reference sourceRef, ref Reference destRef) {
            bool val = false;
            string vw= refColl.getPropertyValue("ViewType");
            if("Sequence" == vw) {
                parentRef= null;
                sourceRef= null;
                destRef= null;
                val= true;
            }
            return val;
        }
    }
    
    public class CollaborationLinkReferenceUpdater : LinkReferenceUpdater {
                            
        public override bool isValidParticipantAndParentReferences(Entity origin, ReferenceCollection refColl, Reference sourceRef, Reference destRef, ref Reference parentRef) {
            // This check runs first, so on any other diagram type parentRef stays unchanged even
            // outside the sequence view.
            if("Interaction Diagram" != refColl.getUniqueName().getMetaclass()) return false;
            bool value = true;
            string vw= refColl.getPropertyValue("ViewType");
            if("Sequence" == vw) 
                value= false;
            else parentRef = sourceRef;
            return value;
        }

        protected override bool validateLinkReference(Entity origin, ReferenceCollection refColl, ref Reference parentRef, ref Reference sourceRef, ref Reference destRef) {
            bool val = false;
            string vw= refColl.getPropertyValue("ViewType");
            if("Sequence" == vw) {
                parentRef= null;
                sourceRef= null;
                destRef= null;
                val= true;
            }
            return val;
        }
    }

}
