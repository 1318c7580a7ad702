/*
 * Base class for diagram interaction tools. Every ITool event hook is an empty virtual method, so
 * a subclass overrides only the events it reacts to. MouseDown records the press point as the
 * anchor and raises the active flag, and MouseUp and deactivate lower it. DiagramService and
 * DiagramSelection are reached through DiagramView, so that property must be assigned before
 * either is read; otherwise the access throws a NullReferenceException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics
{
  public abstract class BaseTool: ITool
  {
    private IDiagramView _diagramView;	
    private Point _anchorPoint;
    private bool _isActive = false;

    protected BaseTool()
      : base()
    {}

    public virtual void setData(object[] data)
    {}

    /// <summary>
    /// The flag is true only between a MouseDown and the following MouseUp or deactivate, unless a
    /// subclass sets it directly.
    /// </summary>
    public bool Activatable
    {
      get
      {
        return _isActive;
      }
      set
      {
        _isActive = value;
      }
    }

    public virtual void deactivate()
    {
      Activatable = false;
    }

    public virtual void MouseDown(MouseEventArgs evt)
    {
      // The anchor is the raw press position; it is not snapped to the grid even when snapping is
      // on.
      Anchor = new Point(evt.X,evt.Y);
      Activatable = true; 
    }
    
    public virtual void MouseDrag(MouseEventArgs evt)
    {
    }
    
    public virtual void MouseUp(MouseEventArgs evt)
    {
      Activatable = false; 
    }

    public virtual void MouseMove(MouseEventArgs evt)
    {
    }

    public virtual void MouseLeave(EventArgs evt)
    {
    }
    
    public virtual void MouseEnter(EventArgs evt)
    {
    }

    public virtual void DragEnter(DragEventArgs evt)
    {
    }
    
    public virtual void DragDrop(DragEventArgs evt)
    {
    }
    
    public virtual void DragOver(DragEventArgs evt)
    {
    }

    public virtual void DragLeave(EventArgs evt)
    {
    }
    
    public virtual void KeyDown(KeyEventArgs evt)
    {
    }

    public virtual void LostFocus(EventArgs evt)
    {
    }
    
    public virtual void MenuPopup(EventArgs args)
    {
    }
    
    protected Point Anchor
    {
      get
      {
        return _anchorPoint;
      }
      set
      {
        _anchorPoint = value;
      }
    }
    
    public IDiagramView DiagramView
    {
      get
      {
        return _diagramView;
      }
      set
      {
        _diagramView = value;
      }
    }
    
    protected IDiagramService DiagramService
    {
      get
      {
        return DiagramView.DiagramService;
      }
    }
    protected IDiagramSelection DiagramSelection
    {
      get
      {
        return DiagramService.DiagramSelection;
      }
    }
    
    /// <summary>
    /// When snapping is off, the caller's own event object is returned unchanged. When it is on, a
    /// new event is built with X and Y replaced by the nearest grid point, and button, click count
    /// and wheel delta are kept.
    /// </summary>
    protected MouseEventArgs getGridSnappedMouseEvent( MouseEventArgs evt)
    {
      MouseEventArgs me = evt;
      if (DiagramService.SnapToGrid)
      {
        // transform locations to aligned locations
        Point p = DiagramService.getNearestGridPoint(evt.X,evt.Y);
        me = new MouseEventArgs(evt.Button, evt.Clicks, p.X, p.Y, evt.Delta);
      }
      return me;
    }
  }
}
