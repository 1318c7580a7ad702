/*
 * Changes only the grid height from an integer option. Size is a value type, so a new Size that
 * keeps the current width replaces GridSize as a whole.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class GridHeightSetter : IDiagramOptionSetter
    {
        internal GridHeightSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.GridSize = new Size(diagram.GridSize.Width, cfgOpt.ValueAsInteger);
        }
    }
}
