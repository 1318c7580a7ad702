/*
 * Represents an array type in one of two forms: a model-backed form wrapping the analysis model's
 * own array type, and a textual form made of a base element, already resolved or held as reference
 * text resolved on demand in a scope, plus a dimension string such as "[][]". Methods that depend
 * on the form test the model type first and hand it to ImplicitConversions or the type factory.
 * The textual form resolves its base element through the symbol table, caches it and compares
 * dimension strings as exact text. Element types peel off one rank, and conversions need equal
 * dimensions and convertible base elements, or a reference conversion to a non-array.
 */
using System;
namespace com.elrevia.sci.csharp.resolution
{
	using com.tormera.openapi.sci;
	
	public class ResolvedTypeArray:ResolvedTypeBase
	{
		/// <summary>
		/// Textual form: the reference text of the base element, resolved in the scope below when
		/// first needed.
		/// </summary>
		private System.String nonArrayTypeReferenceText;
		private System.String dimensions;
		private SciScope nonArrayReferenceContainingScope;
		/// <summary>
		/// Resolved base element, given to a constructor or cached by getBaseElementType after
		/// resolving the text.
		/// </summary>
		private IResolvedType baseElementType;
		/// <summary>
		/// Set only by the model-backed constructor, which leaves every other field null; methods
		/// that test it first take the model's path.
		/// </summary>
		private SciType sciArrayType;
		
		public ResolvedTypeArray(IResolvedType baseElementType, System.String dimensions) : base(ResolvedTypeClassification_Fields.ARRAY)
		{
			this.nonArrayTypeReferenceText = null;
			this.nonArrayReferenceContainingScope = null;
			this.dimensions = dimensions;
			this.baseElementType = baseElementType;
		}
		
		public ResolvedTypeArray(System.String nonArrayTypeReferenceText, System.String dimensions, SciScope nonArrayReferenceContainingScope) : base(ResolvedTypeClassification_Fields.ARRAY)
		{
			this.nonArrayTypeReferenceText = nonArrayTypeReferenceText;
			this.nonArrayReferenceContainingScope = nonArrayReferenceContainingScope;
			this.dimensions = dimensions;
		}
		
