/*
 * Gives diagram filters a common base that stores a category string set at construction and leaves
 * the per-element hide decision abstract. TrueFilter answers true for every element it is given,
 * so applying it hides everything it is asked about.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public abstract class BaseFilter : IDiagramFilter
    {
        private string _category;

        public BaseFilter(string category)
        {
            _category = category;
        }

        public abstract bool isToHide(IDiagramElement diagramElement);

        public string Category
        {
            get
            {
                return _category;
            }
        }
    }
    /// <summary>
    /// This filter hides every diagram element
    /// </summary>
    public class TrueFilter : BaseFilter
    {
        public TrueFilter(string category)
            : base(category)
        {
        }

        public override bool isToHide(IDiagramElement diagramElement)
        {
            return true;
        }
    }
}
