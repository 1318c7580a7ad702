using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Impl;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Tool
{
	/// <summary>
	/// BaseCreateNodeTool somewhere is analogue to BaseCreateNodeDetectTool.
	/// </summary>
	public class BaseCreateNodeTool : RubberBandTool
	{
		private IDiagramNode futureParent = null;
		private Point startPoint = Point.Empty;
		private Point endPoint = Point.Empty;

		private IActionContext actionContext = null;
		private IAction action = null;

		public BaseCreateNodeTool() : base("Create_Node")
		{
		}

		public override void setData(object[] data)
		{
			actionContext = (IActionContext) data[0];
			action = (IAction) data[1];
		}

		/// <summary>
		/// method MouseDown from mouse listener interface.
		/// </summary>
		public override void MouseDown(MouseEventArgs evt)
		{
			// A press with any button other than the left, or with no acceptable parent under the
			// cursor, cancels the tool.
			if (futureParent == null || evt.Button != MouseButtons.Left)
			{
				deactivate();
			}
			else
			{
				base.MouseDown(evt);
				StartPoint = new Point(evt.X, evt.Y);
			}
		}

		/// <summary>
		/// method MouseUp from mouse listener interface.
		/// </summary>
		public override void MouseUp(MouseEventArgs evt)
		{
			base.MouseUp(evt);
			EndPoint = new Point(evt.X, evt.Y);
			createNewNode();
		}

		/// <summary>
		/// MouseMove from mouse motion interface.
		/// </summary>
		public override void MouseMove(MouseEventArgs evt)
		{
			base.MouseMove(evt);
			findAndHighlightParentNode(evt.X, evt.Y);
		}

		public override void MouseDrag(MouseEventArgs evt)
		{
			base.MouseDrag(evt);
		}

		/// <summary>
		/// dragOver from drag listener interface.
		/// </summary>
		public override void DragOver(DragEventArgs evt)
		{
			base.DragOver(evt);
			findAndHighlightParentNode(evt.X, evt.Y);
		}
		
		/// <summary>
		/// dragDrop from drag listener interface.
		/// </summary>
		public override void DragDrop(DragEventArgs evt)
		{
			// A drop has no press, so StartPoint may still be empty and calculateBounds then gives
			// a zero-size box at the drop point.
			EndPoint = new Point(evt.X, evt.Y);
			createNewNode(); 
		}

		public override void deactivate()
		{
			base.deactivate();
			if (FutureParent != null) 
			{
				HighlightUtil.removeHighlidht(DiagramView, FutureParent);
			} // if
		}
	
		/// <summary>
		/// Create a new node on the diagram.<p>
		///
		/// This method is invoked when some of the mouse buttons is pressed or when a drop
		/// occurs. Some of the operations that must be executed are in this method are:
		/// <ul>
		/// <li> Reset the cursor.
		/// <li> Call the doCreateNewNode() method in order to do the creation job.
		/// </ul>
		/// </p>
		/// </summary>
		protected virtual void createNewNode()
		{
			DiagramView.Cursor = Cursors.Default;
			// With no acceptable parent highlighted, the release only resets the cursor.
			if (FutureParent != null)
			{
				doCreateNewNode();
			}
		}

		protected virtual void doCreateNewNode()
		{
			if (FutureParent.ElementReference != null)
			{
				EnsureActionContextTemplate(actionContext);
				PrepareContextForCreate(actionContext);
				ActionsAccess.ToolboxManager.ActionCompleted();
				ActionsUtil.ExecuteUndoableAction(action, actionContext);
			}			
		}

		protected virtual void PrepareContextForCreate(IActionContext context)
		{
			Element dad = FutureParent.ElementReference;
			if(dad != null) 
			{
				string parentMetaclass = dad.getUniqueName().getMetaclass();
				string diagramMetaclass = DiagramService.DiagramReference.getUniqueName().getMetaclass();
				
				Hashtable map = new Hashtable();
				map["$diagram"] = DiagramService.DiagramReference;
				map["$diagrammetaclass"] = diagramMetaclass;
				map["$subject"] = dad;
				map["$bounds"] = calculateBounds();
				ActionsAccess.ContextCreator.AddContextParameters(context, map);
			} // if						
		}

		protected Entity EnsureActionContextTemplate(IActionContext context)
		{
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
		/// Calculate bounds for created node.
		/// </summary>
		protected virtual Rectangle calculateBounds()
		{
			Rectangle bounds = Rectangle.Empty;
			// The top-left corner is the smaller coordinate of the two points, or EndPoint alone
			// when no start exists.
			int x = StartPoint.IsEmpty || StartPoint.X > EndPoint.X ? EndPoint.X : StartPoint.X;
			bounds.X = x;
			int y = StartPoint.IsEmpty || StartPoint.Y > EndPoint.Y ? EndPoint.Y : StartPoint.Y;
			bounds.Y = y;
			if (!StartPoint.IsEmpty)
			{
				if (!EndPoint.IsEmpty)
				{
					// Drags of 10 pixels or less on an axis give size 0 there; for example (50,50)
					// to (58,120) gives Width 0, Height 70.
					bounds.Width = Math.Abs(StartPoint.X - EndPoint.X) > 10 ? Math.Abs(StartPoint.X - EndPoint.X) : 0;
					bounds.Height = Math.Abs(StartPoint.Y - EndPoint.Y) > 10 ? Math.Abs(StartPoint.Y - EndPoint.Y) : 0;
				}
			}
			
			return bounds;
		}

		protected virtual void findAndHighlightParentNode(int x, int y) 
		{
			try 
			{
				IDiagramNode tempDiagramNode = findSuitableParentNode(x, y);
				HighlightUtil.highlightNode(DiagramView, tempDiagramNode, ref futureParent);
			}
			catch (Exception e)
			{
				;
			} // try-catch
		}

		/// <summary>
		/// To select the suitable node for dragging.
		/// </summary>
		/// <returns>Suitable diagram's node for dragging.</returns>
		/// <param name="x">X coord under cursor.</param>
		/// <param name="y">Y coord under cursor.</param>
		protected virtual IDiagramNode findSuitableParentNode(int x, int y) 
		{
			IDiagramNode tempDiagramNode = null;

			// An empty spot falls back to the diagram root so nodes can be created at top level.
			tempDiagramNode = DiagramService.findElement(x, y, false) as IDiagramNode;
			if (tempDiagramNode == null)
				tempDiagramNode = DiagramService.RootDiagramNode;
			Hashtable arguments = new Hashtable();
			while (tempDiagramNode != null) 
			{
				Element source = ModelAccess.getInstance().findElement(tempDiagramNode.EntityId) as Entity;
				if (source == null) 
					break;
				
				string classname = source.getUniqueName().getMetaclass();
				
				arguments["$subject"] = source;
				// Each candidate is written into the shared context as "$subject" before the
				// action is asked; the last one tried stays there.
				ActionsAccess.ContextCreator.AddContextParameters(actionContext, arguments);
							
				// The first node, walking outward through containers, that the action both applies
				// to and can apply to becomes the parent.
				if (action.IsApplicable(actionContext) && action.CanApply(actionContext))
					break;
				
				tempDiagramNode = tempDiagramNode.ContainerHolder as IDiagramNode;
			} // while (tempDiagramNode != null)

			return tempDiagramNode;
		}

		protected IDiagramNode FutureParent 
		{
			get 
			{
				return futureParent;
			}
			set 
			{
				futureParent = value;
			}
		}

		protected Point StartPoint 
		{
			get 
			{
				return startPoint;
			}
			set 
			{
				startPoint = value;
			}
		}

		protected Point EndPoint 
		{
			get 
			{
				return endPoint;
			}
			set 
			{
				endPoint = value;
			}
		}
		protected IActionContext ActionContext
		{
			get
			{
				return actionContext;
			}
		}
	}
}
