/*
 * Resolves a function-call expression to a resolution for its result: a value with its type,
 * nothing for a void return, or an error. resolve picks a path by context: a call inside a new
 * expression resolves the named type and its constructors, a call owned by a function is taken as
 * a this or base constructor initializer, and any other call resolves its callee as a member
 * access or a simple name. Resolving the callee sets delegateDeterminingElement when it names a
 * variable, or operationRefersTo when overload resolution picks a method from a group.
 * determinReturnType reads these fields, so it must run after resolveWithInExpression, and
 * objectType from a member access takes part in mapping the return type.
 */
using System;
using System.Collections;
using com.elrevia.sci.csharp.resolution;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;
namespace com.elrevia.sci.csharp
{
    public class InvocationExpressionResolver : Object
    {
        private com.tormera.openapi.sci.SciFunctionCallExpression invocationExpression;
        private com.tormera.openapi.sci.SciScope containingScope;
        /// <summary>
        /// Set when the callee resolves to a variable; a non-null value alone makes
        /// isDelegateInvocation true, and setInvocationList clears it when the arguments do not fit
        /// the delegate.
        /// </summary>
        private com.tormera.openapi.sci.SciVariable delegateDeterminingElement = null;
        /// <summary>
        /// The method or constructor chosen by overload resolution; determinReturnType and
        /// getDeterminingElement use it only while no delegate variable is set.
        /// </summary>
        private com.tormera.openapi.sci.SciOperation operationRefersTo = null;
        // The type of the object a member access called is made on (list in list.ToArray()).
        private IResolvedType objectType = null;
        /// <summary>
        /// Passed on unchanged to every resolver and argument-type lookup this class calls.
        /// </summary>
        private SciSymTable symTable;

        public InvocationExpressionResolver(com.tormera.openapi.sci.SciFunctionCallExpression invocationExpression, com.tormera.openapi.sci.SciScope containingScope, SciSymTable symTable)
        {
            this.invocationExpression = invocationExpression;
            this.containingScope = containingScope;
            this.symTable = symTable;
        }

        /// <summary>
        /// Only a parent that is a new expression with kind 20 counts, so a call merely nested
        /// deeper in a new expression does not take the object-creation path.
        /// </summary>
        private bool isPartOfObjectCreationExpression()
        {
            com.tormera.openapi.sci.SciExpression parent = invocationExpression.getParent();
            return (parent is com.tormera.openapi.sci.SciNewExpression && 20 == parent.getKind());
        }

        /// <summary>
        /// The callee's reference text is resolved as a namespace-or-type name in the callee's own
        /// scope; any classification other than 4 gives an error before the cast to ResolutionType.
        /// </summary>
        private Resolution resolveObjectCreation()
        {
            com.tormera.openapi.sci.SciReferenceExpression ctor = (com.tormera.openapi.sci.SciReferenceExpression) invocationExpression.getFunction();
            System.String typeName = ctor.getReferenceText();
            Resolution resolution = NamespaceOrTypeNameResolver.resolve(typeName, ctor.getContainingScope(), this.symTable);
            if (4 != resolution.getClassification())
                return new ResolutionError();
            ResolutionType rtype = (ResolutionType) resolution;
            Resolution created = resolveConstructor(rtype);
            // A generic class created with type arguments (new List<int>()) has the type the new expression gives.
            com.tormera.openapi.sci.SciType type = invocationExpression.getParent().getType();
            // Only a value result is retyped, and it keeps the determining element of the
            // constructor result; a null parent type or a non-value result is returned as it is.
            return created is ResolutionValue && type != null ? new ResolutionValue(FactoryResolvedType.newResolvedType(type), ((ResolutionValue) created).getDeterminingElement()) : created;
        }

        /// <summary>
        /// A call whose owner is a function, rather than an enclosing expression, is sent down the
        /// constructor-initializer path by resolve.
        /// </summary>
        private bool isPartOfExpressionStatement()
        {
            return invocationExpression.getOwner() is com.tormera.openapi.sci.SciFunction;
        }

