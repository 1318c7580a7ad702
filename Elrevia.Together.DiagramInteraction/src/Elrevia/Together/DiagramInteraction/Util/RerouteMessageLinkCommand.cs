/*
 * Wraps one call to InteractionModelUtil.RerouteMessage as an undoable command: the constructor
 * captures the message, new parent, destination flag and three order numbers, and Execute passes
 * them on unchanged.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Undo;

namespace Elrevia.Together.DiagramInteraction.Util {
    public class RerouteMessageLinkCommand : IUndoableCommand {
        private String description;
        private Entity message;
        private Entity newParent;
        private bool isDestinationChange;
        /// <summary>
        /// The three order numbers are fixed at construction, so Execute uses the values computed
        /// before the command runs.
        /// </summary>
        private int orderNumber;
        private int sourceOrder;
        private int destinationOrder;

        public RerouteMessageLinkCommand(Entity message, Entity newParent, bool isDestinationChange, int orderNumber, int sourceOrder, int destinationOrder, String description) {
            this.description=description;
            this.message=message;
            this.newParent= newParent;
            this.isDestinationChange= isDestinationChange;
            this.orderNumber = orderNumber;
            this.sourceOrder = sourceOrder;
            this.destinationOrder = destinationOrder;
        }

        public string Description {
            get {
                return description;
            }
        }

        /// <summary>
        /// Returns the shared empty array, so the command reports no undo contexts.
        /// </summary>
        public IUndoContext[] GetUndoContexts() {
            return EMPTY_UNDO_CONTEXTS;
        }

        public void Execute() {
            InteractionModelUtil.RerouteMessage (this.message, this.newParent, this.isDestinationChange, this.orderNumber, this.sourceOrder, this.destinationOrder);
        }

        private static IUndoContext[] EMPTY_UNDO_CONTEXTS = new IUndoContext[0];
    }
}
