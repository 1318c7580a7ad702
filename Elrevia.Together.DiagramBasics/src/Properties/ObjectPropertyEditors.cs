/*
 * Declares editor identifiers for object persistence and stereotype under "$editor.object."; the
 * constant reads PERSISTANCE while the value reads persistence.
 */
using Elrevia.Together.OpenAPI3.Core.Editing.PropertyEditors;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Properties
{
    public struct ObjectPropertyEditors
    {
        public const string OBJECT_PERSISTANCE = "$editor.object.persistence";
        public const string OBJECT_STEREOTYPE  = "$editor.object.stereotype";
    }
}
