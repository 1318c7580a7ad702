/*
 * Stores a config option in the diagram's option map under the option's own name, with the value
 * read as an integer. The Instance property creates one shared object on first access and returns
 * it afterwards.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Core.Common;

namespace Elrevia.Together.DiagramBasics
{
    public class IntegerOptionSetter : IDiagramOptionSetter
    {
        private static IDiagramOptionSetter _instance;

        public static IDiagramOptionSetter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IntegerOptionSetter();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how the value is stored.
        /// </summary>
        public virtual void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            diagram.Options.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
        }
    }
}