        /// <summary>
        /// Only the names this and base are handled, and any other name gives an error. With this,
        /// the containing class's own constructors are used; with base, the first entry of the
        /// class's extends list is taken as the base class. A missing owning operation, containing
        /// class, extends list, entry or referenced class gives an error at that step.
        /// </summary>
        private Resolution resolveConstructorInitializer()
        {
            com.tormera.openapi.sci.SciObject expressionOf = invocationExpression.getOwner();
            if (!(expressionOf is com.tormera.openapi.sci.SciOperation))
                return new ResolutionError();
            com.tormera.openapi.sci.SciExpression function = invocationExpression.getFunction();
            if (!(function is com.tormera.openapi.sci.SciReference))
                return new ResolutionError();
            System.String functionName = ((com.tormera.openapi.sci.SciReference) function).getReferenceText();
            com.tormera.openapi.sci.SciOperation currentOperation = (com.tormera.openapi.sci.SciOperation) expressionOf;
            ResolutionType resolution;
            if (functionName.Equals("this"))
            {
                com.tormera.openapi.sci.SciClass member = currentOperation.getContainingClass();
                if (member == null)
                    return new ResolutionError();
                resolution = new ResolutionType(FactoryResolvedType.newResolvedType(member));
            }
            else if (functionName.Equals("base"))
            {
                com.tormera.openapi.sci.SciClass member = currentOperation.getContainingClass();
                if (member == null)
                    return new ResolutionError();
                com.tormera.openapi.sci.SciInheritanceList classifies = member.getExtendsList();
                com.tormera.openapi.sci.@enum.SciInheritanceEnumeration classifiers;
                if (classifies == null || ((classifiers = classifies.inheritances()) == null))
                    return new ResolutionError();
                if (!classifiers.hasMoreElements())
                    return new ResolutionError();
                com.tormera.openapi.sci.SciInheritance inheritance = (com.tormera.openapi.sci.SciInheritance) classifiers.nextSciInheritance();
                if (inheritance == null)
                    return new ResolutionError();
                com.tormera.openapi.sci.SciClass baseType = (com.tormera.openapi.sci.SciClass) ((com.tormera.openapi.sci.SciReference) inheritance).getReferencedElement();
                if (baseType == null)
                    return new ResolutionError();
                resolution = new ResolutionType(FactoryResolvedType.newResolvedType(baseType));
            }
            else
            {
                return new ResolutionError();
            }
            return resolveConstructor(resolution);
        }

        /// <summary>
        /// Constructors are looked up by the type's name; a null list, or a lookup without a method
        /// group, gives an error. For a delegate type, the group's single method becomes the
        /// value's determining element without overload resolution. Otherwise overload resolution
        /// against the call's arguments sets operationRefersTo, and determinReturnType builds the
        /// result from that constructor.
        /// </summary>
        private Resolution resolveConstructor(ResolutionType classifier)
        {
            com.elrevia.sci.csharp.resolution.IResolvedType type = classifier.getType();
            System.String typeName = type.getName();
            MemberLookup memberLookup = new MemberLookup(typeName, type, invocationExpression.getProject());
            java.util.ArrayList methodGrop = memberLookup.lookupConstructors(symTable);
            if (methodGrop == null)
                return new ResolutionError();
            if (!memberLookup.isContainsMethodGroup())
                return new ResolutionError();
            ResolutionMethodGroup resolution = new ResolutionMethodGroup(methodGrop);
            if (type.isDelegateType())
                return new ResolutionValue(type, (com.tormera.openapi.sci.SciElement) resolution.getSignleMethod());
            if (resolveWithInExpression((Resolution) resolution, symTable))
                return determinReturnType();
            return new ResolutionError();
        }

