/*
 * Lets the user draw a link between two diagram nodes and hands it to a create-element action.
 * Before a drag starts, pointer moves highlight the nearest enclosing node that the action accepts
 * as a source. Once startCreation has run, moves stretch an XOR line from the start point and
 * highlight an acceptable destination. Mouse-up over a highlighted destination calls endCreation,
 * which erases the line through deactivate. It then fills the action context with the diagram,
 * source, destination and point list, and runs the action as an undoable step. setData must supply
 * the context and action before any of this.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Dialog;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Tool
{
	/// <summary>
	/// BaseCreateLinkTool class somewhere is analogue to BaseCreateLinkDetectTool.
	/// </summary>
	public partial class BaseCreateLinkTool : BaseTool, IAutoScrollClient
	{
		#region Fields

		private AutoScroller autoScroller;
		private bool firstMove = false;
		private bool creationStarted = false;

		/// <summary>
		/// Passed by ref to HighlightUtil.highlightNode, which can replace them; createLink and
		/// PrepareContextForCreate read both.
		/// </summary>
		protected IDiagramNode mySourceNode = null;
		protected IDiagramNode myDestNode = null;

		private bool oneSegment = false;

		private Point initialPoint = Point.Empty;
		private Point lastPoint = Point.Empty;
		private Point sourcePoint = Point.Empty;
		private Point destPoint = Point.Empty;

		private Pen pen = new System.Drawing.Pen(Color.Black);

		/// <summary>
		/// Polyline drawn in XOR mode: index 0 is the fixed start, and the last entry follows the
		/// pointer through LastPoint. It is null until startCreation and again after deactivate.
		/// </summary>
		private ArrayList rubberBandPoints = null;
		/// <summary>
		/// Points passed as $points: the source point, then the destination point that endCreation
		/// appends.
		/// </summary>
		private ArrayList retPoints = null;
		/// <summary>
		/// Set by the Add or Subtract key so that the next qualifying move skips its erasing XOR
		/// draw.
		/// </summary>
		private bool suppressRubberBand = false;

		private IActionContext ActionContext = null;
		private ICreateElementAction action = null;
		#endregion

		public BaseCreateLinkTool(bool isSingleSgmnt) : base()
		{
			oneSegment = isSingleSgmnt;
			autoScroller = new AutoScroller(this);
		}

		public BaseCreateLinkTool() : this(false)
		{
		}


		#region Public Methods
		/// <summary>
		/// data[0] must be the IActionContext and data[1] the ICreateElementAction; a shorter array
		/// or other types make the casts throw.
		/// </summary>
		public override void setData(object[] data)
		{
			// expect transition type.
			ActionContext = (IActionContext) data[0];
			action = (ICreateElementAction) data[1];
		}

		/// <summary>
		/// To rewrite shape in case of new position mouse cursor.
		/// </summary>
		public override void MouseMove(MouseEventArgs evt)
		{
			base.MouseMove(evt);
			try
			{
				if (creationStarted)
				{
					// need such check as one onMove is called even if mouse is still in alost same position after mouse down
					if (firstMove || Math.Abs(evt.X - initialPoint.X) > 5 || Math.Abs(evt.Y - initialPoint.Y) > 5)
					{
						// XOR-drawing the same line twice restores the pixels, so this call erases
						// the old line; LastPoint then moves the end and the call below draws the
						// new one.
						if (!suppressRubberBand)
						{
							RubberBand();
						}
						else
						{
							suppressRubberBand = false;
						}
						firstMove = true;
						LastPoint = new Point(evt.X, evt.Y);
						// to highlight destNode if NEW boundaries of tool's window correspond some available diagram's element.
						HighlightForDest(evt.X, evt.Y);
						RubberBand();
					}
				}
				else
				{
					// Just highlight node mouse over.
					HighlightForSource(evt.X, evt.Y);
				} // if
			}
			catch (Exception e)
			{
				;
			} // try-catch
		}

		public override void MouseDrag(MouseEventArgs evt)
		{
			MouseMove(evt);
		}

		/// <summary>
		/// go to another state, finish creation link.
		/// </summary>
		public override void MouseUp(MouseEventArgs evt)
		{
			try
			{
				Activatable = true;
				AutoScrollEnabled = false;
				// A link is created only when the drag started, moved at least once and ends with
				// a destination highlighted; otherwise only auto-scroll and Activatable are reset.
				if (creationStarted && firstMove && DestNode != null)
				{	// finish drag
					endCreation(evt.X, evt.Y);
				} // if
			}
			catch (Exception e)
			{
				;
			} // try-catch
		}

		public override void DragOver(DragEventArgs evt)
		{
			base.DragOver(evt);
			HighlightForSource(evt.X, evt.Y);
		}

		public override void KeyDown(KeyEventArgs evt)
		{
			base.KeyDown(evt);
			if (evt.KeyCode == Keys.Add || evt.KeyCode == Keys.Subtract)
			{
				suppressRubberBand = true;
        	}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// point of start creation set and create new rubberband on diagram. 
		/// Changed variable manage creation.
		/// </summary>
		protected void startCreation(int x, int y)
		{
			SourcePoint = new Point(x, y);
			retPoints = new ArrayList();
			retPoints.Add(SourcePoint);
			// The source highlight is removed here, which is why deactivate clears it only when
			// creation has not started.
			HighlightUtil.removeHighlidht(DiagramView, SourceNode);
			creationStarted = true;
			rubberBandPoints = new ArrayList();
			// The two equal points give a zero-length first line; the second entry is the moving
			// end that LastPoint overwrites. Starting at (10,20) and moving to (40,60) leaves
			// [(10,20),(40,60)].
			rubberBandPoints.Add(new Point(x, y));
			rubberBandPoints.Add(new Point(x, y));
			Activatable = true;
		}

		/// <summary>
		/// calculates points, turn off highlight for destnode, set destpoint, 
		/// call deactivate and create relationship.
		/// </summary>
		protected void endCreation(int x, int y)
		{
			DestPoint = new Point(x, y);

			retPoints.Add(DestPoint);

			// deactivate runs first so the XOR line is erased and the state reset before the
			// action executes. DestNode is not cleared, so createLink can still read it.
			deactivate();
				
			HighlightUtil.removeHighlidht(DiagramView, DestNode);
			createLink();
			Activatable = false;
		}

		/// <summary>
		/// Create relationship.
		/// </summary>
		protected virtual void createLink()
		{
			// Nothing is created when the source node has no model element.
			Element source = SourceNode.ElementReference;
			if (source != null)
			{
				EnsureActionContextTemplate(ActionContext);
				PrepareContextForCreate(ActionContext);
				ActionsAccess.ToolboxManager.ActionCompleted();
				ActionsUtil.ExecuteUndoableAction(action, ActionContext);
			} // if						
		}

		protected virtual void PrepareContextForCreate(IActionContext context)
		{
			Element source = SourceNode.ElementReference;
			if(source != null) 
			{
				string elementMetaclass = source.getUniqueName().getMetaclass();
				string diagramMetaclass = DiagramService.DiagramReference.getUniqueName().getMetaclass();
				
				Hashtable map = new Hashtable();
				map["$diagram"] = DiagramService.DiagramReference;
				map["$diagrammetaclass"] = diagramMetaclass;
				map["$subject"] = source;
				map["Source"] = source;
				map["Destination"] = DestNode.ElementReference;
				// By default this is retPoints, i.e. [source point, destination point]; subclasses
				// override calculatePoints to supply another list.
				map["$points"] = calculatePoints();
				ActionsAccess.ContextCreator.AddContextParameters(context, map);
			} // if						
		}
		
		protected Entity EnsureActionContextTemplate(IActionContext context)
		{
			// A template is created and registered only if the context has none; otherwise the
			// existing one is returned unchanged.
			Entity template = context.Template;
			if(template == null)
			{
				template = ModelAccess.getInstance().createReferenceCollectionTemplate();
				Hashtable map = new Hashtable();
				map["$template"] = template;
				ActionsAccess.ContextCreator.AddContextParameters(context, map);
			} // if
			
			return template;
		}

		/// <summary>
		/// go to start state, set null for variables
		/// </summary>
		public override void deactivate()
		{

			Activatable = false;
			AutoScrollEnabled = false;

			if (rubberBandPoints != null)
			{
				// Appending LastPoint makes the final XOR pass draw anchor to last point again,
				// which erases the line on screen. The guard skips this when no move happened.
				if (LastPoint != Point.Empty)
					rubberBandPoints.Add(LastPoint);
				RubberBand();
				rubberBandPoints = null;
			}
			// Assigned to the field directly, because the LastPoint setter would index the list
			// that was just set to null.
			lastPoint = Point.Empty;
			
			// This is checked before creationStarted is reset: once creation has started,
			// startCreation has already removed the source highlight.
			if (DestNode != null)
			{	// After finish creation still highlited May be because of deactivateTool changed Activated property when User click on new tool. highlight the DestNode after set Activated=false
				HighlightUtil.removeHighlidht(DiagramView, DestNode);
			}
			else if (SourceNode != null && !creationStarted)
			{
				HighlightUtil.removeHighlidht(DiagramView, SourceNode);
			}
			creationStarted = false;
			firstMove = false;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// For Rubber band draw i.e. draw lines from one point to another by ArrayList
		/// </summary>
		private void RubberBand()
		{
			// Needs at least one point; each consecutive pair becomes one XOR line, so N points
			// draw N-1 segments.
			Point outerPoint = (Point) rubberBandPoints[0];
			Point innerPoint = Point.Empty;

			for (int i = 1; i < rubberBandPoints.Count; i++)
			{
				innerPoint = (Point) rubberBandPoints[i];
				DiagramView.DiagramGraphics.DrawXORLine(pen, outerPoint, innerPoint);
				outerPoint = innerPoint;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// True after startCreation function, false after deactivate creation
		/// </summary>
		protected bool CreationStarted 
		{
			get { return creationStarted; }
		}

		protected IDiagramNode SourceNode 
		{
			get 
			{
				return mySourceNode;
			}
			set 
			{
				mySourceNode = value;
			}
		}

		protected IDiagramNode DestNode 
		{
			get 
			{
				return myDestNode;
			}
			set 
			{
				myDestNode = value;
			}
		}

		protected Point SourcePoint 
		{
			get 
			{
				return sourcePoint;
			}
			set 
			{
				sourcePoint = value;
			}
		}

		protected Point DestPoint 
		{
			get 
			{
				return destPoint;
			}
			set 
			{
				destPoint = value;
			}
		}

		protected ICreateElementAction Action 
		{
			get 
			{
				return action;
			}
		}

		#endregion

		#region Diagram's element under cursor highlighting functions

		private void HighlightForSource(int x, int y)
		{
			try
			{
				IDiagramNode tempDiagramNode = findSuitableSourceNode(x, y);
				// mySourceNode is passed by ref so the helper can move the highlight and store the
				// new node.
				HighlightUtil.highlightNode(DiagramView, tempDiagramNode, ref mySourceNode);
			} 
			catch(Exception e) 
			{
				;
			} //try-catch (Exception)
		}

		private void HighlightForDest(int x, int y)
		{
			try
			{
				IDiagramNode tempDiagramNode = findSuitableDestNode(x, y);
				HighlightUtil.highlightNode(DiagramView, tempDiagramNode, ref myDestNode);
				
				IDiagramElement elem = DiagramService.findElement(x, y, false);
				if (elem == null)
					DiagramView.Cursor = Cursors.Cross;
			} 
			catch(Exception e) 
			{
				;
			} //try-catch (Exception)
		}

		private IDiagramNode findSuitableSourceNode(int x, int y)
		{
			// Walks from the node under the pointer up through ContainerHolder. The result is the
			// first connectable node whose entity the action accepts as a source. A connectable
			// node without an entity stops the walk and is returned. The result is null when the
			// chain ends or a holder is not an IDiagramNode.
			IDiagramNode tempDiagramNode = DiagramService.findElement(x, y, false) as IDiagramNode;
			Hashtable arguments = new Hashtable();
			
			while (tempDiagramNode != null)
			{
				if (tempDiagramNode.NodeShape != null && tempDiagramNode.NodeShape.Connectable)
				{
					Entity source = tempDiagramNode.ElementEntity;
					if (source == null)
						break;
					
					if (action.CanAcceptSource(ActionContext, source))
					{
						
						// The accepted source is written into ActionContext, the same context
						// later passed to CanAcceptDestination and to the create action.
						arguments["$diagram"] = DiagramService.DiagramReference;
						arguments["$diagrammetaclass"] = DiagramService.DiagramReference.getUniqueName().getMetaclass();					
						arguments["$subject"] = source;
						arguments["Source"] = source;

						ActionsAccess.ContextCreator.AddContextParameters(ActionContext, arguments);
						
						
						break;
					};
				}
				tempDiagramNode = tempDiagramNode.ContainerHolder as IDiagramNode;
			} // while (tempDiagramNode != null)

			return tempDiagramNode;
		}

		/// <summary>
		/// To calculate points for relationships, which has list of points.
		/// </summary>
		protected virtual IList calculatePoints()
		{
			return retPoints;
		}

		private IDiagramNode findSuitableDestNode(int x, int y)
		{
			// Same upward walk as for the source, but the context is not changed; a connectable
			// node with no entity is returned as it is.
			IDiagramNode tempDiagramNode = DiagramService.findElement(x, y, false) as IDiagramNode;
			Hashtable arguments = new Hashtable();
			while (tempDiagramNode != null)
			{
				if (tempDiagramNode.NodeShape != null && tempDiagramNode.NodeShape.Connectable)
				{
					Entity source = tempDiagramNode.ElementEntity;

					if (source == null || action.CanAcceptDestination(ActionContext, source))
					{
						break;
					} // if
					
				}
				tempDiagramNode = tempDiagramNode.ContainerHolder as IDiagramNode;
			} // while (tempDiagramNode != null)
			
			return tempDiagramNode;
		}
		#endregion

		#region IAutoScrollClient Members
		public virtual void OnScroll(Point location, Point delta)
		{
			// Scrolling moves the line's end to location plus delta and draws it; (100,50) with
			// delta (0,20) gives (100,70).
			HighlightForDest(location.X, location.Y);
			LastPoint = new Point(location.X + delta.X, location.Y + delta.Y);
			RubberBand();
		}

		private bool AutoScrollEnabled
		{
			get
			{
				return autoScroller.AutoScrollEnabled;
			}

			set
			{
				autoScroller.AutoScrollEnabled = value;
			}
		}
		#endregion
		#region Properties
		public virtual Point LastPoint
		{
			set
			{
				lastPoint = value;
				// Overwrites the last rubber-band point, so startCreation must have run; before
				// it, or after deactivate, the list is null.
				rubberBandPoints[rubberBandPoints.Count - 1] = lastPoint;
			}
			get
			{
				return lastPoint;
			}
		}
		#endregion
	}
}
