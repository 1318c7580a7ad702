/*
 * Reads a Font from the config option and passes its name, size and style to the diagram style's
 * setFontPT. FontOptionSetter, by contrast, stores the Font in the option map.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics
{
    public class DefaultFontSetter : IDiagramOptionSetter
    {
        internal DefaultFontSetter()
        { }


        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            Font newFont = cfgOpt.ValueAsFont;
            diagram.Style.setFontPT(newFont.Name, newFont.Size, newFont.Style);
        }
    }
}