		/// <summary>
		/// Wraps the class as a reference-element type at once, so no text resolution is ever
		/// needed.
		/// </summary>
		public ResolvedTypeArray(SciClass baseElementTypeRefElement, System.String dimensions) : base(ResolvedTypeClassification_Fields.ARRAY)
		{
			this.nonArrayTypeReferenceText = null;
			this.nonArrayReferenceContainingScope = null;
			this.dimensions = dimensions;
			this.baseElementType = FactoryResolvedType.newResolvedType(baseElementTypeRefElement);
		}
		public ResolvedTypeArray(SciType sciArrayType):base(ResolvedTypeClassification_Fields.ARRAY)
		{
			this.sciArrayType = sciArrayType;
		}
		/// <summary>
		/// Arrays report no qualified name, name or referenced element, and match no name,
		/// whichever form they take.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isTheSame(System.String qualifiedName)
		{
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getQn()
		{
			return null;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isClassOrInterfaceType()
		{
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isObject()
		{
			return false;
		}
		public override System.String getName()
		{
			return null;
		}
		
		/// <summary>
		/// Returns the given or cached base element, otherwise resolves the reference text through
		/// NamespaceOrTypeNameResolver; a result that is not a TYPE gives null and is not cached,
		/// so a later call tries again.
		/// </summary>
		private IResolvedType getBaseElementType(SciSymTable symTable)
		{
			if (baseElementType != null)
			{
				return baseElementType;
			}
			Resolution resolution = NamespaceOrTypeNameResolver.resolve(nonArrayTypeReferenceText, nonArrayReferenceContainingScope, symTable);
			if (resolution == null || ResolutionClassification_Fields.TYPE != resolution.getClassification())
			{
				return null;
			}
			baseElementType = ((ResolutionType) resolution).getType();
			return baseElementType;
		}
		
		/// <summary>
		/// The array reference's referenced element is taken as the base element class, so for any
		/// rank the result is the innermost element type, or null for a non-array or a missing
		/// element.
		/// </summary>
		private static SciType getBaseElementSciType(SciType sciArrayType)
		{
			if (sciArrayType == null)
			{
				return null;
			}
			if (!sciArrayType.isArray())
			{
				return null;
			}
			SciElement referencedElement = ((SciReference) sciArrayType).getReferencedElement();
			if (referencedElement == null)
			{
				return null;
			}
			return ResolvedTypeRefElement.newSciTypeFromSciClass((SciClass) referencedElement);
		}
		
		/// <summary>
		/// Peels one rank: the model-backed form uses the static overload, the textual form
		/// resolves its base element and rebuilds an array with the remaining dimensions, or
		/// returns the base element when none remain.
		/// </summary>
		public virtual IResolvedType getElementType(SciSymTable symTable)
		{
			if (sciArrayType != null)
			{
				return getElementType(this.sciArrayType);
			}
			IResolvedType elementType = this.getBaseElementType(symTable);
			if (elementType == null)
			{
				return null;
			}
			
			// For "[][]" this yields an array with "[]"; for "[]" the base element itself.
			System.String trimmedDimensions = getTrimmedDimensions(this.dimensions);
			if (trimmedDimensions == null)
			{
				return elementType;
			}
			return new ResolvedTypeArray(elementType, trimmedDimensions);
		}
		
		/// <summary>
		/// Drops everything up to and including the first ']' and keeps the rest only if it still
		/// holds a '['; "[][,]" gives "[,]", while "[]", "[,]" and text with no ']' give null.
		/// </summary>
		private static System.String getTrimmedDimensions(System.String dimensions)
		{
			
			if (dimensions == null)
			{
				return null;
			}
			int idxOfClosingBracket = dimensions.IndexOf((System.Char) ']');
			if (idxOfClosingBracket != - 1)
			{
				System.String makeSureNoMoreOpeningBracket = dimensions.Substring(idxOfClosingBracket + 1);
				if (- 1 == makeSureNoMoreOpeningBracket.IndexOf((System.Char) '['))
				{
					makeSureNoMoreOpeningBracket = null;
				}
				else
				{
					return makeSureNoMoreOpeningBracket;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Works on the model's own array type: the referenced element is the base class, and the
		/// canonical dimensions minus one rank decide between an array and the plain class.
		/// </summary>
		public static IResolvedType getElementType(SciType sciArrayType)
		{
			if (sciArrayType == null)
			{
				return null;
			}
			
			if (!sciArrayType.isArray())
			{
				return null;
			}
			
			SciElement baseElement = ((SciReference) sciArrayType).getReferencedElement();
			if (baseElement == null)
			{
				return null;
			}
			
			// Canonical dimensions "[][]" trim to "[]" and give an array of the base class; "[]"
			// trims to null and gives the class itself.
			System.String elementsDimensions = getTrimmedDimensions(getCanonicalDimensions(sciArrayType));
			return FactoryResolvedType.newResolvedType((SciClass) baseElement, elementsDimensions);
		}

		/// <summary>
		/// Keeps the canonical text from its first '[' on, so System.Int32[][] gives "[][]"; text
		/// without '[' gives null.
		/// </summary>
		private static System.String getCanonicalDimensions(SciType sciArrayType)
		{
			if (sciArrayType == null)
			{
				return null;
			}
			if (!sciArrayType.isArray())
			{
				return null;
			}
			System.String dimensions = sciArrayType.getCanonicalText();
			int idxOfFirstOpeningBracket = dimensions.IndexOf('[');
			if (idxOfFirstOpeningBracket < 0)
			{
				return null;
			}
			System.String notationForDimensions = dimensions.Remove(0,idxOfFirstOpeningBracket);
			return notationForDimensions;
		}
		
		private System.String getCanonicalDimensions()
		{
			System.String result;
			if (sciArrayType != null)
			{
				result = getCanonicalDimensions(sciArrayType);
			}
			else
			{
				result = dimensions;
			}
			return result;
		}

		/// <summary>
		/// True only for an array whose canonical dimensions equal this array's own, compared as
		/// exact text.
		/// </summary>
		private bool isDimensionsTheSame(SciType anotherType)
		{
			if (anotherType == null)
			{
				return false;
			}
			if (!anotherType.isArray())
			{
				return false;
			}

			System.String anotherCanonicalDimensions = getCanonicalDimensions(anotherType);
			if (anotherCanonicalDimensions == null)
			{
				return false;
			}
			
			System.String myCanonicalDimensions = this.getCanonicalDimensions();
			return myCanonicalDimensions.Equals(anotherCanonicalDimensions);

		}
		/// <summary>
		/// Exact string comparison, so callers must pass canonical dimension text; an array with no
		/// dimensions of its own gives false.
		/// </summary>
		public virtual bool isDimensionsTheSame(System.String anotherDimensions)
		{
			System.String r = this.getCanonicalDimensions();
			if (r == null)
			{
				return false;
			}
			return r.Equals(anotherDimensions);
		}
		/// <summary>
		/// Conversion from another array needs equal dimensions and an identity or reference
		/// conversion between the base element types. Non-arrays and a null symbol table give false.
		/// </summary>
		public override bool isImplicitConversionExistFrom(SciType typeConvertFrom, SciSymTable symTable)
		{
			if (typeConvertFrom == null)
			{
				return false;
			}
			if (!typeConvertFrom.isArray())
			{
				return false;
			}
			if (symTable == null)
			{
				return false;
			}
			// A model-backed target leaves the whole check to ImplicitConversions.
			if (sciArrayType != null)
			{
				return ImplicitConversions.isExists(typeConvertFrom, sciArrayType);
			}
			// Dimensions are compared before anything is resolved, so a rank mismatch never
			// touches the symbol table.
			if (!isDimensionsTheSame(typeConvertFrom))
			{
				return false;
			}
			IResolvedType baseElementTypeOfArray = this.getBaseElementType(symTable);
			if (baseElementTypeOfArray == null)
			{
				return false;
			}
			SciType baseElementTypeFromArray = getBaseElementSciType(typeConvertFrom);
			if (baseElementTypeFromArray == null)
			{
				return false;
			}
			return isElementConversionExist(baseElementTypeFromArray, ResolvedTypeRefElement.newSciTypeFromSciClass(baseElementTypeOfArray.getReferencedElement() as SciClass));
		}
		/// <summary>
		/// Array to non-array converts to System.Object, System.Array or System.ICloneable, matched
		/// by qualified name, or as the model's array of the same type converts by reference (to
		/// IList, IEnumerable<T>). Array to array needs equal dimensions and convertible base
		/// elements.
		/// </summary>
		public override bool isImplicitConversionExist(IResolvedType typeConvertTo, SciSymTable symTable)
		{
			// A model-backed source asks the target whether it accepts a conversion from the model
			// type, so the target's own rules decide.
			if (sciArrayType != null)
			{
				return typeConvertTo.isImplicitConversionExistFrom(sciArrayType, symTable);
			}
			
			if (!(typeConvertTo is ResolvedTypeArray))
			{
				// A target with no referenced element, and so no name to compare, gives false.
				SciElement possibleHierarchyTop = typeConvertTo.getReferencedElement();
				if (possibleHierarchyTop == null)
					return false;
				
				System.String referenceQualifiedName = possibleHierarchyTop.getQualifiedName();
				if (referenceQualifiedName.Equals("System.Object") ||
					referenceQualifiedName.Equals("System.Array") ||
					referenceQualifiedName.Equals("System.ICloneable"))
				return true;
				
				// Other targets go through the SciType overload, which builds this array as a
				// model type; a target that yields no model type gives false.
				SciType sciTypeConvTo = ResolvedTypeRefElement.newSciTypeFromSciClass(possibleHierarchyTop as SciClass);
				return sciTypeConvTo != null && this.isImplicitConversionExist(sciTypeConvTo, symTable);
			}
			ResolvedTypeArray rta = (ResolvedTypeArray) typeConvertTo;
			// A model-backed target has no element type nor its text, so its model type is checked.
			if (rta.sciArrayType != null)
			{
				return this.isImplicitConversionExist(rta.sciArrayType, symTable);
			}
			// The target's dimensions must equal this array's canonical dimensions exactly before
			// either base element is resolved.
			if (!rta.isDimensionsTheSame(this.getCanonicalDimensions()))
			{
				return false;
			}
			IResolvedType baseElement = this.getBaseElementType(symTable);
			if (baseElement == null)
			{
				return false;
			}
			IResolvedType anotherBaseElement = rta.getBaseElementType(symTable);
			if (anotherBaseElement == null)
			{
				return false;
			}
			return isElementConversionExist(ResolvedTypeRefElement.newSciTypeFromSciClass(baseElement.getReferencedElement() as SciClass), ResolvedTypeRefElement.newSciTypeFromSciClass(anotherBaseElement.getReferencedElement() as SciClass));
		}
		
		public override bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable)
		{
			if (sciArrayType != null)
			{
				return ImplicitConversions.isExists(sciArrayType, typeConvertTo);
			}
			if (!typeConvertTo.isArray())
			{
				// A non-array target is cast to a reference and read through its referenced
				// element; a null element gives false, and the same three hierarchy tops accept
				// any array.
				SciElement possibleHierarchyTop = ((SciReference) typeConvertTo).getReferencedElement();
				if (possibleHierarchyTop == null)
					return false;
				
				System.String referenceQualifiedName = possibleHierarchyTop.getQualifiedName();
				if (referenceQualifiedName.Equals("System.Object") ||
					referenceQualifiedName.Equals("System.Array") ||
					referenceQualifiedName.Equals("System.ICloneable"))
					return true;
				
				IResolvedType elementType = this.getBaseElementType(symTable);
				SciType sciElementType = elementType == null ? null : ResolvedTypeRefElement.newSciTypeFromSciClass(elementType.getReferencedElement() as SciClass);
				// Otherwise a model array reference is built in the element's project from the
				// base element and the stored dimension text, and reference conversion from it to
				// the target decides.
				return sciElementType != null && ImplicitConversions.canImplicitReferenceConversion(sciElementType.getProject().newArrayTypeReference(sciElementType, dimensions), typeConvertTo);
			}
			if (!isDimensionsTheSame(typeConvertTo))
			{
				return false;
			}
			IResolvedType baseElement = this.getBaseElementType(symTable);
			if (baseElement == null)
			{
				return false;
			}
			SciType anotherBaseElement = getBaseElementSciType(typeConvertTo);
			if (anotherBaseElement == null)
			{
				return false;
			}
			return isElementConversionExist(ResolvedTypeRefElement.newSciTypeFromSciClass(baseElement.getReferencedElement() as SciClass), anotherBaseElement);
		}
		
		/// <summary>
		/// Arrays of the same rank convert only where their base element types are the same or
		/// convert by reference, so int[] converts to no long[] nor object[]. A base element type
		/// that names no class gives false.
		/// </summary>
		private static bool isElementConversionExist(SciType fromElement, SciType toElement)
		{
			return fromElement != null && toElement != null && (ImplicitConversions.canIdentityConversion(fromElement, toElement) || ImplicitConversions.canImplicitReferenceConversion(fromElement, toElement));
		}
		
		public override SciElement getReferencedElement()
		{
			return null;
		}
		
		/// <summary>
		/// Only the model-backed form can match a model type, by equal canonical text; a textual
		/// array gives false for any t.
		/// </summary>
		public override bool isTheSame(SciType t)
		{
			return sciArrayType != null && t.getCanonicalText().Equals(sciArrayType.getCanonicalText());
		}
		
		/// <summary>
		/// None of the class, delegate, abstract, value or numeric predicates hold for an array.
		/// </summary>
		public override bool isDelegateType()
		{
			return false;
		}
		
		public override bool isClassType()
		{
			return false;
		}
		public override bool isAbstract()
		{
			return false;
		}
		public override bool isClassOrStruct()
		{
			return false;
		}
		public override bool isValueType()
		{
			return false;
		}
		public override bool isNumericType()
		{
			return false;
		}

		/// <summary>
		/// Model-backed arrays are passed to the factory as they are; textual ones pass the base
		/// element as an expression type, null when it cannot be resolved, together with their
		/// reference text and dimensions.
		/// </summary>
		public override SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			if (sciArrayType != null)
			{
				return typeFactory.newExpressionTypeArray(owner, sciArrayType);
			}
			SciType elementType = null;
			IResolvedType elementTypeAsResolved = this.getBaseElementType(symTable);
			if (elementTypeAsResolved != null)
			{
				elementType = elementTypeAsResolved.newExpressionType(owner, scope, typeFactory, symTable);
			}
			return typeFactory.newExpressionTypeArray(owner, scope, elementType, this.nonArrayTypeReferenceText, this.dimensions);
		}

		/// <summary>
		/// Mirrors newExpressionType for variable declarations, without a scope.
		/// </summary>
		public override SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			if (sciArrayType != null)
			{
				return typeFactory.newVariableTypeArray(owner, sciArrayType);
			}
			SciType elementType = null;
			IResolvedType elementTypeAsResolved = this.getBaseElementType(symTable);
			if (elementTypeAsResolved != null)
			{
				elementType = elementTypeAsResolved.newVariableType(owner, typeFactory, symTable);
			}
			return typeFactory.newVariableTypeArray(owner, elementType, this.nonArrayTypeReferenceText, this.dimensions);
		}
	}
}
