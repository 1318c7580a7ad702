using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;

namespace Elrevia.Together.DiagramBasics.Shapes.Uml
{
    /// <summary>Lets you create notes that are similar to the UML Note.</summary>
    public class NoteShape: TopShape
	{
		/// <summary>
		/// Holds the note text; getPreferredSize checks it for null because the base constructor
		/// may ask for a size before this field is set.
		/// </summary>
		private MultiTextShape multiTextShape;
		/// <summary>
		/// Set only while a non-blank url is attached, so the original color is saved once and
		/// restored once.
		/// </summary>
		private bool isUrlConfigured = false;
		private System.Drawing.Color urlChangeNoteOriginalColor = System.Drawing.Color.Empty;

		/// <summary>Creates a diagram note shape.</summary>
		public NoteShape(): base()
		{

			GeomFigure = new NoteFigure();
			multiTextShape = new MultiTextShape();
			ScrollableShape scrollableSh = new ScrollableShape();
			scrollableSh.addToContent(multiTextShape);

			add(scrollableSh);

			//set inplace editing
			IShapeInplace editor = new PropertyShapeInplace(this, "TextArea", "$note_text");
			addShapeInplace(editor);
		}

        /// <summary>Returns the preferred size of this shape.</summary>
        /// <param name="width"> - the preferred width.</param>
        /// <returns>a Size object containing the dimensions of the shape</returns>
        public override Size getPreferredSize(int width)
		{
			Size size = base.getPreferredSize(width);

			//if the note is empty - set a default preferred size
			if (multiTextShape != null && multiTextShape.Text.Trim().Length == 0)
			{
				TextShape text = new TextShape();
				text.Style.FontSizePX = Style.FontSizePX;
				text.Text = "1234";
				Size defaultSize = text.getPreferredSize(width);
				// The default text takes the note's insets too, so it stays below the folded corner.
				Insets insets = getInsets(defaultSize, true);
				defaultSize = new Size(defaultSize.Width + insets.width, defaultSize.Height + insets.height);

				if (defaultSize.Width < size.Width) defaultSize.Width = size.Width;

				if (defaultSize.Height < size.Height) defaultSize.Height = size.Height;

				return defaultSize;
			}

			return size;
		}

        /// <summary>
        /// Handles name, text-only and url itself; any other property goes to the base class.
        /// </summary>
        public override bool setPropertyValue(string propertyName, string propertyValue)
		{

			switch(propertyName)
			{
				case "$name":
					this.multiTextShape.Text = propertyValue;
					return true;
				case "text_only":
					this.Transparent = System.Boolean.TrueString.Equals(propertyValue);
					//change the diagram element notification type category
					updateEventCategory(3);
					return true;
				case "@url":
					//change the note's color if there is an url attached
					if (propertyValue!=null && propertyValue.Trim().Length>0)
					{
						// Repeated non-blank url values must not overwrite the saved color with
						// blue.
						if(!isUrlConfigured)
						{
							isUrlConfigured = true;
							urlChangeNoteOriginalColor = Style.ForegroundColor;
							Style.ForegroundColor = System.Drawing.Color.Blue;
						}
					}
					else
					{
						// Clearing the url when none was set leaves the color untouched.
						if(isUrlConfigured)
						{
							Style.ForegroundColor = urlChangeNoteOriginalColor;
							isUrlConfigured = false;						
						}
					}
					return true;
			}

			return base.setPropertyValue(propertyName, propertyValue);
		}
	}
}
