/*
 * Holds the owner's name and the array of its child properties.
 */
using Elrevia.Together.OpenAPI3.Inspector;

namespace Elrevia.Together.Integration.Properties
{
    internal partial class ChildPropertyOwner
    {
        private string m_Name;
        private IProperty[] m_Properties;
    }
}
