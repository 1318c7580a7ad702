// Stands in for the platform's common base of the model's enumerations (entities, properties,
// reference collections), as the XMI exchange (XMIExchange) walks them.
namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	public partial interface Enumeration
	{
		bool hasMoreElements();
	}

	public partial interface EntityEnumeration : Enumeration
	{
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	public partial interface PropertyEnumeration : Enumeration
	{
	}

	public partial interface ReferenceEnumeration : Enumeration
	{
	}

	public partial interface ReferenceCollectionEnumeration : Enumeration
	{
	}
}
