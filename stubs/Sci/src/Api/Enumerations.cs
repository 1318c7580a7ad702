// Stand-in for the platform's source-code model enumerations (com.tormera.openapi.sci.enum).
namespace com.tormera.openapi.sci.@enum
{
	using com.tormera.openapi.sci;

	public partial interface SciObjectEnumeration : java.util.Enumeration
	{
		SciObject nextSciObject();
	}

	public partial interface SciElementEnumeration : java.util.Enumeration
	{
		SciElement nextSciElement();
	}

	public partial interface SciClassEnumeration : java.util.Enumeration
	{
		SciClass nextSciClass();
	}

	public partial interface SciNamespaceEnumeration : java.util.Enumeration
	{
		SciNamespace nextSciNamespace();
	}

	public partial interface SciAttributeEnumeration : java.util.Enumeration
	{
		SciAttribute nextSciAttribute();
	}

	public partial interface SciOperationEnumeration : java.util.Enumeration
	{
		SciOperation nextSciOperation();
	}

	public partial interface SciInheritanceEnumeration : java.util.Enumeration
	{
		SciInheritance nextSciInheritance();
	}

	public partial interface SciParameterEnumeration : SciElementEnumeration
	{
		SciParameter nextSciParameter();
	}

	public partial interface SciAccessorEnumeration : java.util.Enumeration
	{
		SciAccessor nextSciAccessor();
	}

	public partial interface SciExpressionEnumeration : java.util.Enumeration
	{
		SciExpression nextSciExpression();
	}

	public partial interface SciStatementEnumeration : java.util.Enumeration
	{
		SciStatement nextSciStatement();
	}

	public partial interface SciProjectEnumeration : java.util.Enumeration
	{
		SciProject nextSciProject();
	}

	public partial interface SciFileEnumeration : java.util.Enumeration
	{
		SciFile nextSciFile();
	}

	public partial interface SciNetAttributeEnumeration : java.util.Enumeration
	{
		SciNetAttribute nextSciNetAttribute();
	}

}
