/*
 * Stores the option's Font object in the diagram's option map under the option name, unlike
 * DefaultFontSetter, which applies a font to the style. Instance lazily creates one shared object
 * and returns it afterwards.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Core.Common;

namespace Elrevia.Together.DiagramBasics
{
    public class FontOptionSetter : IDiagramOptionSetter
    {
        private static IDiagramOptionSetter _instance;

        public static IDiagramOptionSetter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FontOptionSetter();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how the value is stored.
        /// </summary>
        public virtual void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.Options.setOption(cfgOpt.Name, cfgOpt.ValueAsFont);
        }
    }
}
