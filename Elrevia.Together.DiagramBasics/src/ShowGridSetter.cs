/*
 * Turns grid display on or off by assigning a boolean config option to the diagram's ShowGrid
 * property; the internal constructor keeps creation within this assembly.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class ShowGridSetter : IDiagramOptionSetter
    {
        internal ShowGridSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.ShowGrid = cfgOpt.ValueAsBoolean;
        }
    }
}
