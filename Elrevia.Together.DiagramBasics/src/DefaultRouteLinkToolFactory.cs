/*
 * Each createTool call returns a new BaseRouteLinkTool; the internal constructor keeps
 * construction within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultRouteLinkToolFactory : IToolFactory
    {
        internal DefaultRouteLinkToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new BaseRouteLinkTool();
        }
    }
}
