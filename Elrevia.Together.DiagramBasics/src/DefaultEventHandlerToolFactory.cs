/*
 * Each createTool call returns a new BaseEventHandler as the tool; the internal constructor keeps
 * construction within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultEventHandlerToolFactory : IToolFactory
    {
        internal DefaultEventHandlerToolFactory()
        { }

        public Elrevia.Together.OpenAPI3.Diagram.ITool createTool()
        {
            return new BaseEventHandler();
        }
    }
}