        /// <summary>
        /// The object-creation test runs first, so a call directly under a new expression is never
        /// treated as a constructor initializer. On the other paths, a callee that names a variable
        /// must also pass setInvocationList's argument check. A callee of any other expression
        /// kind, or one that resolves to neither a variable nor a chosen overload, gives an error.
        /// </summary>
        public virtual Resolution resolve()
        {
            if (isPartOfObjectCreationExpression())
                return resolveObjectCreation();
            if (isPartOfExpressionStatement())
                return resolveConstructorInitializer();
            com.tormera.openapi.sci.SciExpression function = invocationExpression.getFunction();
            if (function is com.tormera.openapi.sci.SciMemberAccessExpression)
            {
                com.tormera.openapi.sci.SciMemberAccessExpression rightEx1 = (com.tormera.openapi.sci.SciMemberAccessExpression) function;
                if (resolveWithInExpression(rightEx1))
                {
                    if (isDelegateInvocation() && !setInvocationList(symTable))
                        return new ResolutionError();
                    return determinReturnType();
                }
            }
            else if (function is com.tormera.openapi.sci.SciReferenceExpression)
            {
                com.tormera.openapi.sci.SciReferenceExpression rightEx2 = (com.tormera.openapi.sci.SciReferenceExpression) function;
                System.String functionName = ((com.tormera.openapi.sci.SciReference) rightEx2).getReferenceText();
                if (resolveWithInExpression(functionName, symTable))
                {
                    if (isDelegateInvocation() && !setInvocationList(symTable))
                        return new ResolutionError();
                    return determinReturnType();
                }
            }
            return new ResolutionError();
        }

        /// <summary>
        /// A delegate variable takes precedence over a chosen method. The declared return type is
        /// passed to typeArgumentFor with the variable's resolved type and the delegate, or with
        /// objectType and the method's containing class; objectType is null for simple-name calls.
        /// A void result becomes ResolutionNothing and a missing return type an error.
        /// </summary>
        private Resolution determinReturnType()
        {
            com.tormera.openapi.sci.SciType returnType = null;
            if (isDelegateInvocation())
            {
                com.tormera.openapi.sci.SciDelegate rightEx1 = getInvocationDelegateType(delegateDeterminingElement);
                returnType = ResolvedTypeRefElement.typeArgumentFor(FactoryResolvedType.newResolvedType(delegateDeterminingElement.getType()), rightEx1.getReturnType(), rightEx1);
            }
            else if (operationRefersTo != null)
            {
                returnType = ResolvedTypeRefElement.typeArgumentFor(objectType, ((com.tormera.openapi.sci.SciFunction) operationRefersTo).getReturnType(), operationRefersTo.getContainingClass());
            }
            if (returnType != null)
            {
                if (CSharpLanguage.isVoidType(returnType))
                    return new ResolutionNothing(getDeterminingElement());
                return new ResolutionValue(FactoryResolvedType.newResolvedType(returnType), getDeterminingElement());
            }
            return new ResolutionError();
        }

        /// <summary>
        /// On failure the delegate variable is dropped, so isDelegateInvocation turns false and
        /// getDeterminingElement falls back to operationRefersTo.
        /// </summary>
        private bool setInvocationList(SciSymTable symTable)
        {
            if (setInvocationListMethod(symTable))
                return true;
            delegateDeterminingElement = null;
            return false;
        }

        /// <summary>
        /// A null enumeration yields an empty list, not null.
        /// </summary>
        private java.util.ArrayList enumerationToList(java.util.Enumeration enumeration)
        {
            java.util.ArrayList list = new java.util.ArrayList();
            if (enumeration != null)
            {
                while (enumeration.hasMoreElements())
                {
                    list.add(enumeration.nextElement());
                }
            }
            return list;
        }

