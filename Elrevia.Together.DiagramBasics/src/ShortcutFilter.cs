/*
 * Hides an element only if DEUtil says it is top-level and its referenced element's "Shortcut"
 * property equals bool.TrueString. Nested elements skip the lookup through &&. The comparison is
 * case-sensitive, so "True" matches but "true" does not.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics
{
    public class ShortcutFilter : BaseFilter
    {
        public ShortcutFilter(string category)
            : base(category)
        {
        }

        public override bool isToHide(IDiagramElement diagramElement)
        {
            return DEUtil.isTopLevelElement(diagramElement) &&
                bool.TrueString.Equals(((PropertyMap)diagramElement.ElementReference).getPropertyValue("Shortcut"));
        }
    }
}
