/*
 * Lets the user drag one end of an existing diagram link onto another node, which either reroutes
 * the link's participants or moves the link under a new parent. setData supplies the grabbed
 * handle and the link, and MouseDown records the link's current source and destination and which
 * end is moving. MouseMove, MouseDrag and OnScroll redraw an XOR line from the pointer to a glue
 * point on the end that stays fixed, and they highlight the nearest node accepted by getTargetNode
 * and canRouteLink. MouseUp and Escape call deactivate to erase the line and highlight, and
 * MouseUp then runs routeLink through the undoable command processor.
 */
using System.Drawing.Drawing2D;
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Undo;
namespace Elrevia.Together.DiagramBasics.Tool
{
    /// <summary>
    /// Implements IAutoScrollClient so the AutoScroller built in the constructor can call OnScroll
    /// while the view scrolls during a drag.
    /// </summary>
    public class BaseRouteLinkTool : BaseTool, IAutoScrollClient
    {
        #region variables
        /// <summary>
        /// Grabbed handle; its Type decides in MouseDown whether the destination end or the source
        /// end is moved.
        /// </summary>
        protected IHandle myHandle = null;
        protected IDiagramLink myDiagramLink = null;
        /// <summary>
        /// Set by the Add or Subtract key in KeyDown; the next handled MouseMove skips the erasing
        /// redraw once and clears the flag.
        /// </summary>
        protected bool myDgrSizeChanged = false;
        /// <summary>
        /// Becomes true once the pointer moves more than 5 pixels from Anchor on either axis, and
        /// it is never reset here; drawPolyLine draws nothing before that, and MouseUp routes only
        /// when it is set.
        /// </summary>
        protected bool myDragStarted = false;
        protected IDiagramElement myStartNode = null;
        protected IDiagramElement myEndNode = null;
        /// <summary>
        /// Candidate node currently highlighted, kept up to date by HighlightUtil.highlightNode
        /// through a ref argument; null when no acceptable node is under the pointer.
        /// </summary>
        protected IDiagramNode myNewNode = null;
        /// <summary>
        /// True when the destination end is moved and false when the source end is; it also picks
        /// the fixed end used for the glue point.
        /// </summary>
        protected bool myChangeDest = true;
        /// <summary>
        /// The XOR line runs from this pointer position to myGluePoint, which getConnectionPoint on
        /// the fixed end node's shape returns for this position.
        /// </summary>
        protected System.Drawing.Point myDragPoint = System.Drawing.Point.Empty;
        protected System.Drawing.Point myGluePoint = System.Drawing.Point.Empty;
        protected System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black);
        #endregion
        
        private AutoScroller autoScroller;
        
        #region constructor
        public BaseRouteLinkTool()
        {
            this.autoScroller = new Elrevia.Together.DiagramBasics.Tool.AutoScroller(this);
        }
        #endregion
        
        /// <summary>
        /// Expects data[0] to be the handle and data[1] the link; MouseDown reads both without null
        /// checks, so they must be set before the first press.
        /// </summary>
        public override void setData(Object[] data)
        {
            myHandle = data[0] as Elrevia.Together.OpenAPI3.Diagram.Shape.IHandle;
            myDiagramLink = data[1] as Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink;
        }
        
        #region events
        public override void MouseDown(System.Windows.Forms.MouseEventArgs evt)
        {
            base.MouseDown(evt);
            // Only the first press captures the link's ends and the moving side, so a press during
            // a drag that has started leaves them unchanged.
            if (!myDragStarted) 
            {
                myStartNode = myDiagramLink.Source
        ;
                myEndNode = myDiagramLink.Destination
        ;
                myChangeDest = (myHandle.Type == Elrevia.Together.OpenAPI3.Diagram.Shape.HandleType.DESTINATIONHANDLE);
                this.AutoScrollEnabled = true;
            }
        }
        
