/*
 * Declares symbol-table lookups that enumerate a class's objects, constructors and inner classes;
 * IResolvedType methods receive it as a parameter.
 */
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp
{
	// Imports:
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;
	[JavaInterface]
	public interface SciSymTable
	{
		SciObjectEnumeration classGetObjects(SciClass clazz);
		SciObjectEnumeration classGetConstructors(SciClass clazz);
		SciClassEnumeration classGetInnerClasses(SciClass clazz);
	}
}