        /// <summary>
        /// Checks the call's arguments against the delegate's parameters and fails at once if the
        /// variable's type is not a delegate.
        /// </summary>
        private bool setInvocationListMethod(SciSymTable symTable)
        {
            com.tormera.openapi.sci.SciDelegate delegat = getInvocationDelegateType(delegateDeterminingElement);
            if (delegat == null)
                return false;
            java.util.ArrayList delegateParameter = enumerationToList((java.util.Enumeration) delegat.getParameterList().parameters());
            java.util.ArrayList methodInvocationparameterList = getMethodInvocationparameterList(symTable);
            // A generic delegate's parameter typed with one of its type parameters takes the type
            // argument the variable's type gives for it (Func<int, string>: T is System.Int32).
            com.tormera.openapi.sci.SciProject project = delegat.getProject();
            // Type parameter names come from the text of a reference to the delegate itself and
            // type arguments from the variable's type text, and they pair by position.
            java.util.ArrayList typeParameters = typeArguments(project.newTypeReference(delegat).getCanonicalText());
            java.util.ArrayList typeArgumentList = typeArguments(delegateDeterminingElement.getType().getCanonicalText());
            // The check goes wholly to isApplicableFunctionMember when the delegate has no type
            // parameters, the variable's type gives a different number of type arguments, some
            // argument type could not be resolved, or the argument and parameter counts differ.
            if (typeParameters.size() == 0 || typeParameters.size() != typeArgumentList.size() || methodInvocationparameterList == null || methodInvocationparameterList.size() != delegateParameter.size())
                return OverloadResolver.isApplicableFunctionMember(delegateParameter, methodInvocationparameterList, symTable);
            for (int i = 0; i < delegateParameter.size(); i++)
            {
                com.tormera.openapi.sci.SciParameter parameter = (com.tormera.openapi.sci.SciParameter) delegateParameter.get(i);
                // A parameter whose type text equals a type parameter name is checked against the
                // class named by the matching type argument. For Func<int, string>, parameter T is
                // checked against System.Int32. Other parameters, and type arguments that
                // findKnownClass cannot find, are checked against the declared type.
                int index = typeParameters.indexOf(parameter.getType().getCanonicalText());
                com.tormera.openapi.sci.SciClass typeArgument = index < 0 ? null : project.findKnownClass((System.String) typeArgumentList.get(index));
                // Arguments are checked in order, and the first one that does not fit ends the
                // check with false.
                if (!((ArgumentType) methodInvocationparameterList.get(i)).isApplicableInNormalForm(parameter, typeArgument == null ? parameter.getType() : project.newTypeReference(typeArgument), symTable))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The type arguments of a canonical type text, in order: "System.Func<System.Int32,
        /// System.String>" gives "System.Int32" and "System.String"; a text without any gives none.
        /// </summary>
        public static java.util.ArrayList typeArguments(System.String text)
        {
            java.util.ArrayList list = new java.util.ArrayList();
            int depth = 0, start = 0;
            for (int i = 0; text != null && i < text.Length; i++)
            {
                char c = text[i];
                // The split test runs before the depth changes, so only commas and closing
                // brackets at depth 1 end an argument. For "A<B<C, D>, E>", the inner comma and
                // bracket sit at depth 2 and are skipped, giving "B<C, D>" and "E".
                if ((c == ',' || c == '>') && depth == 1)
                {
                    list.add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                // Each opening bracket that reaches depth 1 restarts collection. In "A<B>.C<D>",
                // both lists add up to "B" and "D".
                if (c == '<' && ++depth == 1)
                    start = i + 1;
                else if (c == '>')
                    depth--;
            }
            return list;
        }

        /// <summary>
        /// Returns null when neither a delegate variable nor a method has been found yet.
        /// </summary>
        public virtual com.tormera.openapi.sci.SciElement getDeterminingElement()
        {
            if (isDelegateInvocation())
                return delegateDeterminingElement;
            return operationRefersTo;
        }

        public virtual bool isDelegateInvocation()
        {
            return (delegateDeterminingElement != null ? true : false);
        }

        private com.tormera.openapi.sci.SciDelegate getInvocationDelegateType()
        {
            return getInvocationDelegateType(delegateDeterminingElement);
        }

        private bool resolveWithInExpression(System.String functionName, SciSymTable symTable)
        {
            Resolution resolution = SimpleNameResolver.resolve(functionName, containingScope, symTable);
            return resolveWithInExpression(resolution, symTable);
        }

        /// <summary>
        /// objectType is copied from the member-access resolver after it resolves, so
        /// determinReturnType sees the receiver's type; simple-name calls leave it null.
        /// </summary>
        private bool resolveWithInExpression(com.tormera.openapi.sci.SciMemberAccessExpression member)
        {
            MemberAccessResolver accessResolver = new MemberAccessResolver(member, containingScope);
            Resolution resolution = accessResolver.resolve(symTable);
            objectType = accessResolver.objectType;
            return resolveWithInExpression(resolution, symTable);
        }

        /// <summary>
        /// Only classifications 2 and 5 can succeed, and any other gives false. Under 2, a variable
        /// becomes the delegate variable without checking its type here. Under 5, the group goes
        /// through overload resolution with the call's argument types, passed on even when that
        /// list is null, and a null pick fails.
        /// </summary>
        private bool resolveWithInExpression(Resolution resolution, SciSymTable symTable)
        {
            switch (resolution.getClassification())
            {
                case 2:
                    com.tormera.openapi.sci.SciElement element = ((ResolutionVariable) resolution).getDeterminingElement();
                    if (element is com.tormera.openapi.sci.SciVariable)
                    {
                        delegateDeterminingElement = (com.tormera.openapi.sci.SciVariable) element;
                        return true;
                    }

                    break;

                case 5:
                    java.util.ArrayList argumentTypeList = this.getMethodInvocationparameterList(symTable);
                    java.util.ArrayList methodList = ((ResolutionMethodGroup) resolution).getMethodGrop();
                    OverloadResolver overloadResolver = new OverloadResolver(methodList, (isPartOfObjectCreationExpression()) ? 2 : 1, argumentTypeList, symTable);
                    operationRefersTo = overloadResolver.resolve();
                    if (operationRefersTo != null)
                        return true;

                    break;
            }
            return false;
        }

        private com.tormera.openapi.sci.SciVariable getDelegateVariable(System.String functionName)
        {
            return Resolver.findLocalVariableOrParameter(functionName, containingScope);
        }

        /// <summary>
        /// Gives the variable's type only when it references a delegate; a null variable or any
        /// other type gives null.
        /// </summary>
        private com.tormera.openapi.sci.SciType getVariableType(com.tormera.openapi.sci.SciVariable variable)
        {
            if (variable != null)
            {
                com.tormera.openapi.sci.SciType type = variable.getType();
                if (getInvocationDelegateType(type) != null)
                    return type;
            }
            return null;
        }

        /// <summary>
        /// Null, or a type whose referenced element is no delegate declaration, gives null.
        /// </summary>
        private com.tormera.openapi.sci.SciDelegate getInvocationDelegateType(com.tormera.openapi.sci.SciType type)
        {
            if (type != null)
            {
                com.tormera.openapi.sci.SciElement element = ((com.tormera.openapi.sci.SciReference) type).getReferencedElement();
                if (element is com.tormera.openapi.sci.SciDelegate)
                    return (com.tormera.openapi.sci.SciDelegate) element;
            }
            return null;
        }

        private com.tormera.openapi.sci.SciDelegate getInvocationDelegateType(com.tormera.openapi.sci.SciVariable variable)
        {
            if (variable != null)
            {
                com.tormera.openapi.sci.SciType variableType = variable.getType();
                return getInvocationDelegateType(variableType);
            }
            return null;
        }

        [JavaFlags(8)]

        public static java.util.ArrayList getArgumentTypeList(com.tormera.openapi.sci.SciExpressionList arguments, com.tormera.openapi.sci.SciScope containingScope, SciSymTable symTable)
        {
            java.util.ArrayList list = new java.util.ArrayList();
            SciExpressionEnumeration argEnum = arguments.expressions();
            while (argEnum.hasMoreElements())
            {
                com.tormera.openapi.sci.SciExpression argument = argEnum.nextSciExpression();
                com.elrevia.sci.csharp.resolution.IResolvedType type = ExpressionResolver.getExpressionType(argument, containingScope, symTable);
                if (type == null)
                    return null;
                list.add(new ArgumentType(argument, type));
            }
            return list;
        }

        [JavaFlags(8)]

        public static java.util.ArrayList getArgumentTypeList(java.util.ArrayList arguments, com.tormera.openapi.sci.SciScope containingScope, SciSymTable symTable)
        {
            java.util.ArrayList list = new java.util.ArrayList();
            for (int i = 0; i < arguments.size(); i++)
            {
                com.tormera.openapi.sci.SciExpression argument = (com.tormera.openapi.sci.SciExpression) arguments.get(i);
                com.elrevia.sci.csharp.resolution.IResolvedType type = ExpressionResolver.getExpressionType(argument, containingScope, symTable);
                if (type == null)
                    return null;
                list.add(new ArgumentType(argument, type));
            }
            return list;
        }

        /// <summary>
        /// The call's own arguments are resolved in containingScope, not in each argument's own
        /// scope.
        /// </summary>
        private java.util.ArrayList getMethodInvocationparameterList(SciSymTable symTable)
        {
            com.tormera.openapi.sci.SciExpressionList arguments = invocationExpression.getParameterList();
            return getArgumentTypeList(arguments, containingScope, symTable);
        }
    }
}
