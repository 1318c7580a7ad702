/*
 * Resolves a C# member access of the form object.member into a Resolution. The result says whether
 * the access names a namespace member, a type, a value, a variable, a property, an event or a
 * method group. The instance resolve first validates the expression and extracts the member name,
 * then tries to read the left side as a dotted namespace name; only when no such namespace exists
 * does it evaluate the left side as an expression. That evaluation's classification then drives
 * the static resolve, which runs a MemberLookup on the evaluated type and maps the single member
 * found, or the method group, onto a Resolution subtype. Each failed check in these methods
 * returns a ResolutionError instead of null.
 */
namespace com.elrevia.sci.csharp
{
	using System;
	using com.elrevia.sci.csharp.resolution;
	using com.ms.vjsharp.cor;
	using com.tormera.openapi.sci;
	
	public class MemberAccessResolver
	{
		
		/// <summary>
		/// The classification codes must equal the values Resolution.getClassification returns,
		/// because the static resolve switches on them directly; any other code falls to the
		/// default branch and gives an error.
		/// </summary>
		private const int CLASSIFICATION_UNKNOWN = 0;
		
		private const int CLASSIFICATION_VALUE = 1;
		
		private const int CLASSIFICATION_VARIABLE = 2;
		
		private const int CLASSIFICATION_TYPE = 4;
		
		private const int CLASSIFICATION_PROPERTY_ACCESS = 6;
		
		private const int CLASSIFICATION_INDEXER_ACCESS = 8;
		
		/// <summary>
		/// Set once by the constructor; resolve returns an error at once when this or
		/// containingScope is null.
		/// </summary>
		private com.tormera.openapi.sci.SciMemberAccessExpression memberAccessExpression;
		
		private com.tormera.openapi.sci.SciScope containingScope;
		
		/// <summary>
		/// Filled in by resolve, so this and objectExpression hold meaningful values only after a
		/// call.
		/// </summary>
		private System.String memberName;
		
		private com.tormera.openapi.sci.SciExpression objectExpression;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.tormera.openapi.sci.SciElement result;
		
		/// <summary>The type of the object expression, once resolve has evaluated it.</summary>
		public com.elrevia.sci.csharp.resolution.IResolvedType objectType;
		
		public MemberAccessResolver(com.tormera.openapi.sci.SciMemberAccessExpression memberAccessExpression, com.tormera.openapi.sci.SciScope containingScope)
		{
			this.memberAccessExpression = memberAccessExpression;
			this.containingScope = containingScope;
		}
		
