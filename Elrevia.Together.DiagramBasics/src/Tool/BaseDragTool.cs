using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Relations;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.InternalAPI.Util.Undo;
using Elrevia.Together.Diagram;
using Elrevia.Together.InternalAPI.Util.NavUtil;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Integration;
using Elrevia.Together.InternalAPI;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Undo;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.UI;
using Elrevia.Together.OpenAPI3.Commands;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Tool {
	public class BaseDragTool:BaseTool, IAutoScrollClient {
		private Pen mPen;
		private Point mLastPoint;
		private AutoScroller mScroller;

		private bool mDrawOutlines=false;
		private bool mDrawed=false;

		#region nested class for undo operation	
		/// <summary>
		/// Undoable move of the selection; it runs either a cut and paste into another container or
		/// a plain move, through the diagram service.
		/// </summary>
		private class MoveCommand:IUndoableCommand {
			BaseDragTool mTool;
			Point mDeltaLoc;
			string mDescription;
			private IUndoContext[] _sm_UndoableContexts;
			
			public MoveCommand(BaseDragTool tool,Point deltaLoc) {
				mDeltaLoc=deltaLoc;
				mTool=tool;
				mDescription=ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.Move.Text");
				
				// Each command keeps its own context array, so every move command returns the
				// context of the diagram it was built for.
				_sm_UndoableContexts=new IUndoContext[1];// undo context is a certain diagram contanier, i.e. package, class and so on
				_sm_UndoableContexts[0]=UndoContext.CreateContextForDiagram(mTool.DiagramService.DiagramReference);
			}
		
			public String Description {
				get { return mDescription; }
			}

			public IUndoContext[] GetUndoContexts(){
				return _sm_UndoableContexts;
			}

			public void Execute() {
				if (mTool.isDoCutAndPaste()) {   // move element from a container to another container
					mTool.DiagramView.DiagramService.execute(0,new DiagramBatch(mTool.cutAndPasteElements),mDeltaLoc);
					
				} else {
					// Bounds are captured before the move so the offset can be shifted when
					// elements move past the left or top edge.
					Rectangle origView=mTool.DiagramView.DiagramBounds;
					mTool.DiagramView.DiagramService.execute(mTool.NotifyMode,new DiagramBatch(mTool.moveElements),mDeltaLoc);// move 
					mTool.resetDiagramOffset(origView,mTool.DiagramView.DiagramBounds);
				}
			}
		}
		#endregion
		
		public BaseDragTool(string toolType):base() {
			mPen=new Pen(Color.Black);
			mPen.DashStyle=DashStyle.Dash;
			mScroller=new AutoScroller(this);
		}

		public override void MouseDown(System.Windows.Forms.MouseEventArgs evt) {
			base.MouseDown(evt);
			AutoScrollEnabled=true;
			mDrawOutlines=false;
			LastPoint=getInitPoint(evt.X, evt.Y);
		}

		/// <summary>
		/// under mouse down, when initial DnDTool's start point, 
		/// when it's need is adjusted 
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		protected virtual Point getInitPoint(int x,int y) {
			return new Point(x,y);			
		}
		/// <summary>
		/// current mouse point location, under mouse drag, when it's need is adjusted
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		protected virtual Point adjustPoint(int x, int y) {	
			return new Point(x,y);
		}
		public override void MouseDrag(MouseEventArgs evt) {
			if (!mDrawOutlines) {
				// A drag only starts once the pointer is more than 4 pixels from the anchor on
				// either axis; before that no outline is drawn and a mouse up moves nothing.
				mDrawOutlines=Math.Abs(evt.X-Anchor.X)>4 || Math.Abs(evt.Y-Anchor.Y)>4;
				return;
			}
			Point newPoint=adjustPoint(evt.X,evt.Y);
			// Outlines from the previous step are cleared before new ones are drawn, so each drag
			// step shows only the current position.
			if(mDrawed) {
				clearOutlines();
				mDrawed=false;
			}
			findAndHighlightParentNode(newPoint.X,newPoint.Y);		
			drawOutlines(new Point(newPoint.X-LastPoint.X,newPoint.Y-LastPoint.Y));
			mDrawed=true;
			LastPoint=newPoint;
		}

		public override void MouseUp(MouseEventArgs evt) {
			// Outlines are cleared and auto scrolling stops before the move runs, so the committed
			// move is not drawn over stale outlines.
			deactivate();
			if (mDrawOutlines) {			
				Point newPoint=adjustPoint(evt.X,evt.Y);
				// The committed delta is measured from the anchor, not from the last point, so one
				// undoable move covers the whole drag, e.g. anchor (10,10) and release (35,22)
				// give (25,12).
				Point deltaLoc=new Point(newPoint.X-Anchor.X,newPoint.Y-Anchor.Y);
				CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new MoveCommand(this,deltaLoc));
			}
		}
		
		public override void deactivate() {
			Activatable=false;
			AutoScrollEnabled=false;
			if(mDrawed) {
				clearOutlines();
				mDrawed=false;
			}
		}

		/// <summary>
		/// move selected elements.  data[0]: delta Loc
		/// </summary>
		/// <param name="data"></param>
		protected virtual void moveElements(params object[] data) {}

		/// <summary>
		/// copy selected elements in an old container to a new container
		/// </summary>
		/// <param name="data"></param>
		protected virtual void cutAndPasteElements(params object[] data) {}

		/// <summary>
		/// whether need to do copy and paste operation 
		/// </summary>
		/// <returns></returns>
		protected virtual bool isDoCutAndPaste() {
			return false;
		}

		/// <summary>
		/// draw outline when the selected elements is dragging
		/// </summary>
		/// <param name="delta"></param>
		protected virtual void drawOutlines(Point delta){}

		/// <summary>
		/// clear the formerly drawed outlines
		/// </summary>
		protected virtual void clearOutlines() {}

		/// <summary>
		/// find the parent container and highlight it
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		protected virtual void findAndHighlightParentNode(int x, int y) {}


		public override void DragOver(DragEventArgs evt) {
			base.DragOver (evt);
		}

		/// <summary>
		/// adjust the diagram's Diagram Bounds location
		/// </summary>
		/// <param name="origBounds">diagram bounds before the move</param>
		/// <param name="newBounds">diagram bounds after the move</param>
		private void resetDiagramOffset(Rectangle origBounds,Rectangle newBounds) {
			// The offset only follows the bounds when they grow to the left or upward; growth to
			// the right or downward leaves it unchanged.
			Point origOffset=DiagramView.DiagramOffset;
			Point newOffset=origOffset;
			if (newBounds.Location.X<origBounds.Location.X)
				newOffset.X=newBounds.Location.X;

			if (newBounds.Location.Y<origBounds.Location.Y)
				newOffset.Y=newBounds.Location.Y;
			
			// The offset is assigned only when it actually changed.
			if (newOffset!=origOffset)
				DiagramView.DiagramOffset=newOffset;
		}

		public virtual void OnScroll(Point location, Point delta) {
			findAndHighlightParentNode(location.X, location.Y);
			// During auto scrolling the last point is shifted by the scroll delta so the next drag
			// step measures from the scrolled position.
			LastPoint=new Point(location.X+delta.X, location.Y+delta.Y);
			drawOutlines(delta);
			mDrawed=true;	
		}

		private bool AutoScrollEnabled {
			get {
				return mScroller.AutoScrollEnabled;
			}
			set {
				mScroller.AutoScrollEnabled=value;
			}
		}
		
		public virtual Point LastPoint {
			get { return mLastPoint; }
			set { mLastPoint=value;}
		}
		protected Pen Pen {
			get { return mPen; }
		}
		
		/// <summary>
		/// Notify mode passed to the diagram service for plain moves; subclasses can override it.
		/// </summary>
		protected virtual int NotifyMode {
			get { return 3; }
		}
	}
}
