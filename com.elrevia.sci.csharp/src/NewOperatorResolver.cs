using System;
using com.elrevia.sci.jcparser;
using com.ms.vjsharp.cor;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;

namespace com.elrevia.sci.csharp
{

    /// <summary>
    /// Creates a new object denoted by <code>new</code> operator,
    /// determines the resulting type of object and so on.
    ///
    /// </summary>
    public class NewOperatorResolver
    { 
        /// <summary> Resolves the given object, delegate or array creation expression.
        /// </summary>
        public static Resolution resolve(SciExpression creationExpression, SciScope containingScope, SciSymTable symTable)
        {
            if (creationExpression == null || containingScope == null) {
                return new ResolutionError();
            }

            // A creation expression with no operands cannot be typed and gives an error.
            SciExpressionEnumeration expressions = creationExpression.operands();
            if (!expressions.hasMoreElements()) {
                return new ResolutionError();
            }
            switch (creationExpression.getKind()) {
                case SciExpressionKind.NEWARRAY:
                    // For arrays the remaining operands are read as the element type name followed
                    // by rank specifiers.
                    return resolveArrayCreationExpression(expressions, containingScope);
                case SciExpressionKind.NEW:
                    SciExpression notSoNewExpressionToSolve = expressions.nextSciExpression();
                    // An object or delegate creation is expected as a call shape, new T(...),
                    // whose function part names T.
                    if (!(notSoNewExpressionToSolve is SciFunctionCallExpression)) {
                        return new ResolutionError();
                    }
                    SciFunctionCallExpression newExpressionToSolve = (SciFunctionCallExpression)notSoNewExpressionToSolve;

                    //
                    // retrieve function reference
                    //
                    SciExpression funcReference = newExpressionToSolve.getFunction();
                    // Only a plain or dotted name can denote the created type; any other function
                    // expression gives an error.
                    if (!(funcReference is SciReferenceExpression)) {
                        return new ResolutionError();
                    }

                    //
                    // retrieve symbol name that is to be resolved.
                    //
                    String name = ((SciReference)((SciReferenceExpression)funcReference)).getReferenceText();

                    //
                    // and try to resolve it 
                    //
                    Resolution resolution = NamespaceOrTypeNameResolver.resolve(name, containingScope, symTable);

                    //
                    // resulted symbol is expected to be type name. 
                    //
                    if (resolution.getClassification() != Resolution.TYPE) {
                        // A namespace or error in place of T gives an error, since only a type can
                        // be created.
                        return new ResolutionError();
                    }

                    //
                    // getting target exression type -- new T (..) -- we are interested in T.
                    //
                    SciExpressionEnumeration argumentExpressionsEnum = newExpressionToSolve.getParameterList().expressions();

                    IResolvedType createddExpressionType = (((ResolutionType)resolution).getType());
                    // A generic class or struct created with type arguments (new List<int>()) has the
                    // type the expression gives, with them.
                    if (createddExpressionType.isClassOrStruct() && creationExpression.getType() != null)
                        createddExpressionType = FactoryResolvedType.newResolvedType(creationExpression.getType());
                    // A delegate is created only with exactly one argument; none or two or more
                    // end in an error.
                    if (createddExpressionType.isDelegateType())
                    { // create new delegate
                        if (argumentExpressionsEnum.hasMoreElements())
                        {
                            SciExpression exp = argumentExpressionsEnum.nextSciExpression();
                            if (!argumentExpressionsEnum.hasMoreElements())
                            {
                                return resolveDelegateCreationExpression(createddExpressionType, exp, containingScope, symTable);
                            }
                        }
                    }
                    else if (createddExpressionType.isClassOrStruct())
                    {
                        // For classes and structs the argument list is passed on without being
                        // checked against constructors.
                        return resolveClassOrStructCreationExpression(createddExpressionType, argumentExpressionsEnum, containingScope);
                    }
                    break;
                default: ;
                    break;
            }
            return new ResolutionError();
        }

        /// <param name="createddExpressionType">
        /// </param>
        /// <param name="argumentExpressions">
        /// </param>
        /// <param name="containingScope">
        /// </param>
        /// <param name="symTable">
        /// </param>
        /// <returns>
        /// </returns>
        private static Resolution resolveDelegateCreationExpression(IResolvedType createddExpressionType, SciExpression argumentExpressions, SciScope containingScope, SciSymTable symTable)
        {
            // The delegate's type is the result whatever the argument is.
            return new ResolutionValue(createddExpressionType);
        }

        /// <param name="createddExpressionType">
        /// </param>
        /// <param name="argumentExpressions">
        /// </param>
        /// <param name="containingScope">
        /// </param>
        /// <returns>
        /// </returns>
        private static Resolution resolveClassOrStructCreationExpression(IResolvedType createddExpressionType, SciExpressionEnumeration argumentExpressions, SciScope containingScope)
        {
            bool argsNonEmpty = argumentExpressions.hasMoreElements();
            // Arguments are accepted only for classes and structs.
            if (!createddExpressionType.isClassOrStruct() && argsNonEmpty) {
                return new ResolutionError();
            }
            // A value type created with no arguments is always allowed, as the default
            // constructor.
            if (createddExpressionType.isValueType() && !argsNonEmpty) {
                return new ResolutionValue(createddExpressionType);
            }
            if (createddExpressionType.isClassOrStruct()) {
                // An abstract class cannot be instantiated, so it gives an error; structs are not
                // checked for this.
                if (createddExpressionType.isClassType() && createddExpressionType.isAbstract()) {
                    return new ResolutionError();
                }
                return new ResolutionValue(createddExpressionType);
            }
            return new ResolutionError();
        }

        /// <param name="op">
        /// </param>
        /// <param name="containingScope">
        /// </param>
        /// <returns>
        /// </returns>
        private static bool isSuitableOperatorOverload(SciOperation op, SciScope containingScope)
        {
            return true;
        }

        /// <summary> Resolves the given array creation expression agains to
        /// the Standard 2 22.4.6, p. 119
        /// </summary>
        /// <param name="expressions">- the expression to be resolved.
        /// </param>
        /// <param name="containingScope">- the scope new-expression belongs to.
        /// </param>
        /// <returns> the resolution result.
        /// </returns>
        private static Resolution resolveArrayCreationExpression(SciExpressionEnumeration expressions, SciScope containingScope)
        {
            // The first operand is taken as a reference expression naming the element type.
            String name = ((SciReference)((SciReferenceExpression)expressions.nextSciExpression())).getReferenceText();
            String rank = "";

            // Each array access operand adds one bracket pair; its commas are one fewer than its
            // dimension expressions, so new int[2,3][4] gives the rank "[,][]".
            while (expressions.hasMoreElements()) {
                SciExpression exp = expressions.nextSciExpression();
                if (exp.getKind() == Scicsharp.CSHARP_ARRAY_ACCESS) {
                    rank = rank + "[";
                    SciExpressionEnumeration rankExp = exp.operands();
                    while (rankExp.hasMoreElements()) {
                        rankExp.nextSciExpression();
                        // The comma goes only between dimension expressions, never after the last
                        // one.
                        if (rankExp.hasMoreElements()) {
                            rank = rank + ",";
                        }
                    }
                    rank = rank + "]";
                }
            }
            // The type is built from the element type name and rank text in the given scope.
            IResolvedType type = FactoryResolvedType.newArrayType(name, rank, containingScope);
            Resolution resolution = new ResolutionValue(type);
            return resolution;
        }
    }
}
