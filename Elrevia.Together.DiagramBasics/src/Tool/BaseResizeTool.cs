/*
 * Runs an element resize by forwarding grid-snapped mouse events to the tool of the handle passed
 * in through setData. On release it does not forward the event directly; it wraps the handle
 * tool's MouseUp in an undoable ResizeCommand, so the commit runs through the command processor
 * inside a diagram batch. setData must run before any mouse event, since every forwarding method
 * uses myHandle.
 */
using System;
using Elrevia.Together.OpenAPI3.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.UI;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.InternalAPI.Util.Undo;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Tool {
	public class BaseResizeTool:BaseTool {
		/// <summary>
		/// Handle taken from data[0]; BaseEventHandler passes the outer handle first.
		/// </summary>
		protected IHandle myHandle;	
		
		#region nested class for undo operation	
		private class ResizeCommand:IUndoableCommand {
			private IHandle mHandle;
			private MouseEventArgs mEvent;
			private string mDescription;
			/// <summary>
			/// The context array belongs to each command, so every resize command returns the
			/// context of its own diagram.
			/// </summary>
			private IUndoContext[] _sm_UndoableContexts;
			private IDiagramService mDiagram;

			public ResizeCommand(IDiagramService diagram,IHandle handle,MouseEventArgs evt) {
				mHandle=handle;
				mEvent=evt;
				mDiagram=diagram;
				mDescription=ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.Resize.Text");
				
				_sm_UndoableContexts=new IUndoContext[1];// undo context is a certain diagram contanier, i.e. package, class and so on
				_sm_UndoableContexts[0]=UndoContext.CreateContextForDiagram(diagram.DiagramReference);
			}
		
			public String Description {
				get { return mDescription; }
			}

			public IUndoContext[] GetUndoContexts(){
				return _sm_UndoableContexts;
			}

			public void Execute() {
				mDiagram.execute(new DiagramBatch(mTool_Commit),null);
			}

			/// <summary>
			/// Replays the stored, already snapped release event on the handle's tool; the resize
			/// is committed here, not in BaseResizeTool.MouseUp.
			/// </summary>
			private void mTool_Commit(params object[] data) {
				mHandle.Tool.MouseUp(mEvent);
			}
		}
		#endregion

		public BaseResizeTool() :base() {}

		public override void setData(object[] data) {
			myHandle=data[0] as IHandle;				
			myHandle.Tool.DiagramView=DiagramView;
		}

		public override void MouseDown(MouseEventArgs evt) {
			MouseEventArgs gridSnappedEvent = getGridSnappedMouseEvent(evt);
			base.MouseDown(gridSnappedEvent);
			myHandle.Tool.MouseDown(gridSnappedEvent);
		}

		public override void MouseDrag(MouseEventArgs evt) {
			MouseEventArgs gridSnappedEvent = getGridSnappedMouseEvent(evt);
			base.MouseDrag(gridSnappedEvent);
			myHandle.Tool.MouseDrag(gridSnappedEvent);
		}

		/// <summary>
		/// The release reaches the handle's tool only through ResizeCommand.Execute.
		/// </summary>
		public override void MouseUp(MouseEventArgs evt) {
			MouseEventArgs gridSnappedEvent = getGridSnappedMouseEvent(evt);
			base.MouseUp(gridSnappedEvent);
			this.resizeShape(gridSnappedEvent);
		}

		/// <summary>
		/// Deactivates this tool and the handle's tool together.
		/// </summary>
		public override void deactivate() {
			base.deactivate();
			myHandle.Tool.deactivate();	
		}

		protected void resizeShape(params object[] data) {
			MouseEventArgs evt=data[0] as MouseEventArgs;
			CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new ResizeCommand(DiagramService,myHandle,evt));	
		}
	}
}
