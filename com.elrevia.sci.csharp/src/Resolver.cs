/*
 * Helpers, mostly static, that walk the scope chain outward to find what encloses a position: the
 * nearest class, namespace, namespace declaration or element, whether the position is in a static
 * member, and the local variable or parameter a name denotes. Type names are split by the nested
 * ArrayTypeName into a base name and bracket dimensions. The base name is resolved through
 * NamespaceOrTypeNameResolver, and the result is wrapped in ResolvedTypeArray when dimensions are
 * present. Predefined aliases go through CSharpLanguage to a qualified name and then to a class
 * the project knows. Most walks stop at the first match, so inner scopes shadow outer ones.
 */
using java.util;
using com.ms.vjsharp.lang;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci.@enum;
using com.tormera.openapi.sci;
namespace com.elrevia.sci.csharp
{
	public class Resolver
	{
		/// <summary>
		/// Splits a type name at its first '[' into the part before it and a string made only of
		/// the '[', ',' and ']' characters after it; anything else, such as spaces, is dropped.
		/// Example: "Foo[ , ][]" gives "Foo" and "[,][]". A name with no '[' gives itself and null
		/// dimensions.
		/// </summary>
		private class ArrayTypeName
		{
			private readonly char openBracket;

			private readonly char closeBracket;

			private readonly char comma;

			public string typeName;

			public string noArrayTypeName;

			public string arrayDimensions;

			public ArrayTypeName(string typeName)
			{
				this.openBracket = '[';
				this.closeBracket = ']';
				this.comma = ',';
				this.typeName = typeName;
				this.splitTypeName();
			}
			public virtual string getNoArrayTypeName()
			{
				return this.noArrayTypeName;
			}
			public virtual string getArrayDimensions()
			{
				return this.arrayDimensions;
			}
			private void splitTypeName()
			{
				// The split runs only once; a non-null noArrayTypeName marks it as done.
				if (this.noArrayTypeName != null)
				{
					return;
				}
				// 91 is the character code of '['.
				int num = StringImpl.indexOf(this.typeName, 91);
				if (- 1 == num)
				{
					this.noArrayTypeName = this.typeName;
					this.arrayDimensions = null;
					return;
				}
				this.noArrayTypeName = this.typeName.Substring(0, num);
				this.arrayDimensions = "";
				char[] array = StringImpl.toCharArray(this.typeName);
				for (int i = num; i < StringImpl.length(this.typeName); i++)
				{
					char c = array[i];
					if (c == '[' || c == ']' || c == ',')
					{
                        this.arrayDimensions = this.arrayDimensions+c;
					}
				}
			}
		}
		private static SciLanguageHelper languageHelper;

		private static string cachedName;

		private SciTypeFactory typeFactory;

