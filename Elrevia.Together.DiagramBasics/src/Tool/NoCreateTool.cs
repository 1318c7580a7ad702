/*
 * A tool that creates nothing. While the pointer or a drag moves over the diagram view it shows
 * the No cursor. It restores the default cursor on mouse up or drop, and Escape makes it no longer
 * activatable.
 */
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Tool {

/// <summary>
/// A tool used to signal that the intended creation action is not possible
/// </summary>
public class NoCreateTool : BaseTool
{     
    public NoCreateTool() 
    {
    }
           
    /// <summary>
    /// MouseDown and MouseDrag only pass the event to the base tool; only the move, up, drag-over
    /// and drop handlers change the cursor.
    /// </summary>
    public override void MouseDown(MouseEventArgs evt)
    {
        base.MouseDown(evt);  
    }
    
    public override void MouseUp(MouseEventArgs evt)
    {
        base.MouseUp(evt); 
        DiagramView.Cursor = Cursors.Default;
    }
    
    /// <summary>
    /// The cursor is set again on every move, so the No cursor stays in place while the pointer is
    /// over the view.
    /// </summary>
    public override void MouseMove(MouseEventArgs evt)
    {
        base.MouseMove(evt);
        DiagramView.Cursor = Cursors.No;
    }
    
    public override void MouseDrag(MouseEventArgs evt)
    {
        base.MouseDrag(evt); 
    }
    
    public override void DragOver(DragEventArgs evt)
    {
        base.DragOver(evt);
        DiagramView.Cursor = Cursors.No;
    }
    
    public override void DragDrop(DragEventArgs evt)
    {
        base.DragDrop(evt);
        DiagramView.Cursor = Cursors.Default;
    }
    
    public override void KeyDown(KeyEventArgs evt)
    {
        base.KeyDown(evt);
        if (evt.KeyCode == Keys.Escape)
        {
            deactivate();
        }
    }

    /// <summary>
    /// Private helper, not an override; it clears Activatable and does not reset the cursor.
    /// </summary>
    private void deactivate()
    {
        Activatable = false;
    }
}
}
