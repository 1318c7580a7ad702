/*
 * Declares two note property identifiers, text and textonly, under the "$property.note." prefix.
 */
using Elrevia.Together.OpenAPI3.Core.Editing.PropertyEditors;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Properties
{
    public struct NoteProperties
    {
        public const string TEXT     = "$property.note.text";
        public const string TEXTONLY = "$property.note.textonly";
    }
}
