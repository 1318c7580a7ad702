/*
 * Maps a boolean config option onto the drop-shadow flag of the diagram style: true turns it on
 * and false turns it off.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class Look3DSetter : IDiagramOptionSetter
    {
        internal Look3DSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.Style.NeedDropShadow = cfgOpt.ValueAsBoolean;
        }
    }
}
