// Stands in for the platform's metaclass name constants of classes, components and constructors,
// and Enumeration.nextElement on the model's entity enumerations, as the XMI exchange (XMIExchange) uses them.
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class Class
	{
		public const string COMPONENT = "Component";
		public const string SUBSYSTEM = "Subsystem";
	}

	public partial class Constructor
	{
		public const string UNIQUENAME = "Constructor";
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	public static partial class EnumerationExtensions
	{
		public static object nextElement(this EntityEnumeration enumeration)
		{
			return enumeration.next();
		}
	}
}