        public override void MouseMove(System.Windows.Forms.MouseEventArgs evt)
        {
            base.MouseMove(evt);
            try
            {
                // Example: with Anchor at (100,100), a move to (104,103) is ignored, while a move
                // to (106,100) starts the drag; after that every move is handled.
                if (myDragStarted || Math.Abs(evt.X - Anchor.X) > 5 ||
                    Math.Abs(evt.Y - Anchor.Y) > 5)
                {
                    if (!myDragStarted)
                    {
                        myDragStarted = true;
                    }
                    // An XOR line is removed by drawing it again, so this call erases the previous
                    // line before the points change; while myDgrSizeChanged is set, this erase is
                    // skipped for one move.
                    if (!myDgrSizeChanged)
                    {
                        drawPolyLine();
                    }
                    else
                    {
                        myDgrSizeChanged = false;    // to be sure that we are at the "normal mode"(not in DgrSizeUp) we set it false
                        // so the first Mouse Move (in the DgrSizeUp mode) we get back to
                        // "normal mode"
                    }
                    myDragPoint = new System.Drawing.Point(evt.X, evt.Y);
                    myGluePoint = defineGluePoint(myDragPoint);
                    // Updates the highlight for the new pointer position, then draws the line at
                    // the new points.
                    searchForNewNode(evt.X, evt.Y);
                    drawPolyLine();
                }
            }
            catch (Exception e)
            {
            }
        }
        
        public override void MouseDrag(System.Windows.Forms.MouseEventArgs evt)
        {
            // Pointer movement with a button held follows the same threshold, erase and redraw
            // path as MouseMove.
            MouseMove(evt);
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs evt)
        {
            myDragPoint = new System.Drawing.Point(evt.X, evt.Y);
            myGluePoint = defineGluePoint(myDragPoint);
            // deactivate removes the highlight but leaves myNewNode set, so the check below still
            // sees the node chosen last.
            deactivate();
            // The link changes only after a real drag that ended over an accepted node.
            if (myDragStarted && myNewNode != null) 
            {
                routeLink();
            }
        }

		
        public override void KeyDown(System.Windows.Forms.KeyEventArgs evt)
        {
            base.KeyDown(evt);
            if (evt.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                deactivate();
            }
            else if (evt.KeyCode == System.Windows.Forms.Keys.Add || evt.KeyCode == System.Windows.Forms.Keys.Subtract)
            {
                myDgrSizeChanged = true;
            }
        }
        #endregion
        
        public override void deactivate()
        {
            Activatable = false;
            this.AutoScrollEnabled = false;
            drawPolyLine();
            if (myNewNode != null)
                HighlightUtil.removeHighlidht(DiagramView, myNewNode);
        }

