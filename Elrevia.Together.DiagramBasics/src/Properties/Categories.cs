/*
 * Declares string identifiers for three property categories: general, design and comments.
 */
namespace Elrevia.Together.DiagramBasics.Properties
{
    public struct Categories
    {
        public const string GENERAL  = "$property.category.general";
        public const string DESIGN   = "$property.category.design";
        public const string COMMENTS = "$property.category.comments";
    }
}
