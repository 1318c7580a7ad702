/*
 * Maps a note element to a new NoteShape, putting the note's text into the shape's name property
 * and copying the text_only entity property across unchanged.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Uml;


namespace Elrevia.Together.DiagramBasics.Viewmap
{
    public class NoteViewmap : BaseViewmap
    {
        #region Constructor

        public NoteViewmap()
            : base()
        {
        }

        #endregion

        #region Protected methods


        protected override IElementShape createShape(IDiagramElement diagel)
        {
            return new NoteShape();
        }

        protected override void updateCustomProperties(
            IElementShape shape,
            IDiagramElement diagel)
        {
            // The displayed name comes from $note_text, not from $name.
            shape.setPropertyValue("$name", this.getName(diagel));
            shape.setPropertyValue("text_only", diagel.getEntityProperty("text_only"));
        }

        private string getName(IDiagramElement diagel)
        {
            System.Text.StringBuilder displayName = new System.Text.StringBuilder();
            string note = diagel.getEntityProperty("$note_text");
            // Appending a null note adds nothing, so a missing note gives an empty name rather
            // than null.
            displayName.Append(note);
            return displayName.ToString();
        }
        #endregion
    }
}