        /// <summary>
        /// Uses the same three cases as canRouteLink, so it applies the change that check approved.
        /// If the link joins one entity to itself and that entity owns it, a destination drag
        /// reroutes it. A destination drag whose old destination is not the owner also reroutes,
        /// keeping the source. A source drag whose old source is not the owner reroutes and keeps
        /// the destination. Every other case moves the link under myNewNode. Example: for a link
        /// owned by A from A to B, dragging the destination to C gives A to C, while dragging the
        /// source to C moves the link under C.
        /// </summary>
        protected virtual void routeLink()
        {
            Entity link = myDiagramLink.ElementEntity;
            bool routingStarted = false;
            if (EndNode.ElementEntity == StartNode.ElementEntity &&
                StartNode.ElementEntity == link.getParent())
            {
                if (myChangeDest)
                {
                    Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new RerouteLinkCommand(link, StartNode.ElementEntity, myNewNode.ElementEntity));
                    routingStarted = true;
                }
            }
            else if (myChangeDest)
            {
                if (EndNode.ElementEntity != link.getParent())
                {
                    Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new RerouteLinkCommand(link, StartNode.ElementEntity, myNewNode.ElementEntity));
                    routingStarted = true;
                }
            }
            else
            {
                if (StartNode.ElementEntity != link.getParent())
                {
                    Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new RerouteLinkCommand(link, myNewNode.ElementEntity, EndNode.ElementEntity));
                    routingStarted = true;
                }
            }
            // The move uses a template whose ParentReference is the new node's reference, and it
            // runs only if the copy helper's CanMoveTo allows it.
            if (!routingStarted)
            {
                Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard.ICopyHelper copyHelper = ModelAccess.getInstance().getCopyHelper();
                Entity template = ModelAccess.getInstance().createEntityTemplate();
                template.setObjectPropertyValue("ParentReference", myNewNode.ElementReference);
                Elrevia.Together.OpenAPI3.Model.Elements.Reference linkRef = myDiagramLink.ElementReference;
                if (copyHelper.CanMoveTo((Element)linkRef, myNewNode.ElementEntity, template))
                {
                    Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new MoveLinkCommand((Element)linkRef, myNewNode.ElementEntity, template));
                }
            }
        }

        /// <summary>
        /// Decides whether a node is offered as a target while dragging. For rerouting it asks the
        /// Link cast of the entity whether canSetParticipants accepts the new pair. For moving it
        /// asks the copy helper's CanMoveTo, passing a null template.
        /// </summary>
        protected virtual bool canRouteLink(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node)
        {
            bool result = false;
            Entity link = myDiagramLink.ElementEntity;
            bool linkIsRouted = false;
            if (EndNode.ElementEntity == StartNode.ElementEntity &&
                StartNode.ElementEntity == link.getParent())
            {
                if (myChangeDest)
                {
                    result = ((Link)link).canSetParticipants(StartNode.ElementEntity, node.ElementEntity);
                    linkIsRouted = true;
                }
            }
            else if (myChangeDest)
            {
                if (EndNode.ElementEntity != link.getParent())
                {
                    result = ((Link)link).canSetParticipants(StartNode.ElementEntity, node.ElementEntity);
                    linkIsRouted = true;
                }
            }
            else
            {
                if (StartNode.ElementEntity != link.getParent())
                {
                    result = ((Link)link).canSetParticipants(node.ElementEntity, EndNode.ElementEntity);
                    linkIsRouted = true;
                }
            }
            if (!linkIsRouted)
            {
                Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard.ICopyHelper copyHelper = ModelAccess.getInstance().getCopyHelper();
                result = copyHelper.CanMoveTo(link, node.ElementEntity, null);
            }
            return result;
        }

        /// <summary>
        /// Draws nothing before the drag starts. Each later call toggles the same line, so calls
        /// must come in pairs using unchanged points.
        /// </summary>
        protected virtual void drawPolyLine()
        {
            if (myDragStarted)
                DiagramView.DiagramGraphics.DrawXORLine(pen, myDragPoint, myGluePoint);
        }
        
        /// <summary>
        /// Any exception from the lookup or the highlighting is caught, and the previous highlight
        /// stays as it was.
        /// </summary>
        private void searchForNewNode(int x, int y)
        {
            try 
            {
                IDiagramNode newNode = getTargetNode(x, y);
                HighlightUtil.highlightNode(DiagramView, newNode, ref myNewNode);
            }
            catch (Exception e)
            {
            }
        }
        
        /// <summary>
        /// Starts at the innermost element found at the point and walks outward through
        /// ContainerHolder until a node has a connectable shape and passes canRouteLink. A hit on
        /// an unsuitable child inside a suitable container therefore returns the container. A hit
        /// that is not an IDiagramNode, or a walk that finds no suitable node, returns null.
        /// </summary>
        private IDiagramNode getTargetNode(int x, int y) 
        {
            IDiagramNode node = DiagramService.findElement(x, y, false) as IDiagramNode;
            while (node != null && (node.NodeShape == null || !node.NodeShape.Connectable || !this.canRouteLink(node))) 
            {
                node = node.ContainerHolder;
            }
            return node;
        }
        
        #region accessors
        protected System.Drawing.Point GluePoint
        {
            get { return this.myGluePoint; }
            set { this.myGluePoint = value; }
        }

        protected System.Drawing.Point DragPoint
        {
            get { return this.myDragPoint; }
            set { this.myDragPoint = value; }
        }

        /// <summary>
        /// Glues the line to the fixed end: the start node when the destination moves, the end node
        /// when the source moves.
        /// </summary>
        protected System.Drawing.Point defineGluePoint(System.Drawing.Point dragPoint)
        {
            IDiagramElement node = myChangeDest ? myStartNode : myEndNode;
            System.Drawing.Point gluePoint = node.Shape.getConnectionPoint(dragPoint);
            return gluePoint;
        }
        
        protected IDiagramElement StartNode
        {
            get { return this.myStartNode; }
        }
        
        protected IDiagramElement EndNode
        {
            get { return this.myEndNode; }
        }
        
        protected IDiagramElement NewNode
        {
            get { return myNewNode; }
        }
        
        private bool AutoScrollEnabled
        {
            get
            {
                return this.autoScroller.AutoScrollEnabled;
            }
            set
            {
                this.autoScroller.AutoScrollEnabled = value;
            }
        }
        
        public virtual System.Drawing.Point LastPoint
        {
            get
            {
                return this.myDragPoint;
            }
            set
            {
                this.myDragPoint = value;
            }
        }
        #endregion
        
        #region interface IAutoScrollClient Members

        /// <summary>
        /// AutoScroller calls this with the pointer location and the scroll delta. It erases the
        /// old line, updates the highlight at the unshifted location, moves the drag point by the
        /// delta and draws again. Example: location (50,200) with delta (0,20) gives a drag point
        /// of (50,220).
        /// </summary>
        public virtual void OnScroll(System.Drawing.Point location, System.Drawing.Point delta)
        {
            this.drawPolyLine();
            this.searchForNewNode(location.X, location.Y);
            this.DragPoint = new System.Drawing.Point(location.X + delta.X, location.Y + delta.Y);
            this.GluePoint = defineGluePoint(this.DragPoint);
            this.drawPolyLine();
        }

        #endregion

        /// <summary>
        /// Undoable command that moves the link element into the container through the copy
        /// helper's MoveTo with the given template; it reports a shared empty array of undo
        /// contexts.
        /// </summary>
        private class MoveLinkCommand : IUndoableCommand
        {
            private Entity myContainer;
            private Entity myTemplate;
            private Element myElement;
            private string myDescription;
            private static IUndoContext[] myUndoContexts = new IUndoContext[0];

            public MoveLinkCommand(Element element, Entity container, Entity template)
            {
                this.myContainer = container;
                this.myElement = element;
                this.myTemplate = template;
                this.myDescription = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.Reroute.Text");
            }

            public string Description
            {
                get
                {
                    return myDescription;
                }
            }

            public IUndoContext[] GetUndoContexts()
            {
                return myUndoContexts;
            }

            public void Execute()
            {
                Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard.ICopyHelper copyHelper = ModelAccess.getInstance().getCopyHelper();
                copyHelper.MoveTo(myElement, myContainer, myTemplate);
            }
        }

        /// <summary>
        /// Undoable command that sets the source and destination of the link together; like
        /// MoveLinkCommand it reports a shared empty array of undo contexts and uses the
        /// Command.Reroute.Text description.
        /// </summary>
        private class RerouteLinkCommand : IUndoableCommand
        {
            private Entity myLink;
            private Entity mySource;
            private Entity myDestination;
            private string myDescription;
            private static IUndoContext[] myUndoContexts = new IUndoContext[0];

            public RerouteLinkCommand(Entity link, Entity source, Entity destination)
            {
                this.myLink = link;
                this.mySource = source;
                this.myDestination = destination;
                this.myDescription = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.Reroute.Text");
            }

            public string Description
            {
                get
                {
                    return myDescription;
                }
            }

            public IUndoContext[] GetUndoContexts()
            {
                return myUndoContexts;
            }

            /// <summary>
            /// Casts the stored entity to Link, so the link given to the constructor must be a
            /// Link.
            /// </summary>
            public void Execute()
            {
                ((Link)myLink).setParticipants(mySource, myDestination);
            }
        }
    }
}
