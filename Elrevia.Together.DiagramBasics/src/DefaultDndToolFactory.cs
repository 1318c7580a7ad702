/*
 * Each createTool call returns a new BaseDndTool; the internal constructor keeps construction
 * within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultDndToolFactory : IToolFactory
    {
        internal DefaultDndToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new BaseDndTool();
        }
    }
}
