/*
 * Routes the diagram view's mouse, drag-and-drop and key events to one current tool held in mTool,
 * creating that tool on demand from what lies under the cursor, the toolbox selection or the
 * dragged data. MouseDown picks the tool in a fixed priority: a right click only adjusts the
 * selection and cancels the tool; otherwise an active tool gets the press, then outer handles,
 * inner handles, double-click handling, selection changes, area selection and finally moving the
 * selection. Later drag, move, up and drop events reach mTool only while its Activatable flag is
 * set, and mouse up or drop discard it once that flag clears. Tools come from the diagram
 * manager's facilities, keyed by a tool type string, an element metaclass and the diagram's
 * metaclass and view type.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.UI;
using Elrevia.Together.OpenAPI3.Integration;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;
using Elrevia.Together.OpenAPI3.Undo;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.InternalAPI.Util.NavUtil;
using Elrevia.Together.InternalAPI.DragAndDrop;
using Elrevia.Together.OpenAPI3.Diagram;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Actions;


namespace Elrevia.Together.DiagramBasics.Tool {
	public class BaseEventHandler:BaseTool {
		/// <summary>
		/// Tool now receiving events, or null. It can outlive its gesture with Activatable false
		/// until a mouse up, drop, reset or a fresh creation check replaces it.
		/// </summary>
		ITool mTool;

		public BaseEventHandler() {}

		public override void MouseDown(System.Windows.Forms.MouseEventArgs evt) {		
			DiagramView.requestFocus();
			
			// With no current tool, a selected toolbox creation action yields an already active
			// tool; it gets this event as a move first, and the active-tool branch further down
			// then sends it the press.
			if (mTool==null) {
				mTool=doCreationTool();
				if (mTool!=null && mTool.Activatable) {
					mTool.MouseMove(evt);				
				}
			}
			IDiagramElement  diagElem=null;
			// A right click never starts a tool: it selects the element under the cursor unless
			// that element is already selected, which keeps a multi-selection that contains it,
			// clears the selection on empty space, and cancels any active tool.
			if (evt.Button.Equals(System.Windows.Forms.MouseButtons.Right)) {
				diagElem=DiagramService.findElement(evt.X,evt.Y);
				if (diagElem==null)
					DiagramSelection.clearSelection();
				else if(!DiagramSelection.isSelected(diagElem)) 				
					DiagramSelection.setSelection( diagElem );
			
		
				//reset the creation tool state
				if (mTool!=null && mTool.Activatable) {
					mTool.deactivate();
					mTool=null;
					DiagramView.Cursor=System.Windows.Forms.Cursors.Default;
					ActionsAccess.ToolboxManager.ActionCompleted();
				}
				
				return;				
			} 
			if (mTool!=null && mTool.Activatable) {
				mTool.MouseDown(evt);
				return;			
			}
			// get outer handle 
			IHandle outerHandle=DiagramService.findOuterHandle(evt.X, evt.Y);

			
			// Outer handles win over the element body; the handle's Owner is cast to IElementShape
			// and its ID finds the element.
			if (outerHandle!=null && outerHandle.Enabled) {
				diagElem=DiagramService.getDiagramElement(((IElementShape)outerHandle.Owner).ID);
				if (diagElem is IDiagramLink) {
					// link route and bendpoint  
					if (outerHandle.Type==HandleType.LINK_ROUTE || outerHandle.Type==HandleType.LINK_END_ROUTE) {
						mTool=createTool("Route_Link",diagElem.Metaclass);
					}else if (outerHandle.Type==HandleType.LINK_BENDPOINT_REGULAR) {
						// Bendpoint data is ordered element, then handle, the reverse of the order
						// passed at the shared setData below.
						mTool=createTool("Move_Link",diagElem.Metaclass);
						if (mTool!=null) {
							mTool.setData(new object[]{diagElem,outerHandle}); //  selected link,  bendpoint
							DiagramView.Cursor=Cursors.SizeAll;	
							mTool.MouseDown(evt);

							return;
							
						}
					}
				} else { 
					// node or link or diagram-container resize 
					mTool=createTool("Resize_Element",diagElem.Metaclass);
				}
				if (mTool!=null) {
					// Order is handle, then element; BaseResizeTool.setData reads the handle from
					// data[0].
					mTool.setData(new object[]{outerHandle,diagElem} );// selected outer handle,  diagElem
					mTool.MouseDown(evt);
				}
				return;
			}

			diagElem=DiagramService.findElement(evt.X,evt.Y);
			// Ctrl alone or Shift alone counts as the additive modifier; Ctrl+Shift together does
			// not, because ModifierKeys is compared for equality.
			bool isCtrl=((Control.ModifierKeys==Keys.Control) || (Control.ModifierKeys==Keys.Shift));
			
			if(diagElem!=null) {	
				// operate the inner handle tool first.
				INodeShape nodeShape=diagElem.Shape as INodeShape;
				// The first inner handle that contains the point becomes mTool, and its MouseDown
				// runs inside a DiagramService batch with the event as data[0]. The press is
				// consumed even when that handle has no tool.
				if (nodeShape !=null) {
					IList lstHandles=nodeShape.getInnerHandles();
					if (lstHandles!=null) {					
						for(int i=0;i<lstHandles.Count;i++) {
							IHandle handle=lstHandles[i] as IHandle;
							if (handle.containsPoint(evt.X, evt.Y) ) {// inner handle
								mTool=handle.Tool;
								if (mTool!=null) {
									DiagramService.execute(new DiagramBatch(mTool_CustomMouseDown),evt);
								}
								return;
							}
						}					
					}
				}
				// A double click always returns here without touching the selection. In-place
				// editing needs an already selected element, the left button and no modifier;
				// failing that, a package opens its default class diagram, or any other element
				// runs the "$open_source" action as an undoable action when it applies.
				if(evt.Clicks==2) { // double click
					// call inplace edit
					if (DiagramSelection.isSelected(diagElem) && !evt.Button.Equals(System.Windows.Forms.MouseButtons.Right) && !isCtrl ) {
						bool isShown=InplaceEditorManager.Instance.ShowInplaceEditor(DiagramView,diagElem,new Point(evt.X,evt.Y));																		
						if (isShown)
							return;
					}

					if (diagElem.Metaclass=="Package") {
						ReferenceCollection elem=ModelSearchHelper.FindDefaultClassDiagram(diagElem.ElementEntity);
						if (elem!=null) {
							DiagramManagerAccess.Manager.openDiagram(((Element)elem).getUniqueName().getID() );
							return;
						}
					} else {
						IAction action = ActionsAccess.ActionRegistry.GetAction("$open_source"); // sytem action
						if(action!=null) {
							IActionContext context = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.IN_DIAGRAM);
							if(action.IsApplicable(context) && action.CanApply(context)) {
								ActionsUtil.ExecuteUndoableAction(action,context); // doubleclick action, need to undo
							}
						}
					}
					
					return;
				}
						
				// A plain click on a selected element keeps the whole selection so it can be moved
				// below; a modifier click removes it. An unselected element is added or made the
				// only selection, if canSelect allows.
				if (DiagramSelection.isSelected(diagElem)) {
					// unselect the selected element
					if (isCtrl)
						DiagramSelection.removeSelection(diagElem);
				} else { // select the unselected element
					if (canSelect(diagElem,isCtrl)) {
						if (isCtrl)
							DiagramSelection.addSelection(diagElem);
						else {
							DiagramSelection.setSelection( diagElem);
						}
					} 
				}
			}
			// Empty space clears the selection and starts the rubber-band Select_Area tool.
			if(diagElem==null) { // no element is pick, reset the selection as a whole and create a rubber to select area
				DiagramSelection.clearSelection();
				mTool=createTool("Select_Area",null);	
				if (mTool!=null) {
					mTool.MouseDown(evt);
				}else {
					DiagramView.Cursor=Cursors.Default;
				}
				return;
			}			

			// if mouse point element has been selected, move its shape	
			if (DiagramSelection.isSelected(diagElem)) {
				// A single selected link gets Move_Link; anything else gets Move_Node with every
				// selected element. The metaclass is passed only when exactly one node is
				// selected, otherwise null. If the click just removed the element from the
				// selection, no move starts.
				int selCount=DiagramSelection.SelectedCount;
				IDiagramElement selDiag=DiagramSelection.SelectedDiagramElement;
				if (selCount>0) {
					if (selCount==1 && selDiag is IDiagramLink) {		
							mTool=createTool("Move_Link",selDiag.Metaclass) ;	
							if (mTool!=null) {
								mTool.setData(new object[]{selDiag});
							}
					}else {
						string metaclass = selCount==1 && selDiag is IDiagramNode ? selDiag.Metaclass : null;	
						
						// start drag selected nodes in the diagram				
						mTool=createTool("Move_Node",metaclass);
						if (mTool!=null) {
							mTool.setData(new object[]{ DiagramSelection.SelectedDiagramElements } );
						}	
					}

					if (mTool!=null) {
						DiagramView.Cursor=Cursors.SizeAll;
						mTool.MouseDown(evt);
					}
				}				
				return;
			}				
			
		}

	

		/// <summary>
		/// An inactive leftover tool is ignored for drags.
		/// </summary>
		public override void MouseDrag(System.Windows.Forms.MouseEventArgs evt) {
			if (mTool!=null && mTool.Activatable) {
				mTool.MouseDrag(evt);
			} 
		}


		/// <summary>
		/// Entering the view drops any leftover tool, deactivating it first if it is active.
		/// </summary>
		public override void MouseEnter(EventArgs evt) {			
			if (mTool!=null) {
				resetTool();
			}
		}

		public override void MouseMove(System.Windows.Forms.MouseEventArgs evt) {	

			if (mTool!=null && mTool.Activatable) {
				mTool.MouseMove(evt);
				return;
			}

			// A new creation tool is built on each move while a creation action stays selected and
			// no tool is active; without one, the cursor follows the handle under the pointer.
			mTool=doCreationTool();
			if (mTool!=null) {
				mTool.MouseMove(evt);							
				return;
			}
			// set the handle's cursor shape
			setCursor(evt.X,evt.Y);
		}

		/// <summary>
		/// A tool that cleared Activatable during its MouseUp, as BaseDragTool.deactivate does, is
		/// discarded below, and the Default cursor there replaces the one setCursor just chose.
		/// </summary>
		public override void MouseUp(System.Windows.Forms.MouseEventArgs evt) {			
			if (mTool!=null && mTool.Activatable) {
				mTool.MouseUp(evt);
				setCursor(evt.X,evt.Y);
			}

			if (mTool!=null && !mTool.Activatable){
				mTool=null;
				DiagramView.Cursor=Cursors.Default;
				DiagramView.requestFocus();
			}
		}


		/// <summary>
		/// An inactive leftover tool is only discarded; the drop itself is then not handled.
		/// </summary>
		public override void DragDrop(DragEventArgs evt) {
			if (mTool!=null) {
				if (mTool.Activatable) {
					mTool.DragDrop(evt);
				} else {
					mTool=null;
					DiagramView.Cursor=Cursors.Default;
					DiagramView.requestFocus();
				}
			}
		}

		public override void DragOver(DragEventArgs evt) {
			if (mTool!=null && mTool.Activatable) {
				mTool.DragOver(evt);																
			} else {
				// Without an active tool, a tool is built from the dragged data on each DragOver;
				// when none is found, the drop is refused with DragDropEffects.None.
				mTool=GetDndTool(evt.Data);			
				if (mTool!=null) {
					mTool.DragOver(evt);			
				} else {
					evt.Effect=DragDropEffects.None;					
				}
			}
		}
		public override void KeyDown(System.Windows.Forms.KeyEventArgs evt) {
			bool invoked=false;
			// Registered actions bound to this key code are tried in order, and the first
			// applicable one whose descriptor is null or carries the same shortcut runs as
			// undoable. Its context holds the diagram reference and a zero-size rectangle at the
			// last click.
			if (!InplaceEditorManager.Instance.IsInplaceEditorShown(DiagramView)) {
				IAction[]  actions=ActionsAccess.ActionRegistry.GetActions((int)evt.KeyData,ActionUseArea.IN_DIAGRAM);
				if (actions.Length>0) {
					IActionContext context=ActionsAccess.ContextCreator.CreateContext(ActionUseArea.IN_DIAGRAM);
					Point loc=DiagramView.LastClick;

					Hashtable contextParameters = new Hashtable();
					contextParameters["$diagram"]=DiagramView.DiagramService.DiagramReference;
					contextParameters["$bounds"]= new Rectangle(loc,new Size(0,0));
					ActionsAccess.ContextCreator.AddContextParameters(context,contextParameters);

					for (int i=0;i<actions.Length;i++) {
						if (actions[i].IsApplicable(context)  &&  actions[i].CanApply(context)) {
							IActionUIDescriptor descriptor = actions[i].GetUIDescriptor(context);
							if(descriptor==null || descriptor.ShortcutCode==(int)evt.KeyData) {						
								ActionsUtil.ExecuteUndoableAction( actions[i],context );
								evt.Handled=true;
								invoked=true;
								break;
							} 
						}
					}
				}
			}else {
				// While an in-place editor is shown, the key goes only to this diagram's editor,
				// looked up by the diagram's unique name ID, and nothing else handles it.
				IInplaceEditor inplaceEditor=InplaceEditorManager.Instance.GetInplaceEditor(((Element)DiagramService.DiagramReference).getUniqueName().getID());
				if(inplaceEditor!=null) {
					evt.Handled=inplaceEditor.OnTranslateAccelerator(evt.KeyData);
				}
				return;
			}

			if (!invoked) {
				// Escape resets the tool and the toolbox pane, and clears the model clipboard when
				// it is not empty and its IsCopied flag is false.
				if (evt.KeyCode==System.Windows.Forms.Keys.Escape) {
					DiagramView.Cursor=Cursors.Default;
					resetTool();
					resetButton();
					
					IModelClipboard clipboard=ModelAccess.getInstance().getModelClipboard();
					if (!clipboard.IsEmpty && !clipboard.IsCopied) {
						clipboard.Clear();
					}
					evt.Handled=true;
				} else if (evt.KeyData==(System.Windows.Forms.Keys.A|System.Windows.Forms.Keys.Control)) {
					DiagramSelection.selectAllNodes();
					evt.Handled=true;
				} else if (evt.KeyData==System.Windows.Forms.Keys.Add) {
					DiagramView.zoomIn();
					evt.Handled=true;
				} else if (evt.KeyData==System.Windows.Forms.Keys.Subtract) {
					DiagramView.zoomOut();
					evt.Handled=true;
				} else if (evt.KeyData==System.Windows.Forms.Keys.Divide) {
					DiagramView.setActualSize();
					evt.Handled=true;
				} else if (evt.KeyData==System.Windows.Forms.Keys.Multiply) {
					DiagramView.fitInWindow();
					evt.Handled=true;
				}
				// the shortcut is belong to the current work space tool 
				if (mTool!=null && mTool.Activatable) {
					mTool.KeyDown(evt);
					evt.Handled=true;
				}
			}// invoked
		}// func


		public override void LostFocus(EventArgs evt) {
			// reset tool state
			resetTool();
		}

		public override void MenuPopup(EventArgs args) {
			resetTool();			
		}


		/// <summary>
		/// Only an active tool is deactivated, but the reference is always cleared.
		/// </summary>
		private void resetTool() {
			if (mTool!=null && mTool.Activatable) {
				// reset the status of last tool
				mTool.deactivate();			
			}
			mTool=null;	
		}



		#region 
		/// <summary>
		/// judge the diagram element is come into the diagram 
		/// </summary>
		/// <param name="diagNode"></param>
		/// <returns></returns>
		protected virtual bool canMove(IDiagramNode diagNode) {
			return diagNode.NodeShape.Movable;
		}

		/// <summary>
		/// judge whether diagram element can be selected
		/// </summary>
		/// <param name="diagElem"></param>
		/// <param name="isCtrl"></param>
		/// <returns></returns>
		protected virtual bool canSelect(IDiagramElement diagElem,bool isCtrl) {
			// With the modifier, a node can join a non-empty selection only if its ContainerHolder
			// equals that of SelectedDiagramElement. For example, with a node of one container
			// selected, a ctrl-click on a node of another container returns false and the
			// selection stays unchanged. Links and plain clicks always pass.
			if (isCtrl) {
				if (DiagramSelection.SelectedCount>0 && diagElem is IDiagramNode) {
					IDiagramElement selElem=DiagramSelection.SelectedDiagramElement;
					if (selElem.ContainerHolder!=diagElem.ContainerHolder)
						return false;
				}
			}			
			return true;
		}

		protected virtual ITool createTool(string toolType,string elemMetaclass) {
			// elemMetaclass may be null for tools that are not tied to an element kind.
			ITool tool=DiagramManagerAccess.Manager.Facilities.getTool(toolType,elemMetaclass,this.DiagramView.DiagramService.DiagramMetaclass,this.DiagramView.DiagramService.DiagramViewtype);	
			if (tool!=null) {
				tool.DiagramView=DiagramView;
			}
			return tool;
		}


		/// <summary>
		/// operate the drop event of dragged model elements
		/// </summary>
		/// <param name="dataObject"></param>
		/// <returns></returns>
		protected virtual ITool doDragTool(System.Windows.Forms.IDataObject dataObject) {		
			ITool tool=null;

			// Only data in ElementTransferDataFormat with at least one element yields the
			// Drag_And_Drop tool, which gets the elements as data[0] and starts out active.
			ElementTransferDataFormat drop=dataObject.GetData(typeof(ElementTransferDataFormat)) as ElementTransferDataFormat;
			if (drop!=null) {
				Element[] elements=drop.GetElements();
				if (elements!=null && elements.Length>0) {
					tool=createTool("Drag_And_Drop",null);
					if (tool!=null) {						
						tool.DiagramView=DiagramView;
						// set drop elements into drop tool
						tool.setData(new object[]{elements});
						tool.Activatable=true;

						DiagramView.requestFocus();
					}
				}
			}
			return tool;		
		}

		protected virtual ITool GetDndTool(System.Windows.Forms.IDataObject dataObject) {
			// Dragged model elements take precedence; otherwise a selected toolbox creation action
			// supplies the tool.
			ITool tool=doDragTool(dataObject);
			if (tool==null) {
				tool=doCreationTool();
			}

			return tool;

		}

		/// <summary>
		/// operate create element diagram action or create link diagram action
		/// </summary>
		/// <returns></returns>
		protected virtual ITool doCreationTool() {
			ITool tool=null;

			// pick the action and get its created element metaclass directly.
			ICreateElementAction action=ActionsAccess.ToolboxManager.SelectedAction as ICreateElementAction;	
			
			if (action!=null) {						
				IActionContext context = ActionsAccess.ContextCreator.CreateDiagramContextForToolbox(DiagramView.DiagramService.DiagramReference);
				tool=getCreationTool(action,action.ElementMetaclass);
				if(tool!=null) {
					tool.DiagramView=DiagramView;
					DiagramView.Cursor=Cursors.Cross;
					tool.setData(new object[]{context,action});
					tool.Activatable=true;
				}
			} 
			return tool;
		}

		protected virtual ITool getCreationTool(IAction objAction,string createdElemMetaclass) {
			ITool tool = null;

			// CREATE maps to Create_Node and SHADOW_PATH to Create_Link; any other kind gives
			// null.
			if (ActionKind.CREATE == objAction.Kind) {
									
				tool=createTool("Create_Node",createdElemMetaclass);
				
			} else if (ActionKind.SHADOW_PATH == objAction.Kind) {

				tool=createTool("Create_Link",createdElemMetaclass);						
			}

			return tool;
		}

		private void resetButton() {
			IToolboxPane current = ActionsAccess.ToolboxManager.SelectedPane;
			if (current != null)
				current.Reset();
		}

		/// <summary>
		/// Opposite corners share a diagonal cursor; for example NORTH_EAST and SOUTH_WEST both use
		/// SizeNESW. A missing or disabled handle, or any type not listed, leaves Default.
		/// </summary>
		private void setCursor(int x, int y) {
			Cursor myCursor = Cursors.Default;			
			IHandle handle = DiagramView.DiagramService.findHandle(x,y);

			if (handle!=null && handle.Enabled) {
				switch(handle.Type) {
					case HandleType.MIDDLE_NORTH:
						myCursor = Cursors.SizeNS;
						break;
					case HandleType.NORTH_EAST:
						myCursor = Cursors.SizeNESW;
						break;
					case HandleType.MIDDLE_EAST:
						myCursor = Cursors.SizeWE;
						break;
					case HandleType.SOUTH_EAST:
						myCursor = Cursors.SizeNWSE;
						break;
					case HandleType.MIDDLE_SOUTH:
						myCursor = Cursors.SizeNS;
						break;
					case HandleType.SOUTH_WEST:						
						myCursor = Cursors.SizeNESW;
						break;
					case HandleType.MIDDLE_WEST:
						myCursor = Cursors.SizeWE;
						break;
					case HandleType.NORTH_WEST:
						myCursor = Cursors.SizeNWSE;
						break;
					case HandleType.MOVE_LINK_FROM:
					case HandleType.MOVE_LINK_TO:		
						myCursor=Cursors.Hand;
						break;
					case HandleType.LINK_ROUTE:	
					case HandleType.LINK_END_ROUTE:				
						myCursor=Cursors.SizeAll;
						break;
					case HandleType.LINK_BENDPOINT_REGULAR:
						myCursor=Cursors.SizeAll;
						break;
				}
			}

			DiagramView.Cursor = myCursor;
		}

		private void mTool_CustomMouseDown(params object[] data) { // signature not matched, so this function can not call directly with the service.execute() 
			// The event comes in as data[0] from the DiagramService.execute call in MouseDown.
			System.Windows.Forms.MouseEventArgs evt=data[0] as MouseEventArgs;
			mTool.MouseDown(evt);
		}

		#endregion
	}//class
}
