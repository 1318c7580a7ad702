/*
 * Declares three persistence values as strings prefixed "Persistence.": transient, static and
 * persistence. Unlike the identifier constants elsewhere in this package, they carry no "$".
 */
using Elrevia.Together.OpenAPI3.Core.Editing.PropertyEditors;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Properties
{
    public struct PersistenceValues
    {
        public const string TRANSIENT   = "Persistence.transient";
        public const string STATIC      = "Persistence.static";
        public const string PERSISTENCE = "Persistence.persistence";
    }
}
