/*
 * Presents a name and a property array as an IInspectableObject sub-item: the name is reported as
 * the class name, the description is always empty, and the array is returned as passed.
 */
using Elrevia.Together.OpenAPI3.Inspector;

namespace Elrevia.Together.Integration.Properties
{
    /// <summary>
    /// This class is response for a sub-item in the list of properties.
    /// </summary>
    internal partial class ChildPropertyOwner : IInspectableObject
    {

        #region constructor(s) and destructor

        public ChildPropertyOwner(string Name, IProperty[] Properies)
        {
            // A null name is stored as an empty string, so the class name is never null.
            if (null == Name)
                m_Name = "";
            else
                m_Name = Name;

            m_Properties = Properies;
        }

        #endregion constructor(s) and destructor

        #region IInspectableObject Members

        public string InspectedObjectDescription
        {
            get
            {
                return "";
            }
        }

        public string InspectedObjectClassName
        {
            get
            {
                return m_Name;
            }
        }

        public IProperty[] Properties
        {
            get
            {
                return m_Properties;
            }
        }

        #endregion
    }
}