		/// <summary>
		/// The steps run in a fixed order: null checks, member name, namespace attempt, then
		/// expression evaluation. objectType is assigned only on the expression path, so after a
		/// namespace hit it keeps whatever value it had before.
		/// </summary>
		public virtual com.elrevia.sci.csharp.resolution.Resolution resolve(SciSymTable symTable)
		{
			if (memberAccessExpression == null || containingScope == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			objectExpression = memberAccessExpression.getObjectExpression();
			if (objectExpression == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			memberName = getMemberName(memberAccessExpression);
			if (memberName == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			// Tried before evaluation so that a left side like System.IO is read as a namespace:
			// its name becomes "System.IO", and if the project finds that namespace the lookup is
			// handed to ImplUtils without evaluating anything.
			com.tormera.openapi.sci.SciNamespace lhsNamespace = extractNamespace(objectExpression);
			if (null != lhsNamespace)
				return ImplUtils.getAccessibleNamespaceMember(lhsNamespace, memberName, containingScope, true, ((com.tormera.openapi.sci.SciObject) objectExpression).getProject());
			
			// The left side is an ordinary expression here; its resolution supplies both the
			// static type recorded in objectType and the classification used by the static
			// resolve.
			ExpressionResolver.ExpressionEvaluationResult eResult = ExpressionResolver.evaluateExpression(objectExpression, containingScope, symTable);
			com.elrevia.sci.csharp.resolution.Resolution eResolutionResult = ExpressionResolver.ExpressionEvaluationResult.getResolutionResult(eResult);
			objectType = com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(eResolutionResult);
			return resolve(eResolutionResult, memberName, containingScope, symTable);
		}
		
		/// <summary>
		/// Maps an already evaluated left side plus an identifier onto a Resolution. Members are
		/// looked up on the left side's type including inherited ones, because declaredInTypeOnly
		/// is false; the branch taken depends on whether the left side was classified as a type or
		/// as an instance-like value.
		/// </summary>
		public static com.elrevia.sci.csharp.resolution.Resolution resolve(com.elrevia.sci.csharp.resolution.Resolution eResolutionResult, System.String identifier, com.tormera.openapi.sci.SciScope containingScope, SciSymTable symTable)
		{
			if (eResolutionResult == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			// An unknown classification is passed through unchanged, so an earlier error reaches
			// the caller without being wrapped.
			if (eResolutionResult.getClassification() == CLASSIFICATION_UNKNOWN)
				return eResolutionResult;
			
			com.elrevia.sci.csharp.resolution.IResolvedType resolvedType = com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(eResolutionResult);
			if (resolvedType == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			MemberLookup memberLookup = new MemberLookup(identifier, resolvedType, ((com.tormera.openapi.sci.SciObject) containingScope).getProject());
			java.util.ArrayList members = memberLookup.lookup(symTable, false);
			
			int kind = eResolutionResult.getClassification();
			switch (kind)
			{
				
				// Access through a type name: only nested classes, constants, static members and
				// attributes of CONSTANTS-kind classes qualify, e.g. T.Nested, T.Max, T.count.
				case CLASSIFICATION_TYPE:  
				{
					if (members != null)
					{
						if (memberLookup.isAmbiguous())
						{
							return new com.elrevia.sci.csharp.resolution.ResolutionError();
						}
						else if (memberLookup.isContainsMethodGroup())
						{
							return new com.elrevia.sci.csharp.resolution.ResolutionMethodGroup(members);
						}
						else
						{
							com.tormera.openapi.sci.SciElement member = memberLookup.getSingleMember();
							// A nested class yields a type resolution, so chains like
							// Outer.Inner.Member keep resolving from the inner type.
							if (member is com.tormera.openapi.sci.SciClass)
							{
								return new com.elrevia.sci.csharp.resolution.ResolutionType(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType((com.tormera.openapi.sci.SciClass) member));
							}
							else
							{
								int memberKind = member.getKind();
								// This test must stay ahead of the static attribute test: a
								// constant such as Max = 10 is final and not an instance member,
								// so it becomes a value, while a plain static field reaches the
								// ResolutionVariable branch below.
								if (com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE == memberKind && member.hasProperty(com.tormera.openapi.sci.SciElement_Property.FINAL) && !isInstance(member))
								{
									return new com.elrevia.sci.csharp.resolution.ResolutionValue((com.tormera.openapi.sci.SciAttribute) member);
								}
								else if (com.tormera.openapi.sci.SciElement_Kind.COMPOUND_MEMBER == memberKind && member.hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC))
								{
									return new com.elrevia.sci.csharp.resolution.ResolutionPropertyAccess((com.tormera.openapi.sci.SciCompoundMember) member);
								}
								else if (com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE == memberKind && member.hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC))
								{
									return toResolutionVariable(member);
								}
								else if (com.tormera.openapi.sci.SciElement_Kind.EVENT == memberKind && member.hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC))
								{
									// From inside the class or struct that declares it, a static
									// event modeled as an attribute is treated as a variable;
									// anywhere else, or when the enclosing declaration is neither
									// a class nor a struct, it becomes an event access.
									com.tormera.openapi.sci.SciClass containingClass = Resolver.getImmediatelyEnclosingDeclarationOf(containingScope);
									int containingClassKind = ((com.tormera.openapi.sci.SciElement) containingClass).getKind();
									
									if (com.tormera.openapi.sci.SciClass_Kind.CLASS == containingClassKind || com.tormera.openapi.sci.SciClass_Kind.STRUCT == containingClassKind)
									{
										com.tormera.openapi.sci.SciScope memberScope = ((com.tormera.openapi.sci.SciObject) member).getContainingScope();
										com.tormera.openapi.sci.SciClass memberClass = Resolver.getImmediatelyEnclosingDeclarationOf(memberScope);
										
										if (containingClass == memberClass && member is com.tormera.openapi.sci.SciAttribute)
											return toResolutionVariable(member);
									}
									
									return new com.elrevia.sci.csharp.resolution.ResolutionEventAccess(member);
								}
								// Use reclassification to declarative attributes.
								else if (isClassAttribute(member))
								{
									// Attributes declared in a CONSTANTS-kind class are reached by
									// name through the type and produce a value carrying the
									// attribute's own resolved type.
									com.tormera.openapi.sci.SciAttribute attribute = (com.tormera.openapi.sci.SciAttribute) member;
									return new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(attribute), attribute);
								}
							}
						}
					}
					// Reached when the lookup found nothing, was ambiguous, or the single member
					// fits none of the branches above.
					return new com.elrevia.sci.csharp.resolution.ResolutionError();
				}

				// Access through a value, variable, property or indexer result: only non-static
				// members qualify, and the left side's type is attached to the result.
				case CLASSIFICATION_PROPERTY_ACCESS:  
				case CLASSIFICATION_INDEXER_ACCESS:
				case CLASSIFICATION_VARIABLE:
				case CLASSIFICATION_VALUE:
				{
					if (members != null)
					{
						if (memberLookup.isAmbiguous())
						{
							return new com.elrevia.sci.csharp.resolution.ResolutionError();
						}
						
						// Use reclassification to value
						if (kind == CLASSIFICATION_PROPERTY_ACCESS || kind == CLASSIFICATION_INDEXER_ACCESS)
						{
							eResolutionResult = ExpressionResolver.reclassification(CLASSIFICATION_VALUE, eResolutionResult);
						}			

						if (memberLookup.isContainsMethodGroup())
						{
							return new com.elrevia.sci.csharp.resolution.ResolutionMethodGroup(members);
						}
						
						com.tormera.openapi.sci.SciElement member = memberLookup.getSingleMember();
						
						// Non-static compound members become property accesses bound to
						// resolvedType, the static type of the object expression.
						if (isPropertyAccessible(member))
						{
							return new com.elrevia.sci.csharp.resolution.ResolutionPropertyAccess((com.tormera.openapi.sci.SciCompoundMember) member, resolvedType);
						}
						else
						{
							// Attributes qualify only when their declaring class is a class or
							// struct; getContainingClassOf walks up the scopes to find that class.
							com.tormera.openapi.sci.SciClass containingClass = getContainingClassOf(member);
							if (isClassInstance(containingClass) && isAttributeAccessible(member))
							{
								return new com.elrevia.sci.csharp.resolution.ResolutionVariable((com.tormera.openapi.sci.SciAttribute) member, resolvedType);
							}
							else if (isStructInstance(containingClass) && isAttributeAccessible(member))
							{
								return new com.elrevia.sci.csharp.resolution.ResolutionVariable((com.tormera.openapi.sci.SciAttribute) member, resolvedType);
							}
							else if (isEventAccessible(member))
							{
								// Same rule as the static event case: from inside the declaring
								// type, an event modeled as an attribute reads as a variable.
								if (Resolver.getImmediatelyEnclosingDeclarationOf(containingScope) == containingClass && member is com.tormera.openapi.sci.SciAttribute)
									return toResolutionVariable(member);
								return new com.elrevia.sci.csharp.resolution.ResolutionEventAccess(member);
							}
						}					
					}
					break;
				}

				default:  
					break;

			}
			// Every path that breaks out of the switch, including an unmatched classification,
			// ends here.
			return new com.elrevia.sci.csharp.resolution.ResolutionError();
		}
		
		/// <summary>
		/// Tests the INSTANCE property explicitly rather than the absence of STATIC, so an element
		/// with neither property counts as not instance.
		/// </summary>
		private static bool isInstance(com.tormera.openapi.sci.SciElement member)
		{
			return member.hasProperty(com.tormera.openapi.sci.SciElement_Property.INSTANCE);
		}
		
		private static bool isClassInstance(com.tormera.openapi.sci.SciClass @class)
		{
			return (com.tormera.openapi.sci.SciElement_Kind.CLASS == ((com.tormera.openapi.sci.SciElement) @class).getKind())?true:false;
		}
		
		private static bool isStructInstance(com.tormera.openapi.sci.SciClass @class)
		{
			return (com.tormera.openapi.sci.SciElement_Kind.STRUCT == ((com.tormera.openapi.sci.SciElement) @class).getKind())?true:false;
		}
		
		/// <summary>
		/// Requires both the COMPOUND_MEMBER kind and a SciCompoundMember object because the caller
		/// casts to SciCompoundMember directly.
		/// </summary>
		private static bool isPropertyAccessible(com.tormera.openapi.sci.SciElement member)
		{
			return member.getKind() == com.tormera.openapi.sci.SciElement_Kind.COMPOUND_MEMBER && !isStatic(member) && member is com.tormera.openapi.sci.SciCompoundMember;
		}
		
		private static bool isAttributeAccessible(com.tormera.openapi.sci.SciElement member)
		{
			return (com.tormera.openapi.sci.SciElement_Kind.ATTRIBUTE == member.getKind() && !isStatic(member)?true:false);
		}
		
		private static bool isEventAccessible(com.tormera.openapi.sci.SciElement member)
		{
			return (com.tormera.openapi.sci.SciElement_Kind.EVENT == member.getKind() && !isStatic(member)?true:false);
		}
		
		private static bool isStatic(com.tormera.openapi.sci.SciElement member)
		{
			return member.hasProperty(com.tormera.openapi.sci.SciElement_Property.STATIC);
		}
		
		private static bool isClassAttribute(com.tormera.openapi.sci.SciElement member)
		{
			com.tormera.openapi.sci.SciClass enclosingClass = getContainingClassOf(member);
			
			return enclosingClass != null && enclosingClass.getKind() == com.tormera.openapi.sci.SciClass_Kind.CONSTANTS && member is com.tormera.openapi.sci.SciAttribute;
		}
		
		/// <summary>
		/// Walks outward through containing scopes until a SciClass is found, passing over scopes
		/// that are not classes; returns null when the chain ends without one.
		/// </summary>
		private static com.tormera.openapi.sci.SciClass getContainingClassOf(com.tormera.openapi.sci.SciElement member)
		{
			com.tormera.openapi.sci.SciScope declaringScope = ((com.tormera.openapi.sci.SciObject) member).getContainingScope();
			while (declaringScope != null)
			{
				if (declaringScope is com.tormera.openapi.sci.SciClass)
					return (com.tormera.openapi.sci.SciClass) declaringScope;
				declaringScope = ((com.tormera.openapi.sci.SciObject) declaringScope).getContainingScope();
			}
			return null;
		}
		
		/// <summary>
		/// Only SciAttribute members can back a ResolutionVariable; any other member gives an
		/// error.
		/// </summary>
		private static com.elrevia.sci.csharp.resolution.Resolution toResolutionVariable(com.tormera.openapi.sci.SciElement member)
		{
			if (member is com.tormera.openapi.sci.SciAttribute)
				return new com.elrevia.sci.csharp.resolution.ResolutionVariable((com.tormera.openapi.sci.SciAttribute) member);
			
			return new com.elrevia.sci.csharp.resolution.ResolutionError();
		}
		
		private bool IsSimpleName(com.tormera.openapi.sci.SciExpression expression)
		{
			return false;
		}
		
		private bool isQualifiedAlias(com.tormera.openapi.sci.SciExpression expression)
		{
			return false;
		}
		
		private bool IsAccessibleNamespace(com.tormera.openapi.sci.SciExpression expression)
		{
			return false;
		}
		
		private bool IsCheckedExpression(com.tormera.openapi.sci.SciExpression expression)
		{
			return false;
		}
		
		/// <summary>
		/// Matches only a plain reference expression whose text CSharpLanguage recognizes as a
		/// predefined type.
		/// </summary>
		private bool isPredefinedTypeReference(com.tormera.openapi.sci.SciExpression expression)
		{
			return expression is com.tormera.openapi.sci.SciReferenceExpression && CSharpLanguage.isReferenceToPredefinedType((com.tormera.openapi.sci.SciReferenceExpression) expression);
		}
		
		private bool isPredefinedType(com.tormera.openapi.sci.SciClass accessibleType)
		{
			return true;
		}
		
		/// <summary>
		/// Returns null both when the expression has no dotted-name shape and when the project has
		/// no namespace by that name; either way resolve falls back to evaluating the expression.
		/// </summary>
		private com.tormera.openapi.sci.SciNamespace extractNamespace(com.tormera.openapi.sci.SciExpression expression)
		{
			System.String name = extractNamespaceName(expression);
			if (name == null)
				return null;
			
			return getProject().findNamespace(name);
		}
		
		/// <summary>
		/// Recurses down the object side of nested member accesses and joins reference texts with
		/// dots: for A.B.C the innermost reference gives "A", then "A.B", then "A.B.C".
		/// </summary>
		private System.String extractNamespaceName(com.tormera.openapi.sci.SciExpression expression)
		{
			if (expression is com.tormera.openapi.sci.SciReferenceExpression)
			{
				return getReferenceName((com.tormera.openapi.sci.SciReferenceExpression) expression);
			}
			else if (expression is com.tormera.openapi.sci.SciMemberAccessExpression)
			{
				com.tormera.openapi.sci.SciMemberAccessExpression memberAccessExpression = (com.tormera.openapi.sci.SciMemberAccessExpression) expression;
				return extractNamespaceName(memberAccessExpression.getObjectExpression()) + "." + getMemberName(memberAccessExpression);
			}
			return null;
		}
		
		/// <summary>
		/// Only a reference expression on the member side yields a name; any other member
		/// expression, or a null argument, gives null, which resolve turns into an error.
		/// </summary>
		private System.String getMemberName(com.tormera.openapi.sci.SciMemberAccessExpression memberAccessExpression)
		{
			System.String memberName = null;
			if (memberAccessExpression != null)
			{
				com.tormera.openapi.sci.SciExpression nameExpression = memberAccessExpression.getMemberExpression();
				if (nameExpression is com.tormera.openapi.sci.SciReferenceExpression)
				{
					memberName = getReferenceName((com.tormera.openapi.sci.SciReferenceExpression) nameExpression);
				}
			}
			return memberName;
		}
		
		private System.String getReferenceName(com.tormera.openapi.sci.SciReferenceExpression reference)
		{
			if (reference == null)
				return null;
			else
				return ((com.tormera.openapi.sci.SciReference) reference).getReferenceText();
		}
		
		/// <summary>
		/// Depends on containingScope, so it works only when the constructor received a non-null
		/// scope.
		/// </summary>
		private com.tormera.openapi.sci.SciProject getProject()
		{
			return ((com.tormera.openapi.sci.SciObject) containingScope).getProject();
		}
	}
}
