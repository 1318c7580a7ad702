/*
 * Adds a centered name label to the framed top shape. The constructor styles the label and, by
 * default, attaches an inplace editor to it. The "$name" and "@url" properties update the label's
 * text and color. A special paint mode paints only the label, inside the view port.
 */
using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class NamedTopShape : TopShape
	{
		private TextShape nameShape;

		public NamedTopShape(bool defaultNameInplace)
		{
			nameShape = new TextShape();
			nameShape.Alignment = TextShape.CENTER_ALIGNMENT;
			nameShape.Style = StyleFactory.Instance.createNameStyle();

			if (defaultNameInplace == true)
			{
				// The label must already exist here, because the editor is built from
				// NameLabelShape.
				IShapeInplace inplace = new NameShapeInplace(this.NameLabelShape);
				addShapeInplace(inplace);
			}
		}

		public NamedTopShape() : this(true)
		{
		}

		public override bool setPropertyValue(String propertyName, String propertyValue)
		{
			switch(propertyName)
			{
				case "$name":
                    NameLabelShape.Text = propertyValue;
                    return true;
				case "@url":
					// For "@url", a null or whitespace-only value restores the default text color;
					// any other value turns the name blue.
					if ((propertyValue != null) && (propertyValue.Trim().Length > 0))
					{
						NameLabelShape.Style.ForegroundColor = Color.Blue;
					}
					else
					{
						NameLabelShape.Style.UseDefaultForeColor = true;
					}
					return true;
			}
            // Other names fall through, so TopShape handles the color properties and reports
            // anything unknown as not consumed.
            return base.setPropertyValue(propertyName, propertyValue);
		}		

		protected override void paintChildren(IDiagramGraphics g)
		{
			// With bit 8 of Mode clear, all children paint as usual; with it set, only the name
			// label paints, and only while bit 4 is clear.
			if ((g.Mode & 8) == 0)
			{
				base.paintChildren(g);	
				return;			
			}

			if ((g.Mode & 4) == 0)
            {
                // The clip is saved and restored so the view-port intersection does not leak into
                // later painting.
                Rectangle r = g.GetClip();                
				g.IntersectClip(ViewPort);
				if (ViewPort.IntersectsWith(NameLabelShape.PaintBox))
				{
					NameLabelShape.paint(g);
				}
				g.SetClip(r);
			}
		}
        
        protected TextShape NameLabelShape
        {
            get
            {
                return nameShape;
            }
            set
            {
                nameShape = value;
            }
        }
	}
}
