using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element.Node;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Core.Common;

namespace Elrevia.Together.DiagramBasics
{
    /// <summary>
    /// This setter handle "e.g. View Class Attributes" options, which false option value
    /// if true the view object should be false, if the option false the view object
    /// should be true
    /// </summary>
    public class ViewOptionSetter : IDiagramOptionSetter
    {
        /// <summary>
        /// There is no private constructor, so other instances can still be created alongside this
        /// shared one.
        /// </summary>
        private static IDiagramOptionSetter _instance;

        public static IDiagramOptionSetter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ViewOptionSetter();
                }
                return _instance;
            }
        }

        public void setOption(IDiagramService diagram, IConfigOption cfgOpt)
        {
            // The value is inverted: an option of true disables the filter of the same name, so
            // the elements are shown; false enables it and hides them. The option name must match
            // the filter category.
            diagram.DiagramVisibility.enableFilter(cfgOpt.Name, !cfgOpt.ValueAsBoolean);
        }
    }
}
