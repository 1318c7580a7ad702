/*
 * Turns page borders on or off by assigning a boolean config option to the diagram's
 * ShowPageBorders property; the internal constructor keeps creation within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class ShowPageBorderSetter : IDiagramOptionSetter
    {
        internal ShowPageBorderSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.ShowPageBorders = cfgOpt.ValueAsBoolean;
        }
    }
}
