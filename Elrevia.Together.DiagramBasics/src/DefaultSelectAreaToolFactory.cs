/*
 * Each createTool call returns a new BaseSelectAreaTool, so callers never share a tool; the
 * internal constructor keeps construction within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultSelectAreaToolFactory : IToolFactory
    {
        internal DefaultSelectAreaToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new Elrevia.Together.DiagramBasics.Tool.BaseSelectAreaTool();
        }
    }
}
