/*
 * Maps an object element to a new ObjectShape and fills the shape from the element's entity
 * properties. It builds a display name from the object's name and its instantiated type, then
 * copies the stereotype, state, persistence, multiple instance and active values under the same
 * keys.
 */
using System;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Uml;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
    public class ObjectViewmap : BaseViewmap
    {
        #region Constructor

        public ObjectViewmap()
            : base()
        {
        }

        #endregion

        #region Protected methods


        protected override IElementShape createShape(IDiagramElement diagel)
        {
            return new ObjectShape();
        }

        protected override void updateCustomProperties(
            IElementShape shape,
            IDiagramElement diagel)
        {
            shape.setPropertyValue("$name", this.getName(diagel));
            // Values are copied as read, so a missing property is passed on as whatever
            // getEntityProperty returned.
            string stereo = diagel.getEntityProperty("@stereotype");
            shape.setPropertyValue("@stereotype", stereo);
            string state = diagel.getEntityProperty("$state");
            shape.setPropertyValue("$state", state);
            string persist = diagel.getEntityProperty("$persistence");
            shape.setPropertyValue("$persistence", persist);
            string multInst = diagel.getEntityProperty("$multiple_instance");
            shape.setPropertyValue("$multiple_instance", multInst);
            string active = diagel.getEntityProperty("$active");
            shape.setPropertyValue("$active", active);
        }
        
        private string getName(IDiagramElement diagel)
        {
            System.Text.StringBuilder displayName = new System.Text.StringBuilder();
            string mName = diagel.getEntityProperty("$name");
            string inst = diagel.getEntityProperty("Instantiates");

            // A null name appends nothing, so an object with only a type shows as :Order.
            displayName.Append(mName);
            // A blank or whitespace-only Instantiates is skipped, so the name stands alone; for
            // example, name order with Instantiates Order gives order:Order.
            if ((inst != null) && (inst.Trim().Length != 0))
            {
                displayName.Append(":");
                displayName.Append(inst);
            }
            return displayName.ToString();
        }
        
        #endregion
    }
}
