/*
 * Each createTool call returns a new BaseResizeTool; the internal constructor keeps construction
 * within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultResizeToolFactory : IToolFactory
    {
        internal DefaultResizeToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new BaseResizeTool();
        }
    }
}
