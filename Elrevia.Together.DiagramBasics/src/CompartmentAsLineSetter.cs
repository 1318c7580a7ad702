/*
 * Applies a boolean config option directly to the diagram's CompartmentAsLine property instead of
 * the option map; the internal constructor limits creation to this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class CompartmentAsLineSetter : IDiagramOptionSetter
    {
        internal CompartmentAsLineSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.CompartmentAsLine = cfgOpt.ValueAsBoolean;
        }
    }
}
