/*
 * Resolves a simple name in a scope by trying, in order, a predefined type alias, a local variable
 * or parameter, the members of the enclosing class of kind 1, 2 or 4 through MemberLookup, and
 * finally NameResolver. A single member found by the lookup becomes a member access on this or on
 * the enclosing type, depending on whether it is an instance member.
 */
using com.elrevia.sci.csharp.resolution;
using java.util;
using com.tormera.openapi.sci;
namespace com.elrevia.sci.csharp
{
	public class SimpleNameResolver
	{
		public static Resolution resolve(string simpleName, SciScope containingScope, SciSymTable symTable)
		{
			if (simpleName == null || containingScope == null)
			{
				return new ResolutionError();
			}
			// Aliases are tried before locals and members, and only a type result (classification
			// 4) is accepted here.
			Resolution resolution = Resolver.resolveToPredefinedType(simpleName, containingScope.getProject(), containingScope);
			if (resolution != null && 4 == resolution.getClassification())
			{
				return resolution;
			}
			SciElement sciElement = Resolver.findLocalVariableOrParameter(simpleName, containingScope);
			if (sciElement != null)
			{
				return new ResolutionVariable(sciElement);
			}
			SciClass immediatelyEnclosingDeclarationOf = Resolver.getImmediatelyEnclosingDeclarationOf(containingScope);
			// Without a qualifying enclosing class, the name goes straight to NameResolver.
			if (immediatelyEnclosingDeclarationOf == null)
			{
				return NameResolver.resolve(simpleName, containingScope);
			}
			int kind = immediatelyEnclosingDeclarationOf.getKind();
			IResolvedType resolvedType = FactoryResolvedType.newResolvedType(immediatelyEnclosingDeclarationOf);
			string text = simpleName;
			MemberLookup memberLookup = new MemberLookup(text, resolvedType, containingScope.getProject());
			ArrayList arrayList = memberLookup.lookup(symTable, false);
			if (arrayList != null)
			{
				// An ambiguous lookup is an error even though it found members.
				if (memberLookup.isAmbiguous())
				{
					return new ResolutionError();
				}
				if (memberLookup.isContainsMethodGroup())
				{
					// Method groups are accepted only inside kinds 1 and 2; kind 4 gives an error.
					switch (kind)
					{
					case 1:
					case 2:
						return new ResolutionMethodGroup(arrayList);
					default:
						return new ResolutionError();
					}
				}
				else
				{
					sciElement = memberLookup.getSingleMember();
					bool flag = 1 == kind || 2 == kind;
					// In kinds 1 and 2 an instance member is reached through this. Elsewhere an
					// instance member is an error, and a non-instance member is reached through
					// the enclosing type.
					if (flag && SimpleNameResolver.isInstanceMember(sciElement))
					{
						Resolution resolution2 = ThisAccessResolver.resolve(containingScope);
						return MemberAccessResolver.resolve(resolution2, simpleName, containingScope, symTable);
					}
					if (SimpleNameResolver.isInstanceMember(sciElement))
					{
						return new ResolutionError();
					}
					Resolution resolution3 = new ResolutionType(FactoryResolvedType.newResolvedType(immediatelyEnclosingDeclarationOf));
					return MemberAccessResolver.resolve(resolution3, simpleName, containingScope, symTable);
				}
			}
			// A null lookup result falls back to NameResolver.
			return NameResolver.resolve(simpleName, containingScope);
		}
		/// <summary>
		/// An element counts as an instance member unless it is a class, has property 8, or is of
		/// kind 19 with property 12.
		/// </summary>
		private static bool isInstanceMember(SciElement element)
		{
			int num;
			if (element is SciClass || element.hasProperty(8) || (19 == element.getKind() && element.hasProperty(12)))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}
	}
}
