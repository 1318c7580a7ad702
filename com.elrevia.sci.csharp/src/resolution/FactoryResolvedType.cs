/*
 * Builds the IResolvedType for a qualified name within a project and scope, a model type, a class
 * with optional array dimensions, or the type carried by a model element. Model types are sorted
 * into void, null, array or reference-element results, and elements are first reduced to their
 * declared or return type. The resolution classes and ResolvedTypeArray call these factories
 * whenever they must turn model data into a resolved type.
 */
using System;
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class FactoryResolvedType
	{
		public static IResolvedType newResolvedType(System.String predefinedTypeQn, SciProject projectForPredefinedType, SciScope scopeFrom)
		{
			return new ResolvedTypePredefined(predefinedTypeQn, projectForPredefinedType, scopeFrom);
		}
		public static IResolvedType newResolvedType(SciType type)
		{
			// Checks run void, null, array, then fall back to a reference element, so only a type
			// that is none of the first three reaches ResolvedTypeRefElement.
			if (type.isVoid())
			{
				return newVoidType();
			}
			if (type.isNull())
			{
				return new ResolvedTypeNull();
			}
			if (type.isArray())
			{
				return new ResolvedTypeArray(type);
			}
			return new ResolvedTypeRefElement(type);
		}
		public static IResolvedType newResolvedType(SciClass classForType)
		{
			return new ResolvedTypeRefElement(classForType);
		}
		
		public static IResolvedType newResolvedType(SciClass classForType, System.String arrayDimensions)
		{
			// A null dimension string means no array, which is how
			// ResolvedTypeArray.getElementType asks for the plain class once the last rank is
			// peeled off.
			if (arrayDimensions == null)
			{
				return new ResolvedTypeRefElement(classForType);
			}
			return new ResolvedTypeArray(classForType, arrayDimensions);
		}
		
		public static IResolvedType newResolvedType(SciElement determiningElement)
		{
			SciType sciType = determineType(determiningElement);
			// Elements of a kind determineType does not handle give null here rather than a void
			// type.
			if (sciType == null)
			{
				return null;
			}
			return newResolvedType(sciType);
		}
		public static IResolvedType newArrayType(System.String nonArrayTypeReferenceText, System.String dimensions, SciScope scopeFrom)
		{
			return new ResolvedTypeArray(nonArrayTypeReferenceText, dimensions, scopeFrom);
		}
		
		public static IResolvedType newVoidType()
		{
			return new ResolvedTypeVoid();
		}
		
		private static SciType determineType(SciElement determiningElement)
		{
			SciType type = null;
			if (determiningElement is SciVariable)
			{
				type = ((SciVariable)determiningElement).getType();
			}
			else if (determiningElement is SciFunction)
			{
				type = ((SciFunction)determiningElement).getReturnType();
			}
			else if (determiningElement is SciParameter)
			{
				type = ((SciVariable)((SciParameter)determiningElement)).getType();
			}
			else if (determiningElement is SciCompoundMember)
			{
				type = ((SciCompoundMember)determiningElement).getType();
			}
			return type;
		}
	}
}