		/// <summary>
		/// Falls back to the project's root namespace when no namespace declaration encloses the
		/// scope within its file.
		/// </summary>
		public static SciNamespace getContainingNamespaceOf(SciScope scope)
		{
			SciNamespaceDeclaration containingNamespaceDeclarationOf = Resolver.getContainingNamespaceDeclarationOf(scope);
			return (containingNamespaceDeclarationOf != null) ? containingNamespaceDeclarationOf.getNamespace() : scope.getProject().getRootNamespace();
		}
		private Resolver(SciTypeFactory typeFactory)
		{
			this.typeFactory = typeFactory;
		}
		/// <summary>
		/// Scans only the scope's own objects, not enclosing scopes, and keeps the order of the
		/// enumeration.
		/// </summary>
		public static ArrayList getDirectivesFrom(SciScope scope)
		{
			ArrayList arrayList = new ArrayList();
			SciObjectEnumeration sciObjectEnumeration = scope.objects();
			while (((java.util.Enumeration)sciObjectEnumeration).hasMoreElements())
			{
				SciObject sciObject = sciObjectEnumeration.nextSciObject();
				if (sciObject is SciDirective)
				{
					arrayList.add(sciObject);
				}
			}
			return arrayList;
		}
		/// <summary>
		/// Returns the first element whose name matches, consuming the enumeration up to that
		/// point. Returns null for a null name, a null enumeration or no match.
		/// </summary>
		private static SciElement findElementByName(string name, SciElementEnumeration elements)
		{
			if (name == null || elements == null)
			{
				return null;
			}
			while (((java.util.Enumeration)elements).hasMoreElements())
			{
				SciElement sciElement = elements.nextSciElement();
				if (Resolver.isNameEquals(name, sciElement))
				{
					return sciElement;
				}
			}
			return null;
		}
		/// <summary>
		/// A null element never matches.
		/// </summary>
		public static bool isNameEquals(string name, SciElement element)
		{
			int num;
			if (element == null || !StringImpl.equals(name, element.getName()))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}
		/// <summary>
		/// Only code blocks and statements count as local, and findLocalVariableOrParameter stops
		/// at the first scope that is neither.
		/// </summary>
		private static bool isLocalScope(SciScope scope)
		{
			int num;
			if (!(scope is SciCodeBlock) && !(scope is SciStatement))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}
		public static SciVariable findParameter(SciFunction ownerFunction, string paramName)
		{
			SciParameterList parameterList = ownerFunction.getParameterList();
			SciElementEnumeration sciElementEnumeration = parameterList.parameters();
			SciVariable sciVariable = (SciVariable)Resolver.findElementByName(paramName, sciElementEnumeration);
			return sciVariable;
		}
		/// <summary>
		/// Searches outward through local scopes only. At each code block it first tries the
		/// owner's parameters: a function's parameter list, a catch block's parameter, or an
		/// accessor's own parameter followed by its containing function's parameters. It then
		/// checks variables declared in the scope itself before moving out, so the nearest
		/// declaration wins. Returns null once a non-local scope is reached.
		/// </summary>
		public static SciVariable findLocalVariableOrParameter(string identifier, SciScope scope)
		{
			SciVariable sciVariable = null;
			while (Resolver.isLocalScope(scope))
			{
				if (scope is SciCodeBlock)
				{
					SciCodeBlock sciCodeBlock = (SciCodeBlock)scope;
					SciObject sciObject = sciCodeBlock.getOwner();
					if (sciObject is SciFunction)
					{
						sciVariable = Resolver.findParameter((SciFunction)sciObject, identifier);
						if (sciVariable != null)
						{
							return sciVariable;
						}
					}
					else
					{
						if (sciObject is SciCatchBlockStatement)
						{
							SciCatchBlockStatement sciCatchBlockStatement = (SciCatchBlockStatement)sciObject;
							sciVariable = sciCatchBlockStatement.getParameter();
							if (sciVariable != null && Resolver.isNameEquals(identifier, sciVariable))
							{
								return sciVariable;
							}
						}
						else
						{
							if (sciObject is SciAccessor)
							{
								SciAccessor sciAccessor = (SciAccessor)sciObject;
								sciVariable = sciAccessor.getParameter();
								// An accessor with no parameter gives null here, which
								// isNameEquals treats as no match.
								if (Resolver.isNameEquals(identifier, sciVariable))
								{
									return sciVariable;
								}
								SciCompoundMember containingMember = ((SciAccessor)sciObject).getContainingMember();
								if (containingMember is SciFunction)
								{
									sciVariable = Resolver.findParameter((SciFunction)containingMember, identifier);
									if (sciVariable != null)
									{
										return sciVariable;
									}
								}
							}
						}
					}
				}
				SciElementEnumeration sciElementEnumeration = scope.declaredElements();
				while (((java.util.Enumeration)sciElementEnumeration).hasMoreElements())
				{
					SciElement sciElement = sciElementEnumeration.nextSciElement();
					if (sciElement is SciVariable)
					{
						sciVariable = (SciVariable)sciElement;
						if (Resolver.isNameEquals(identifier, sciVariable))
						{
							return sciVariable;
						}
					}
				}
				scope = scope.getContainingScope();
			}
			return null;
		}
		/// <summary>
		/// Returns null unless the name resolves with classification 4. In that case the resolved
		/// type builds the variable's type through the type factory.
		/// </summary>
		private SciType resolveVariableType(string typeName, SciVariable variable, SciSymTable symTable)
		{
			Resolution resolution = NamespaceOrTypeNameResolver.resolve(typeName, variable.getContainingScope(), symTable);
			if (4 != resolution.getClassification())
			{
				return null;
			}
			return ((ResolutionType)resolution).getType().newVariableType(variable, this.typeFactory, symTable);
		}
		/// <summary>
		/// Only classes of kind 1, 2 or 4 qualify. For any other kind this returns null instead of
		/// looking further out.
		/// </summary>
		public static SciClass getImmediatelyEnclosingDeclarationOf(SciScope containingScope)
		{
			SciClass sciClass = Resolver.getImmediatelyEnclosingClassOf(containingScope);
			if (sciClass == null)
			{
				return null;
			}
			switch (sciClass.getKind())
			{
			case 1:
			case 2:
			case 4:
				return sciClass;
			default:
				return null;
			}
		}
		/// <summary>
		/// The scope must not be null on entry, because the loop reads its containing scope before
		/// testing for null.
		/// </summary>
		public static SciClass getImmediatelyEnclosingClassOf(SciScope scope)
		{
			do
			{
				if (scope is SciClass)
				{
					return (SciClass)scope;
				}
				scope = scope.getContainingScope();
			}
			while (scope != null);
			return null;
		}
		/// <summary>
		/// Whichever is met first decides: a class gives its containing namespace, and a namespace
		/// declaration gives its namespace. With neither, the project's root namespace is returned.
		/// </summary>
		public static SciNamespace getImmediatelyEnclosingNamespaceOf(SciScope scope)
		{
			SciScope current = scope;
			do
			{
				if (current is SciClass)
				{
					return ((SciClass)current).getContainingNamespace();
				}
				if (current is SciNamespaceDeclaration)
				{
					return ((SciNamespaceDeclaration)current).getNamespace();
				}
				current = current.getContainingScope();
			}
			while (current != null);
			return scope.getProject().getRootNamespace();
		}
		/// <summary>
		/// Climbs from the declaration enclosing the class through the outer declarations,
		/// returning the first whose namespace is the given object by reference. Returns null if
		/// the class has no enclosing declaration.
		/// </summary>
		public static SciNamespaceDeclaration getNamespaceDeclarationForClass(SciNamespace @namespace, SciClass clazz)
		{
			SciNamespaceDeclaration containingNamespaceDeclarationOf = Resolver.getContainingNamespaceDeclarationOf(clazz);
			if (containingNamespaceDeclarationOf == null)
			{
				return null;
			}
			SciNamespaceDeclaration sciNamespaceDeclaration;
			while (true)
			{
				if (containingNamespaceDeclarationOf.getNamespace() == @namespace)
				{
					return containingNamespaceDeclarationOf;
				}
				sciNamespaceDeclaration = Resolver.getContainingNamespaceDeclarationOf(containingNamespaceDeclarationOf.getContainingScope());
				containingNamespaceDeclarationOf = sciNamespaceDeclaration;
				if (sciNamespaceDeclaration == null)
				{
					break;
				}
			}
			return null;
		}
		/// <summary>
		/// The search stops at the enclosing file and returns null there.
		/// </summary>
		public static SciNamespaceDeclaration getContainingNamespaceDeclarationOf(SciScope scope)
		{
			do
			{
				if (scope is SciFile)
				{
					return null;
				}
				if (scope is SciNamespaceDeclaration)
				{
					return (SciNamespaceDeclaration)scope;
				}
				scope = scope.getContainingScope();
			}
			while (scope != null);
			return null;
		}
		/// <summary>
		/// The first code block owned by a function or accessor decides, by property 8 on the
		/// function or on the accessor's containing member. Blocks with other owners are passed
		/// over, and the result is false if none is found.
		/// </summary>
		private bool isInStaticMember(SciScope scope)
		{
			do
			{
				if (scope is SciCodeBlock)
				{
					SciCodeBlock sciCodeBlock = (SciCodeBlock)scope;
					SciObject sciObject = sciCodeBlock.getOwner();
					if (sciObject is SciFunction)
					{
						SciFunction sciFunction = (SciFunction)sciObject;
						return sciFunction.hasProperty(8);
					}
					if (sciObject is SciAccessor)
					{
						SciAccessor sciAccessor = (SciAccessor)sciObject;
						SciCompoundMember containingMember = sciAccessor.getContainingMember();
						return containingMember.hasProperty(8);
					}
				}
				scope = scope.getContainingScope();
			}
			while (scope != null);
			return false;
		}
		/// <summary>
		/// Returns null when ExpressionResolver yields no result.
		/// </summary>
		private SciElement evaluateReferencedElement(SciReferenceExpression expression, SciScope scope, SciExpressionList arguments, SciSymTable symTable)
		{
			ExpressionResolver.ExpressionEvaluationResult expressionEvaluationResult = ExpressionResolver.evaluateExpression(expression, scope, symTable);
			if (expressionEvaluationResult == null)
			{
				return null;
			}
			return expressionEvaluationResult.getReferencedElement();
		}
		/// <summary>
		/// The type a (possibly qualified, possibly array) type name denotes in the scope, such as
		/// "int", "System.Text.StringBuilder" or "Foo[,]"; null when the name does not denote a type.
		/// </summary>
		public static IResolvedType resolveTypeName(string typeName, SciScope scope, SciSymTable symTable)
		{
			if (typeName == null || scope == null)
			{
				return null;
			}
			// Only the base name is resolved; the dimensions are applied afterwards.
			ArrayTypeName name = new ArrayTypeName(typeName);
			Resolution resolution = NamespaceOrTypeNameResolver.resolve(name.getNoArrayTypeName(), scope, symTable);
			if (resolution == null || Resolution.TYPE != resolution.getClassification())
			{
				return null;
			}
			IResolvedType type = ((ResolutionType)resolution).getType();
			if (name.getArrayDimensions() == null)
			{
				return type;
			}
			// The dimensions string, such as "[,][]", is passed unchanged to the array type.
			return new ResolvedTypeArray(type, name.getArrayDimensions());
		}
		/// <summary>
		/// A C# alias of a predefined type ("int", "string", ...) as a type resolution; null for any
		/// other name.
		/// </summary>
		public static Resolution resolveToPredefinedType(string name, SciProject project, SciScope scope)
		{
			string qualifiedName = CSharpLanguage.getAliasedTypeQualifiedName(name);
			if (qualifiedName == null)
			{
				return null;
			}
			return Resolver.resolveQaulifiedToPredefinedType(qualifiedName, project, scope);
		}
		/// <summary>
		/// A predefined type by its qualified name ("System.Int32") as a type resolution; an error
		/// when the project does not know the class.
		/// </summary>
		public static Resolution resolveQaulifiedToPredefinedType(string qualifiedName, SciProject project, SciScope scope)
		{
			// The project must know the class before a resolved type is built for the name.
			if (Resolver.resolveQaulifiedToPredefinedTypeClass(qualifiedName, project) == null)
			{
				return new ResolutionError();
			}
			return new ResolutionType(FactoryResolvedType.newResolvedType(qualifiedName, project, scope));
		}
		public static SciClass resolveQaulifiedToPredefinedTypeClass(string qualifiedName, SciProject project)
		{
			// Returns null for a null name or a null project.
			if (qualifiedName == null || project == null)
			{
				return null;
			}
			return project.findKnownClass(qualifiedName);
		}
		/// <summary>
		/// The nearest element (function, accessor, class, namespace) among the scope and the scopes
		/// around it.
		/// </summary>
		public static SciElement getImmediatelyEnclosingElementOf(SciScope scope)
		{
			while (scope != null && !(scope is SciElement))
			{
				scope = scope.getContainingScope();
			}
			// Returns null when no scope up the chain is an element, because the loop then ends on
			// null.
			return (SciElement)scope;
		}
	}
}
