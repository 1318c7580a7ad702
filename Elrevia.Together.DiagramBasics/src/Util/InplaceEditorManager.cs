/*
 * Keeps at most one inplace editor session per diagram, in a single shared instance, keyed by the
 * diagram reference's unique-name ID. A public ShowInplaceEditor picks an inplace, either by
 * hit-testing a point or by taking the shape's base inplace. It runs the edit checks, asks the
 * manager's facilities for a matching editor and hands it to the private ShowInplaceEditor. That
 * method wraps the editor in an EditorSession, replaces any session already open for that diagram,
 * stores it and attaches it. When the editor finishes, loses focus or is canceled, the session
 * raises its disposed event, and the manager removes and detaches it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.ServiceProvider;

using IdeService = Elrevia.Together.InternalAPI.IDEInterop.IIdeService;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Shows and disposes inplace editors of diagram views.
	/// </summary>
	public class InplaceEditorManager
	{
		/// <summary>
		/// Created on the first read of Instance; the constructor is private, so this is the only
		/// way to obtain the manager.
		/// </summary>
		private static InplaceEditorManager instance = null;
		public static InplaceEditorManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new InplaceEditorManager();
				}

				return instance;
			}
		}
		
		#region InnerClass

		/// <summary>
		/// Binds one editor to one shape inplace inside one view, and holds the editor's event
		/// subscriptions between Attach and Detach.
		/// </summary>
		internal class EditorSession
		{
			private EventHandler _editorDisposed;

			IDiagramView _diagView;

			IInplaceEditor _editor;
			IShapeInplace _inplace;

			internal EditorSession(IDiagramView diagView, IInplaceEditor editor, IShapeInplace inplace)
			{
				_diagView = diagView;
				_editor = editor;
				_inplace = inplace;
			}

			internal void AddDisposedHandler(EventHandler handler)
			{
				_editorDisposed += handler;
			}

			internal void RemoveDisposedHandler(EventHandler handler)
			{
				_editorDisposed -= handler;
			}

			/// <summary>
			/// Returns the diagram's ID, the same key the manager uses in _inplaceEditors, so the
			/// session can find its own entry.
			/// </summary>
			internal int GetElementId()
			{
				return _diagView.DiagramService.DiagramReference.getUniqueName().getID();
			}

			/// <summary>
			/// Attach must follow registration of the disposed handler, or finishing the edit would
			/// not remove the session from the manager.
			/// </summary>
			internal void Attach()
			{
				// Update editor properties
				_editor.setFont(ZoomHelper.scale(_inplace.Font, _diagView.ZoomFactor));

				// Inplace bounds are unzoomed shape coordinates; they are scaled by the view's
				// zoom and then moved by the graphics origin. For example, a scaled box at (20,40)
				// with origin (5,5) ends up at (25,45).
				Rectangle bounds = _inplace.Bounds;
				bounds = ZoomHelper.roundScale(bounds, _diagView.ZoomFactor);
				// Add graphics origin to the shape location so as to show inplace editor onto shape
				Point origin = _diagView.getGraphicsOrigin();
				bounds.Offset( origin.X, origin.Y );
				_editor.setBounds(bounds);
			
				_editor.Value = _inplace.Text;
			
				_editor.InplaceFinished  += new InplaceEventHandler(OnEditFinished);
				_editor.InplaceFocusLost += new InplaceEventHandler(OnEditFinished);
				_editor.InplaceCanceled  += new InplaceEventHandler(OnEditCanceled);
					
				_diagView.showExternalControl( _editor.getControl() );
			}

			internal void Detach()
			{
				// Removing a freshly created delegate works because delegate removal matches on
				// target and method, so this undoes the handlers added in Attach.
				_editor.InplaceFinished  -= new InplaceEventHandler(OnEditFinished);
				_editor.InplaceFocusLost -= new InplaceEventHandler(OnEditFinished);
				_editor.InplaceCanceled  -= new InplaceEventHandler(OnEditCanceled);

				_diagView.disposeExternalControl( _editor.getControl() );
				_diagView.requestFocus();
			}

			/// <summary>
			/// Both finish and focus loss land here. The session is removed and detached before the
			/// text is handed to the inplace, so the commit runs with the editor control already
			/// gone.
			/// </summary>
			private void OnEditFinished(IInplaceEditor sender)
			{
				RaiseEditorDisposedEvent();
				_inplace.OnEditFinished( sender.Value );
			}

			private void OnEditCanceled(IInplaceEditor sender)
			{
				RaiseEditorDisposedEvent();
			}

			private void RaiseEditorDisposedEvent()
			{
				if (_editorDisposed != null)
				{
					_editorDisposed(this, null);
				}
			}

			internal IInplaceEditor GetEditor()
			{
				return _editor;
			}
		}

		#endregion // InnerClass

		/// <summary>
		/// Maps a diagram ID (int) to its EditorSession.
		/// </summary>
		private Hashtable _inplaceEditors = new Hashtable();

		private InplaceEditorManager()
		{
		}

		#region ShowInplaceEditor

		/// <summary>
		/// Check whether or not shape contains inplace and if it contains then the method shows inplace editor
		/// </summary>
		public bool ShowInplaceEditor(IDiagramView diagView,IDiagramElement diagElement, Point shapePoint)
		{
			bool result = false;
			if(!DoDiagramElementInplaceEditChecks(diagView, diagElement))
				return false;
			
			IShapeInplace[] inplaceArray = diagElement.Shape.ShapeInplaces;
			if( inplaceArray != null && inplaceArray.Length > 0)
			{
				IInplaceEditor inplaceEditor = null;
				IShapeInplace inplace = null;
				
				// The first inplace whose bounds contain the point and that has a registered
				// editor wins. Inplaces under the point without an editor are skipped.
				for( int i=0; i<inplaceArray.Length; i++ )
				{
					inplace = inplaceArray[i];
					if( inplace.Bounds.Contains(shapePoint.X, shapePoint.Y) ) 
					{
						inplaceEditor = DiagramManagerAccess.Manager.Facilities.getInplaceEditor( inplace.Type );		
						if( inplaceEditor != null) 
						{
							break;
						}
					}
				}

				if( inplaceEditor != null) 
				{
					// Reference and Options are set before the editor is shown, so the inplace has
					// them when the edit is committed.
					inplace.Reference = diagElement.ElementReference;
					inplace.Options   = diagView.DiagramService.Options;
					
					ShowInplaceEditor( diagView, inplaceEditor, inplace );

					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Show the inplace editor of the base inplace of the specified diagram element.
		/// </summary>
		public bool ShowInplaceEditor(int refCollId, int refId) 
		{
			bool result = false;
			
			IDiagram diagram = DiagramManagerAccess.Manager.getDiagram(refCollId);
			if( diagram == null)
				return false;

			IDiagramElement diagElement=diagram.getDiagramElement( refId );
			IDiagramView diagView = DiagramManagerAccess.Manager.getDiagramView(refCollId);

			if (diagElement == null || diagView == null)
				return false;

			if(!DoDiagramElementInplaceEditChecks(diagView, diagElement))
				return false;

			// This overload does no hit test and always uses the shape's base inplace.
			IShapeInplace inplace = diagElement.Shape.BaseShapeInplace;
			
			if( inplace != null )
			{
				IInplaceEditor inplaceEditor = DiagramManagerAccess.Manager.Facilities.getInplaceEditor( inplace.Type );
				if( inplaceEditor != null) 
				{
					inplace.Reference = diagElement.ElementReference;
					inplace.Options = diagView.DiagramService.Options;

					ShowInplaceEditor( diagView, inplaceEditor, inplace );

					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// Does some checks for diagram element, such as checkout and library checking
		/// </summary>
		private bool DoDiagramElementInplaceEditChecks(IDiagramView diagView, IDiagramElement diagElement)
		{
			// Refuses editing for an element inside a package carrying the $libraryImport
			// property, for a filtered element, or when checkout fails. A null element passes all
			// checks.
			if(diagElement!=null)
			{
				Entity entity = ModelSearchHelper.FindParentByMetaclass(diagElement.ElementEntity, "Package");
				if(entity!=null)
				{
					string temp = ((PropertyMap)entity).getPropertyValue("$libraryImport");
					if(temp!=null)
						return false;
				} 
				//check for the hidden status
				if(diagView.DiagramService.DiagramVisibility.IsElementFiltered(diagElement)==true)
					return false;
				
				IdeService service = ServiceProvider.Instance.GetService( typeof(Elrevia.Together.InternalAPI.IDEInterop.IIdeService) ) as IdeService;
				//check the checkout status
				if (! service.CheckOutProjectFor(diagElement.ElementEntity))
					return false;
				
			}
			return true;
		}
		/// <summary>
		/// Show inplace editor
		/// </summary>
		private void ShowInplaceEditor(IDiagramView diagView, IInplaceEditor editor, IShapeInplace inplace)
		{
			EditorSession wrapper = new EditorSession(diagView, editor, inplace);
			
			int id = diagView.DiagramService.DiagramReference.getUniqueName().getID();

			// A second editor on the same diagram first detaches the existing one.
			if(_inplaceEditors.Contains(id))
			{
				DisposeInplaceEditor(id);
			}

			_inplaceEditors[id] = wrapper;

			wrapper.AddDisposedHandler(new EventHandler(OnWrapperDisposed));
			wrapper.Attach();
		}

		private void OnWrapperDisposed(object sender, EventArgs e)
		{
			EditorSession wrapper = sender as EditorSession;

			// The sender is the session itself, since RaiseEditorDisposedEvent passes this.
			DisposeInplaceEditor( wrapper.GetElementId() );
		}
		#endregion // ShowInplaceEditor

		/// <summary>
		/// Dispose inplace editor correspond to specified diagram
		/// </summary>
		public void DisposeInplaceEditor(int refColId)
		{
			// The Hashtable indexer yields null for an unknown key, so disposing an ID with no
			// session does nothing. The entry is removed before Detach.
			EditorSession ipl = _inplaceEditors[refColId] as EditorSession;
			if( ipl != null)
			{
				_inplaceEditors.Remove( refColId );
				ipl.Detach();
			}
		}

		public void DisposeAllInplaceEditors()
		{
			// Keys are copied first because DisposeInplaceEditor removes entries, and changing the
			// Hashtable while enumerating its own Keys would throw.
			ArrayList colIds = new ArrayList(_inplaceEditors.Keys);
			IEnumerator keysEnum = colIds.GetEnumerator();

			while (keysEnum.MoveNext())
			{
				int refColId = (int) keysEnum.Current;
				DisposeInplaceEditor(refColId);
			}
		}

		/// <summary>
		/// Check if inplace editor is displayed for specified diagram
		/// </summary>
		public bool IsInplaceEditorShown(IDiagramView diagView)
		{
			return _inplaceEditors.Contains( diagView.DiagramService.DiagramReference.getUniqueName().getID() );
		}

		/// <summary>
		/// Returns null when no session exists for the diagram ID.
		/// </summary>
		public IInplaceEditor GetInplaceEditor(int refColId)
		{
			IInplaceEditor result = null;
			
			EditorSession ipl = _inplaceEditors[refColId] as EditorSession;
			if( ipl != null)
			{

				result = ipl.GetEditor();
			}

			return result;
		}
	}
}
