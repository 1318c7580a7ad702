/*
 * Each createTool call returns a new BaseCreateLinkTool, so callers never share a tool; the
 * factory can only be constructed inside this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultCreateLinkToolFactory : IToolFactory
    {
        internal DefaultCreateLinkToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new Elrevia.Together.DiagramBasics.Tool.BaseCreateLinkTool();
        }
    }
}
