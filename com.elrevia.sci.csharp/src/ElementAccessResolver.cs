/*
 * Resolves an element access expression (the first operand indexed by the remaining operands) to
 * what it denotes. resolve gets the type of the first operand. An array type yields a variable of
 * its element type. Any other type has its members named "this" looked up and the types of the
 * remaining operands computed, and OverloadResolver then picks one indexer, which is wrapped
 * together with the indexed type. A missing operand, type, indexer or argument list gives a
 * ResolutionError, and both fields are set once by the constructor and read by every step.
 */
namespace com.elrevia.sci.csharp
{
	using ArrayList = java.util.ArrayList;
	using IResolvedType = com.elrevia.sci.csharp.resolution.IResolvedType;
	using Resolution = com.elrevia.sci.csharp.resolution.Resolution;
	using ResolutionError = com.elrevia.sci.csharp.resolution.ResolutionError;
	using ResolutionIndexerAccess = com.elrevia.sci.csharp.resolution.ResolutionIndexerAccess;
	using SciCompoundMember = com.tormera.openapi.sci.SciCompoundMember;
	using SciExpression = com.tormera.openapi.sci.SciExpression;
	using SciObject = com.tormera.openapi.sci.SciObject;
	using SciOperation = com.tormera.openapi.sci.SciOperation;
	using SciScope = com.tormera.openapi.sci.SciScope;
	using SciExpressionEnumeration = com.tormera.openapi.sci.@enum.SciExpressionEnumeration;

	public class ElementAccessResolver
	{
		/// <summary>
		/// Resolution kind passed to OverloadResolver so that the candidates are matched as
		/// indexers.
		/// </summary>
		private const int INDEXER_RESOLUTION = 3;

		public SciExpression elementAccessExpression; //expression containing reference to method/indexer being invoked.
		public SciScope containingScope;

		public ElementAccessResolver(SciExpression elementAccessExpression, SciScope containingScope)
		{
			this.elementAccessExpression = elementAccessExpression;
			this.containingScope = containingScope;
		}

		private ArrayList lookupIndexers(IResolvedType derivingType, SciSymTable additionalSymbols)
		{
			// Indexers are found as members named "this" on the indexed type, searched within the
			// project that owns the containing scope.
			MemberLookup memberLookup = new MemberLookup("this", derivingType, ((SciObject)containingScope).getProject());
			ArrayList result = memberLookup.lookup(additionalSymbols, false);

			return result;
		}

		//creates a list of the argument types provided within an element access expression (within [ ... ])
		private ArrayList getIndexArgumentTypes(SciExpression exp, SciSymTable additionalSymbols)
		{
			ArrayList expressionList = new ArrayList();
			SciExpressionEnumeration expressions = elementAccessExpression.operands();
			// This skip does not check hasMoreElements first; resolve has already confirmed the
			// expression has an operand. For a[i, j] the operands are a, i and j, so only i and j
			// are collected.
			expressions.nextSciExpression(); //bypasses the first element (which is the expression we're indexing on)
			while (expressions.hasMoreElements())
			{
				SciExpression theExpression = expressions.nextSciExpression();
				expressionList.add(theExpression);
			}

			return InvocationExpressionResolver.getArgumentTypeList(expressionList, containingScope, additionalSymbols);
		}

		private Resolution resolveIndexer(ArrayList memberAccessors, ArrayList argumentTypeList, SciSymTable additionalSymbols, IResolvedType indexedType)
		{
			OverloadResolver overResolver = new OverloadResolver(memberAccessors, INDEXER_RESOLUTION, argumentTypeList, additionalSymbols);
			SciOperation matchingIndexer = overResolver.resolve();

			// A null result means overload resolution chose no indexer for these argument types.
			if (matchingIndexer != null)
				return new ResolutionIndexerAccess((SciCompoundMember)matchingIndexer, indexedType);
			else
				return new ResolutionError();
		}

		/// <summary>
		/// An array element is a variable of the element type; on any other type the indexer chosen
		/// by overload resolution over the index arguments is accessed.
		/// </summary>
		public Resolution resolve(SciSymTable symTable)
		{
			SciExpressionEnumeration operands = elementAccessExpression.operands();
			if (!operands.hasMoreElements())
				return new ResolutionError();
			IResolvedType indexedType = ExpressionResolver.getExpressionType(operands.nextSciExpression(), containingScope, symTable);
			if (indexedType == null)
				return new ResolutionError();
			// Arrays are handled before any indexer lookup, so array indexing never goes through
			// overload resolution.
			if (indexedType is com.elrevia.sci.csharp.resolution.ResolvedTypeArray)
			{
				IResolvedType elementType = ((com.elrevia.sci.csharp.resolution.ResolvedTypeArray)indexedType).getElementType(symTable);
				return elementType == null ? (Resolution)new ResolutionError() : new com.elrevia.sci.csharp.resolution.ResolutionVariable(elementType);
			}
			ArrayList indexers = lookupIndexers(indexedType, symTable);
			ArrayList argumentTypes = getIndexArgumentTypes(elementAccessExpression, symTable);
			// Resolution fails when the type has no indexers or the argument types could not be
			// built.
			if (indexers == null || indexers.isEmpty() || argumentTypes == null)
				return new ResolutionError();
			return resolveIndexer(indexers, argumentTypes, symTable, indexedType);
		}
	}
}
