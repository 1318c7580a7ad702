/*
 * Wraps rerouting a collaboration link as an undoable command. The constructor captures the link,
 * the new object and a flag, and Execute passes all three unchanged to
 * InteractionToolUtil.RerouteCollaboration. The description is a localized resource string, looked
 * up once when the class is first initialized.
 */
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Util
{
    using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
    using IUndoContext = Elrevia.Together.OpenAPI3.Undo.IUndoContext;

    using IUndoableCommand = Elrevia.Together.OpenAPI3.Commands.IUndoableCommand;

    public class RerouteCollaborationLinkCommand : IUndoableCommand
    {
        private static readonly string _description = ResourcesAccess.ResManager.CallerResourceProvider().GetString("Command.RerouteCollaboration.Text");
        /// <summary>
        /// Every instance returns this one shared zero-length array from GetUndoContexts, so the
        /// command reports no undo contexts.
        /// </summary>
        private static IUndoContext[] _emptyArray = new IUndoContext[0];

        public RerouteCollaborationLinkCommand(Entity collab, Entity newObject, bool isDestinationChange)
        {
            _CollabLink = collab;
            _NewObject = newObject;
            _IsDestinationChange = isDestinationChange;
        }

        public string Description
        {
            get { return _description; }
        }

        public IUndoContext[] GetUndoContexts()
        {
            return _emptyArray;
        }

        public void Execute()
        {
            InteractionToolUtil.RerouteCollaboration(_CollabLink, _NewObject, _IsDestinationChange);
        }

        private Entity _CollabLink;
        private Entity _NewObject;
        private bool _IsDestinationChange;
    }
}
