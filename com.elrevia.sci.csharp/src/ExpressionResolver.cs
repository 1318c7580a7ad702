/*
 * Works out what a C# expression denotes (a typed value, a type, a variable, a method group or an
 * error) from an SciExpression tree, a containing scope and a SciSymTable. evaluateExpression
 * first handles expressions that already carry an assigned type, then maps the expression kind to
 * one of nine operator groups with classifyExpressionToGroup and hands it to that group's assert
 * method. The assert methods recurse into evaluateExpression for operands, or pass names, member
 * accesses, calls, element accesses and new expressions to separate resolver classes, and pair
 * each outcome with its expression in an ExpressionEvaluationResult. A null result means the
 * expression could not be evaluated, and the methods here check for it before reading a type.
 * getExpressionType and reclassification turn these results into types or values for outside
 * callers.
 */
using System;

namespace com.elrevia.sci.csharp
{
	public class ExpressionResolver
	{
		/// <summary>
		/// Group codes returned by classifyExpressionToGroup and switched on in evaluateExpression;
		/// the numbers only need to be distinct from each other.
		/// </summary>
		public const int ECG_PRIMARY						= 0;
		public const int ECG_UNARY_OPERATOR					= 1;
		public const int ECG_ARITHMETIC_OPERATOR			= 2;
		public const int ECG_SHIFT_OPERATOR					= 3;
		public const int ECG_RELATIONAL_AND_TYPETESTING		= 4;
		public const int ECG_LOGICAL_OPERATOR				= 5;
		public const int ECG_CONDITIONAL_LOGICAL_OPERATOR	= 6;
		public const int ECG_CONDITIONAL_CONDITIONAL_OPERATOR = 7;
		public const int ECG_ASSIGNMENT_OPERATOR			= 8;




		/// <summary>
		/// Maps an expression kind to the group whose assert method can evaluate it. Postfix
		/// increment and decrement count as primary, while prefix forms, casts and 'as' count as
		/// unary; additive and multiplicative operators share one group.
		/// </summary>
		public static int classifyExpressionToGroup(com.tormera.openapi.sci.SciExpression expression)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LITERAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REFERENCE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PARENTHESIZED:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MEMBER_ACCESS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ELEMENT_ACCESS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPEOF:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_SIZEOF:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_CREATION:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_INCREMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_DECREMENT:
					return ECG_PRIMARY;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_UNARY_PLUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEGATE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LOGICAL_NOT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_COMPLEMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_INCREMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_DECREMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CAST:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AS:
					return ECG_UNARY_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS:
					return ECG_ARITHMETIC_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT:
					return ECG_SHIFT_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATER:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESSOREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NOTEQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPECOMPATIBLE:
					return ECG_RELATIONAL_AND_TYPETESTING;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR:
					return ECG_LOGICAL_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_AND:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_OR:
					return ECG_CONDITIONAL_LOGICAL_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL:
					return ECG_CONDITIONAL_CONDITIONAL_OPERATOR;

				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ASSIGNMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR_ASSIGN:
					return ECG_ASSIGNMENT_OPERATOR;

				// Unlisted kinds are treated as primary; EXPRESSION_TYPENAME, for example, lands
				// here and assertPrimaryExpression resolves it to a System.Type value.
				default:
					return ECG_PRIMARY;
			}
		}




		/// <summary>
		/// Gives unary plus, negation and complement the promoted type of their single operand, as
		/// a ResolutionValue carrying no known constant.
		/// </summary>
		private static ExpressionEvaluationResult assertUnaryNumericExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_UNARY_PLUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEGATE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_COMPLEMENT:
				{
					// According to C# Language Specification, the expression classes specified above are unary.
					ExpressionEvaluationResult operandResult =
						evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);

					// An operand that could not be evaluated makes the whole unary expression
					// unevaluable.
					if (operandResult == null)
						return null;

					com.elrevia.sci.csharp.resolution.IResolvedType operandType =
						com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(operandResult.getResolutionResult());

					// A null operand type stops evaluation. Otherwise DoUnaryNumericPromotion is
					// told whether the operator is negation (only EXPRESSION_NEGATE passes true),
					// and gets its project from the containing scope cast to SciObject.
					if (operandType == null)
						return null;

					// According 7.2.6.1 UnaryPromotion C# specification, the type returned by the operator is unambigious
					com.elrevia.sci.csharp.resolution.IResolvedType resultType = operandType.DoUnaryNumericPromotion(
						(expression.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_NEGATE),
						((com.tormera.openapi.sci.SciObject)containingScope).getProject(),
						containingScope);

					// Usually a number is declared dynamically thus we know no information about the original value
					com.elrevia.sci.csharp.resolution.ResolutionValue retVal = new com.elrevia.sci.csharp.resolution.ResolutionValue(resultType);
					// The result is tied to the unary expression itself, not to its operand.
					return new ExpressionEvaluationResult(retVal, expression);
					
				}
				
			}
			// Kinds other than the three above return null; assertUnaryExpression routes only
			// those three here.
			return null;
		}

		/// <summary>
		/// Shared evaluator for binary operators: arithmetic and bitwise operators take the
		/// binary-promoted type of both operands, shifts take the left operand's type, and
		/// comparisons give System.Boolean. The shift, relational and logical assert methods all
		/// forward to it.
		/// </summary>
		private static ExpressionEvaluationResult assertMultiplicativeExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR:
				{
					ExpressionEvaluationResult leftResult = null;
					ExpressionEvaluationResult rightResult = null;

					com.elrevia.sci.csharp.resolution.ResolutionValue retResolutionRes = null;

					// The operand enumeration is consumed in order, so the first call yields the
					// left operand and the second the right; swapping the calls would swap the
					// operands.
					com.tormera.openapi.sci.@enum.SciExpressionEnumeration operands = expression.operands();
					leftResult = evaluateExpression(operands.nextSciExpression(), containingScope, symTable);
					rightResult = evaluateExpression(operands.nextSciExpression(), containingScope, symTable);

					// If either side fails to evaluate, the whole binary expression is
					// unevaluable.
					if (leftResult == null || rightResult == null)
						return null;
					com.elrevia.sci.csharp.resolution.IResolvedType lt = com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(leftResult.getResolutionResult());
					com.elrevia.sci.csharp.resolution.IResolvedType rt = com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(rightResult.getResolutionResult());

					// Both sides must also have a type, since promotion needs two types.
					if (lt == null || rt == null)
						return null;

					// The left type drives promotion with the right type as argument; here the
					// project comes from the expression cast to SciObject, not from the scope.
					com.elrevia.sci.csharp.resolution.IResolvedType retResultValue = lt.DoBinaryNumericPromotion(
						rt, 
						((com.tormera.openapi.sci.SciObject)expression).getProject(),
						containingScope);

					retResolutionRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(retResultValue);

					return new ExpressionEvaluationResult(retResolutionRes, expression);
				}

				// Only the left operand is evaluated, so the shift count is not looked at at all.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT:
				{
					// The type of a shift is the type of its left operand
					ExpressionEvaluationResult leftResult =
						evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);

					if (leftResult == null)
						return null;

					com.elrevia.sci.csharp.resolution.IResolvedType lt = com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(leftResult.getResolutionResult());

					// A left operand without a type yields null rather than an error resolution.
					if (lt == null)
						return null;

					com.elrevia.sci.csharp.resolution.ResolutionValue retResolutionRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(lt);

					return new ExpressionEvaluationResult(retResolutionRes, expression);
				}

				// Comparisons give System.Boolean without evaluating either operand, so an
				// unresolvable operand does not stop the result.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATER:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESSOREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NOTEQUAL:
				{
					com.elrevia.sci.csharp.resolution.ResolutionValue resRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(
						com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType("System.Boolean", ((com.tormera.openapi.sci.SciObject)expression).getProject(), containingScope));
					return new ExpressionEvaluationResult(resRes, expression);
				}

				// Unary, conditional and assignment kinds fall here and yield null.
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Entry point for the shift group; shifts are evaluated by the shared binary evaluator,
		/// which gives them their left operand's type.
		/// </summary>
		private static ExpressionEvaluationResult assertShitftExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT:
					{
						return assertMultiplicativeExpression(expression, containingScope, symTable);
					}
				default:
					return null;
			}
		}

		/// <summary>
		/// Entry point for relational, equality and type-test expressions; comparisons go to the
		/// shared binary evaluator and yield System.Boolean.
		/// </summary>
		private static ExpressionEvaluationResult assertRelational_TypeTestingExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATER:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALLESSOREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RELATIONALGREATEROREQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EQUAL:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NOTEQUAL:
					{
						return assertMultiplicativeExpression(expression, containingScope, symTable);
					}

				// A type-test expression is System.Boolean whatever its operands are; neither
				// operand is evaluated.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPECOMPATIBLE:
					{
						// The predefined boolean is looked up through Resolver and is expected to
						// come back as a ResolutionType, whose getType supplies the type for the
						// value.
						com.elrevia.sci.csharp.resolution.ResolutionType booleanType =
							(com.elrevia.sci.csharp.resolution.ResolutionType)Resolver.resolveQaulifiedToPredefinedType(
							"System.Boolean", ((com.tormera.openapi.sci.SciObject)containingScope).getProject(), containingScope);

						com.elrevia.sci.csharp.resolution.ResolutionValue resRes =
							new com.elrevia.sci.csharp.resolution.ResolutionValue(booleanType.getType());

						return new ExpressionEvaluationResult(resRes, expression);
					}

				default:
					return null;
			}
		}


		/// <summary>
		/// Entry point for the non-short-circuit &amp;, | and ^ group; these take the
		/// binary-promoted type of their operands via the shared binary evaluator.
		/// </summary>
		private static ExpressionEvaluationResult assertLogicalExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR:
					{
						return assertMultiplicativeExpression(expression, containingScope, symTable);
					}

				default:
					return null;
			}
		}

		/// <summary>
		/// The short-circuit &amp;&amp; and || always give System.Boolean here; no symbol table is
		/// taken because neither operand is evaluated.
		/// </summary>
		private static ExpressionEvaluationResult assertConditional_LogicalOperator(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_AND:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL_OR:
					{
						com.elrevia.sci.csharp.resolution.ResolutionValue resRes =
							new com.elrevia.sci.csharp.resolution.ResolutionValue(
							com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType("System.Boolean", ((com.tormera.openapi.sci.SciObject)expression).getProject(), containingScope));

						return new ExpressionEvaluationResult(resRes, expression);
					}

				default:
					return null;
			}
		}

		/// <summary>
		/// Chooses the type of a conditional expression when both branches have one. It returns
		/// operand1, so the true branch's type wins: for c ? 1 : 2.0 the result takes the type of
		/// the literal 1.
		/// </summary>
		private static com.elrevia.sci.csharp.resolution.IResolvedType picker(
			com.elrevia.sci.csharp.resolution.IResolvedType operand1,
			com.elrevia.sci.csharp.resolution.IResolvedType operand2)
		{
			return operand1;
		}

		/// <summary>
		/// Gives a ?: expression the type of its branches; the condition's type plays no part.
		/// </summary>
		private static ExpressionEvaluationResult assertConditionalExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CONDITIONAL:
					{
						// Operands come in order: condition, true branch, false branch; the
						// condition is read and discarded only to advance the enumeration.
						com.tormera.openapi.sci.@enum.SciExpressionEnumeration operands = expression.operands();

						// The condition is skipped
						operands.nextSciExpression();

						ExpressionEvaluationResult operand1Result =
							evaluateExpression(operands.nextSciExpression(), containingScope, symTable);

						ExpressionEvaluationResult operand2Result =
							evaluateExpression(operands.nextSciExpression(), containingScope, symTable);

						// A branch that fails to evaluate contributes a null type instead of
						// aborting, so the other branch can still give the result.
						com.elrevia.sci.csharp.resolution.IResolvedType operand1Res = operand1Result == null ? null :
							com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(operand1Result.getResolutionResult());

						com.elrevia.sci.csharp.resolution.IResolvedType operand2Res = operand2Result == null ? null :
							com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(operand2Result.getResolutionResult());

						// Evaluate mediate result
						if (operand1Res == null && operand2Res == null)
							return null;

						// Example: if the true branch cannot be resolved but the false branch is a
						// string literal, the result is the false branch's type.
						com.elrevia.sci.csharp.resolution.IResolvedType mediateTypeResult;

						if (operand1Res == null)
							mediateTypeResult = operand2Res;
						else if (operand2Res == null)
							mediateTypeResult = operand1Res;
						else
							mediateTypeResult = picker(operand1Res, operand2Res);

						com.elrevia.sci.csharp.resolution.ResolutionValue retValue =
							new com.elrevia.sci.csharp.resolution.ResolutionValue(mediateTypeResult);

						return new ExpressionEvaluationResult(retValue, expression);
					}

				default:
					return null;
			}
		}

		/// <summary>
		/// Every simple and compound assignment takes the type of its left operand; the right side
		/// is never evaluated.
		/// </summary>
		private static ExpressionEvaluationResult assertAssingExpresssion(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ASSIGNMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MULTIPLY_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_DIVIDE_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REMAINDER_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PLUS_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MINUS_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LEFT_SHIFT_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_RIGHT_SHIFT_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AND_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_OR_ASSIGN:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_EXCLUSIVE_OR_ASSIGN:
					{
						// The value of an assignment has the type of its left operand
						ExpressionEvaluationResult leftResult =
							evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);

						// The left operand's resolution, for example a variable, is turned into a
						// plain value of its type; a null or untyped left side yields null.
						return newEvaluationResultTypedValueFromEvaluationResultType(leftResult, expression);
					}

				default:
					return null;
			}
		}

		/// <summary>
		/// Evaluates primary expressions in three consecutive switches: literals, names,
		/// parentheses and member access; then calls and element access; then typeof, sizeof, new,
		/// postfix operators and type names. A kind not matched in one switch breaks out and is
		/// tried by the next, and null comes back only if none matches.
		/// </summary>
		private static ExpressionEvaluationResult assertPrimaryExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				// A literal's type comes straight from the expression; a literal without a type
				// gives a ResolutionError rather than null, so callers still receive a result
				// object.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LITERAL:
				{
					com.tormera.openapi.sci.SciConstantExpression sce = (com.tormera.openapi.sci.SciConstantExpression)expression;
					com.tormera.openapi.sci.SciType resolvedType = sce.getType();
					com.elrevia.sci.csharp.resolution.Resolution resRes;
					if (resolvedType != null)
						resRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(resolvedType));
					else
						resRes = new com.elrevia.sci.csharp.resolution.ResolutionError();

					return new ExpressionEvaluationResult(resRes, expression);
				}


				// Assert simple name
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_REFERENCE:
				{
					// The cast holds because EXPRESSION_REFERENCE kinds are reference expressions.
					com.tormera.openapi.sci.SciReferenceExpression reference = (com.tormera.openapi.sci.SciReferenceExpression)expression;

					// Names without a separator are resolved by context: as the callee of a call,
					// as part of a member access, or on their own.
					if (isSimpleName(reference))
					{
						// A name that is the function of a call is resolved through the whole
						// call, so the result is that call's resolution.
						if (isDirectChildOfStatementExpression(reference))
							return invoke(reference, containingScope, symTable);

						// A name under a member access is resolved by memberAccess, which knows
						// whether it is the object or the member part.
						if (isLastInstanceInTheMemberAccess(reference))
							return memberAccess(reference, containingScope, symTable);

						com.elrevia.sci.csharp.resolution.Resolution simpelNameResolutionResult;

						// 'this' resolves to the enclosing instance; any other simple name is
						// looked up in the reference's own containing scope rather than the scope
						// passed in.
						if (ThisAccessResolver.isThis(reference))
							simpelNameResolutionResult = ThisAccessResolver.resolve(containingScope);
						else
							simpelNameResolutionResult =
								SimpleNameResolver.resolve(reference.getReferenceText(), reference.getContainingScope(), symTable);

						return new ExpressionEvaluationResult(simpelNameResolutionResult, expression);

					}


					// A qualified name that is the callee of a call is resolved through the call
					// as well.
					if (isDirectChildOfStatementExpression(reference))
						return invoke(reference, containingScope, symTable);

					string qualifiedIdentifier = reference.getReferenceText();

					// Any other qualified name is taken as a type name; a null type is still
					// wrapped in a ResolutionType.
					com.elrevia.sci.csharp.resolution.IResolvedType type = Resolver.resolveTypeName(qualifiedIdentifier, containingScope, symTable);

					com.elrevia.sci.csharp.resolution.ResolutionType resolutionRes =
						new com.elrevia.sci.csharp.resolution.ResolutionType(type);

					return new ExpressionEvaluationResult(resolutionRes, expression);


				}

				// Parentheses add nothing: the inner resolution is reused unchanged, but the
				// result is tied to the parenthesized expression.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PARENTHESIZED:
				{

					ExpressionEvaluationResult operandEval = evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);

					if (operandEval == null)
						return null;

					return new ExpressionEvaluationResult(operandEval.getResolutionResult(), expression);
				}

				// A member access is resolved either as the callee of a call, by the call
				// resolver, or on its own, by MemberAccessResolver.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_MEMBER_ACCESS:
				{
					com.elrevia.sci.csharp.resolution.Resolution rsRes = null;
					// The parent is fetched up front because, when this access is a callee, the
					// resolution is done on the parent call.
					com.tormera.openapi.sci.SciExpression f_expression = ((com.tormera.openapi.sci.SciExpression)expression).getParent();

					com.tormera.openapi.sci.SciMemberAccessExpression me = (com.tormera.openapi.sci.SciMemberAccessExpression)expression;
					// Callee test: the parent is an invoke whose function is this very access, so
					// the cast of f_expression to a call below holds.
					if (isDirectChildOfStatementExpression(me))
					{
						// The statement expression can also be a property preceeded by an object
						// Look for the parent to decide if this member access is a function call or access
						InvocationExpressionResolver invocResolver = new InvocationExpressionResolver(
							(com.tormera.openapi.sci.SciFunctionCallExpression)f_expression, containingScope, symTable);
						rsRes = invocResolver.resolve();
						
					}
					else
					{
						// Without a surrounding call, the access is resolved as a field, property
						// or similar member.
						MemberAccessResolver accessResolver = new MemberAccessResolver((com.tormera.openapi.sci.SciMemberAccessExpression)expression, containingScope);
						rsRes = accessResolver.resolve(symTable);
					}

					return new ExpressionEvaluationResult(rsRes, expression);

				}

				default:
					break;
			}

			// Invocation and element access each return null when their resolver reports
			// RESOLUTION_ERROR, unlike the member-access path above, which passes errors on.
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE:
				{
					InvocationExpressionResolver ier = new InvocationExpressionResolver(
						(com.tormera.openapi.sci.SciFunctionCallExpression)expression,
						containingScope, symTable);

					com.elrevia.sci.csharp.resolution.Resolution invocResolution = ier.resolve();

					if (invocResolution.getClassification() == com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_ERROR)
						return null;

					return new ExpressionEvaluationResult(invocResolution, expression);
				}

				// Element access such as a[i] is handed to ElementAccessResolver with the whole
				// expression.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ELEMENT_ACCESS:
				{
					ElementAccessResolver eaResolver = new ElementAccessResolver(expression, containingScope);
					com.elrevia.sci.csharp.resolution.Resolution erRes = eaResolver.resolve(symTable);
					if (erRes.getClassification() == com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_ERROR)
						return null;

					return new ExpressionEvaluationResult(erRes, expression);
				}

				default:
					break;
			}



			// The remaining primary kinds produce values whose type follows from the expression
			// form itself.
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPEOF:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_SIZEOF:
				{
					// typeof gives a System.Type value, sizeof a System.Int32 value.
					string t = expression.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPEOF ? "System.Type" : "System.Int32";
					com.elrevia.sci.csharp.resolution.Resolution retResult;
					retResult = new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(t, ((com.tormera.openapi.sci.SciObject)containingScope).getProject(), containingScope));

					return new ExpressionEvaluationResult(retResult, expression);

				}

				// Object and array creation are both resolved by NewOperatorResolver; its result
				// is passed on without an error check.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_CREATION:
				{
					com.elrevia.sci.csharp.resolution.Resolution memberAccess = NewOperatorResolver.resolve(expression,	containingScope, symTable);
					return new ExpressionEvaluationResult(memberAccess, expression);
				}

				// Postfix ++ and -- yield a value of the operand's type; an unevaluable operand
				// yields null.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_INCREMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_POST_DECREMENT:
				{
					// Postfix increment and decrement give a value of the operand's type.
					ExpressionEvaluationResult operandResult =
						evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);
					return newEvaluationResultTypedValueFromEvaluationResultType(operandResult, expression);
				}
				
				// A type-name expression yields a System.Type value; these kinds reach here
				// through the default primary group.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_TYPENAME:
				{
					return new ExpressionEvaluationResult(
						new com.elrevia.sci.csharp.resolution.ResolutionValue(
						com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType("System.Type", ((com.tormera.openapi.sci.SciObject)containingScope).getProject(), containingScope)),
						expression);

				}


				default:
					break;
			}

			// Reached only by kinds none of the three switches handles.
			return null;
		}

		/// <summary>
		/// Evaluates prefix operators, casts and 'as': numeric ones are promoted, logical negation
		/// is boolean, ++ and -- keep the operand's type, and casts take their target type.
		/// </summary>
		private static ExpressionEvaluationResult assertUnaryExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			switch (expression.getKind())
			{
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_UNARY_PLUS:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_NEGATE:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_COMPLEMENT:
					return assertUnaryNumericExpression(expression, containingScope, symTable);

				// Logical negation is System.Boolean without evaluating its operand.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_LOGICAL_NOT:
				{
					com.elrevia.sci.csharp.resolution.ResolutionValue resRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(
						com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType("System.Boolean", ((com.tormera.openapi.sci.SciObject)expression).getProject(), containingScope));
					return new ExpressionEvaluationResult(resRes, expression);
				}

				// Prefix ++ and -- behave like their postfix forms: a value of the operand's type,
				// or null if the operand fails.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_INCREMENT:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_PRE_DECREMENT:
				{
					ExpressionEvaluationResult operandResult =
						evaluateExpression(expression.operands().nextSciExpression(), containingScope, symTable);
					return newEvaluationResultTypedValueFromEvaluationResultType(operandResult, expression);
				}

				// Both a cast and 'as' take the type of the cast target; the operand is not
				// evaluated.
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_CAST:
				case com.tormera.openapi.sci.SciExpression.EXPRESSION_AS:
				{
					com.elrevia.sci.csharp.resolution.Resolution resRes;
					// The target is read through getCastTo, cast to SciExpression, and its type
					// taken; a target with no type gives a ResolutionError.
					com.tormera.openapi.sci.SciType st = ((com.tormera.openapi.sci.SciExpression)((com.tormera.openapi.sci.SciTypeCastExpression)expression).getCastTo()).getType();
					if (st != null)
						resRes = new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(st));
					else
						resRes = new com.elrevia.sci.csharp.resolution.ResolutionError();
					return new ExpressionEvaluationResult(resRes, expression);
				}

				default:
					return null;
			}
		}

		/// <summary>
		/// Every other member is static, so an instance holds no state.
		/// </summary>
		public ExpressionResolver()
		{
		}

		/// <summary>
		/// Main entry point, also called recursively for operands. EXPRESSION_ASSIGNED_TYPE is
		/// checked before grouping because such expressions are classified as a type, not a value,
		/// from the type they carry.
		/// </summary>
		public static ExpressionEvaluationResult evaluateExpression(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			// Expression attribued with a type
			if (expression.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_ASSIGNED_TYPE)
			{
				// A carried type becomes a ResolutionType; a missing one becomes a
				// ResolutionError, not null.
				com.tormera.openapi.sci.SciType type = expression.getType();
				com.elrevia.sci.csharp.resolution.Resolution resRes;
				if (type != null)
					resRes = new com.elrevia.sci.csharp.resolution.ResolutionType(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(type));
				else
					resRes = new com.elrevia.sci.csharp.resolution.ResolutionError();

				return new ExpressionEvaluationResult(resRes, expression);
			}

			// Each group method checks the kind again and returns null for kinds it does not
			// handle.
			switch (classifyExpressionToGroup(expression))
				{
				case ECG_PRIMARY:
				{
					return assertPrimaryExpression(expression, containingScope, symTable);
				}
					
				case ECG_UNARY_OPERATOR:
				{
					return assertUnaryExpression(expression, containingScope, symTable);
				}

				case ECG_ARITHMETIC_OPERATOR:
				{
					return assertMultiplicativeExpression(expression, containingScope, symTable);
				}

				case ECG_SHIFT_OPERATOR:
				{
					return assertShitftExpression(expression, containingScope, symTable);
				}
					
				case ECG_RELATIONAL_AND_TYPETESTING:
				{
					return assertRelational_TypeTestingExpression(expression, containingScope, symTable);
				}

				case ECG_LOGICAL_OPERATOR:
				{
					return assertLogicalExpression(expression, containingScope, symTable);
				}

				case ECG_CONDITIONAL_LOGICAL_OPERATOR:
				{
					return assertConditional_LogicalOperator(expression, containingScope);
				}

				case ECG_CONDITIONAL_CONDITIONAL_OPERATOR:
				{
					return assertConditionalExpression(expression, containingScope, symTable);
				}

				case ECG_ASSIGNMENT_OPERATOR:
				{
					return assertAssingExpresssion(expression, containingScope, symTable);
				}

				default:
					break;
			}

			return null;
		}
		
		// Retains all information recieved from the expression evaluator into an expression type
		public static com.elrevia.sci.csharp.resolution.IResolvedType getExpressionType(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope scope,
			SciSymTable symTable)
		{
			// Evaluates with the given scope and extracts the type of the resolution; both an
			// unevaluable expression and a resolution without a type yield null.
			ExpressionEvaluationResult expRes = evaluateExpression(expression, scope, symTable);
			if (expRes == null)
				return null;

			return com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(expRes.getResolutionResult());
		}

		/// <summary>
		/// Same evaluation, but the type is turned into an SciType through the given factory.
		/// </summary>
		public static com.tormera.openapi.sci.SciType getExpressionType(
			com.tormera.openapi.sci.SciExpression expression,
			com.tormera.openapi.sci.SciScope scope,
			SciTypeFactory typeFactory,
			SciSymTable symTable)
		{
			// Evaluation uses the scope passed in, while the conversion at the end uses the
			// expression's own containing scope.
			ExpressionEvaluationResult expRes = evaluateExpression(expression, scope, symTable);

			if (expRes == null)
				return null;

			com.elrevia.sci.csharp.resolution.IResolvedType resolvedType =
				com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(expRes.getResolutionResult());

			// A resolution that carries no type, such as an error, yields null here.
			if (resolvedType == null)
				return null;

			// newExpressionType builds the SciType from the resolved type, the expression and the
			// factory.
			return resolvedType.newExpressionType(expression, expression.getContainingScope(), typeFactory, symTable);
		}

		// Check if this memberaccess expression is a function call
		private static bool isDirectChildOfStatementExpression(com.tormera.openapi.sci.SciMemberAccessExpression mae)
		{
			// True only when the parent is an invoke whose function is this exact object, compared
			// by reference, so an access that appears as an argument gives false.
			com.tormera.openapi.sci.SciExpression parent = ((com.tormera.openapi.sci.SciExpression)mae).getParent();
			
			// A missing parent or a non-invoke parent means the access is not being called.
			if (parent != null && parent.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE)
			{
				com.tormera.openapi.sci.SciFunctionCallExpression fce = (com.tormera.openapi.sci.SciFunctionCallExpression)parent;
				
				return fce.getFunction() == mae;
			}
			return false;
		}

		/// <summary>
		/// Same callee test for a reference expression; callers rely on a true result before
		/// casting the parent to a function call.
		/// </summary>
		private static bool isDirectChildOfStatementExpression(com.tormera.openapi.sci.SciReferenceExpression re)
		{
			com.tormera.openapi.sci.SciExpression e = ((com.tormera.openapi.sci.SciExpression)re).getParent();
			
			// The identity check goes through object.Equals instead of == after the casts.
			return (e != null)
					&& (e.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE)
					&& ((object)((com.tormera.openapi.sci.SciFunctionCallExpression)e).getFunction()).Equals(re);
		}

		/// <summary>
		/// Resolves a name that sits directly under a member access, according to its position. As
		/// the object part it becomes this, base, a type or a simple name; as the member part the
		/// whole access is resolved. A parent that is not a member access, or a name in neither
		/// part, yields null.
		/// </summary>
		private static ExpressionEvaluationResult memberAccess(
			com.tormera.openapi.sci.SciReferenceExpression r,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			com.tormera.openapi.sci.SciExpression parentExpression = ((com.tormera.openapi.sci.SciExpression)r).getParent();
			// The 'is' test guards the cast below.
			if(!(parentExpression is com.tormera.openapi.sci.SciMemberAccessExpression))
				return null;

			com.tormera.openapi.sci.SciMemberAccessExpression ope = (com.tormera.openapi.sci.SciMemberAccessExpression)parentExpression;
			
			// r stands in the Object part of the MemberAccess expression
			if(ope.getObjectExpression() == r)
			{
				// A simple name in object position is tried as this, then base, then a type, then
				// a variable or other simple name.
				if (isSimpleName(r))
				{
					com.elrevia.sci.csharp.resolution.Resolution res;

					if (ThisAccessResolver.isThis(r))
					{
						res = ThisAccessResolver.resolve(containingScope);
					}
					else if (BaseAccessResolver.isBase(r))
					{
						res = BaseAccessResolver.resolve(r, containingScope, symTable);
					}
					else
					{
						// Type names are tried before simple names, so in X.Y a name X that
						// resolves as a type is taken as the type even if a variable named X is
						// also visible.
						com.elrevia.sci.csharp.resolution.IResolvedType type = Resolver.resolveTypeName(r.getReferenceText(), containingScope, symTable);
						if (type != null)
						{
							com.elrevia.sci.csharp.resolution.ResolutionType resType = new com.elrevia.sci.csharp.resolution.ResolutionType(type);
							return new ExpressionEvaluationResult(resType, r);
						}

						// The fallback lookup uses the reference's own containing scope, not the
						// scope passed in.
						res = SimpleNameResolver.resolve(r.getReferenceText(), ((com.tormera.openapi.sci.SciObject)r).getContainingScope(), symTable);
					}

					return new ExpressionEvaluationResult(res, r);
				}
				else
				{
					// A qualified object part is always treated as a type name; a null type is
					// still wrapped.
					string typeName = r.getReferenceText();
					com.elrevia.sci.csharp.resolution.IResolvedType type = Resolver.resolveTypeName(typeName, containingScope, symTable);
					com.elrevia.sci.csharp.resolution.ResolutionType resType = new com.elrevia.sci.csharp.resolution.ResolutionType(type);
					return new ExpressionEvaluationResult(resType, r);
				}
			}
			
			// Member expression
			else if (ope.getMemberExpression() == r)
			{
				// For the member part, the result describes the whole access or call, tied to the
				// name r.
				com.elrevia.sci.csharp.resolution.Resolution memberResolution = null;
				
				// Callee check for the member access as a whole: if it is the function of an
				// invoke, the invoke is resolved.
				com.tormera.openapi.sci.SciExpression ef = ((com.tormera.openapi.sci.SciExpression)ope).getParent();

				// Both the kind check and the function identity must hold, so the cast to a call
				// is valid only after them.
				if (ef != null && ef.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE &&
					((com.tormera.openapi.sci.SciFunctionCallExpression)ef).getFunction() == ope)
				{
					InvocationExpressionResolver ier = new InvocationExpressionResolver((com.tormera.openapi.sci.SciFunctionCallExpression)ef, containingScope, symTable);
					memberResolution = ier.resolve();
				}
				else
				{
					// The whole member access is resolved, so a namespace on the left is looked into.
					memberResolution = new MemberAccessResolver(ope, containingScope).resolve(symTable);
				}

				// Either way, the resolution reflects the enclosing call or access rather than the
				// bare member name.
				return new ExpressionEvaluationResult(memberResolution, r);
			}

			// Reached when r is neither the object nor the member part of its parent.
			return null;
		}
		
		// Check whether this expression appears like last instance in a MemberAccess series
		private static bool isLastInstanceInTheMemberAccess(com.tormera.openapi.sci.SciReferenceExpression r)
		{
			// Only checks that the parent is a member access, so it is true for both the object
			// and the member position; memberAccess sorts out which.
			com.tormera.openapi.sci.SciExpression parentExpression = ((com.tormera.openapi.sci.SciExpression)r).getParent();
			return (parentExpression != null) &&
					(parentExpression.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_MEMBER_ACCESS);
		}


		/// <summary>
		/// Resolves the call of which r is the callee and ties the call's resolution to r. The
		/// parent is cast to a call without checking, so callers must first confirm r is the
		/// function of an invoke.
		/// </summary>
		private static ExpressionEvaluationResult invoke(
			com.tormera.openapi.sci.SciReferenceExpression r,
			com.tormera.openapi.sci.SciScope containingScope,
			SciSymTable symTable)
		{
			com.tormera.openapi.sci.SciExpression parent = ((com.tormera.openapi.sci.SciExpression)r).getParent();
			InvocationExpressionResolver ier = new InvocationExpressionResolver((com.tormera.openapi.sci.SciFunctionCallExpression)parent, containingScope, symTable);
			com.elrevia.sci.csharp.resolution.Resolution resolution = ier.resolve();

			return new ExpressionEvaluationResult(resolution, r);
		}

		// Check if a Reference (Simple name) is an expression
		private static bool isSimpleName(com.tormera.openapi.sci.SciReferenceExpression r)
		{
			// A name counts as simple when its text contains no
			// NamespaceOrTypeNameResolver.NAME_SEPARATOR at all.
			string s = r.getReferenceText();
			return (s.IndexOf(NamespaceOrTypeNameResolver.NAME_SEPARATOR) == -1);
		}

		// This function transforms resolutions of types qualified variable,
		// property access, indexer access into the type
		// ResolutionValue.
		// The values of the types (enum member access, type name) comes
		// classified as error.
		// This function is used when one wants to force value evaluation
		public static com.elrevia.sci.csharp.resolution.Resolution reclassification(int newClassification, com.elrevia.sci.csharp.resolution.Resolution oldResolutionResult)
		{
			// Errors pass through unchanged, keeping the same object.
			if (oldResolutionResult.getClassification() == com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_ERROR)
				return oldResolutionResult;

			// Only conversion to a value is supported: variables, property accesses and indexer
			// accesses become a ResolutionValue with the same type and determining element.
			if (newClassification == com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_VALUE)
			{
				switch(oldResolutionResult.getClassification())
				{
					case com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_VARIABLE:
					{
						com.elrevia.sci.csharp.resolution.ResolutionVariable qrv =
							(com.elrevia.sci.csharp.resolution.ResolutionVariable)oldResolutionResult;

						return new com.elrevia.sci.csharp.resolution.ResolutionValue(
							qrv.getType(), qrv.getDeterminingElement());
					}

					case com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_PROPERTY_ACCESS:
					{
						com.elrevia.sci.csharp.resolution.ResolutionPropertyAccess rpa =
							(com.elrevia.sci.csharp.resolution.ResolutionPropertyAccess)oldResolutionResult;

						return new com.elrevia.sci.csharp.resolution.ResolutionValue(
							rpa.getType(), rpa.getDeterminingElement());
					}

					case com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_INDEXER_ACCESS:
					{
						com.elrevia.sci.csharp.resolution.ResolutionIndexerAccess ria =
							(com.elrevia.sci.csharp.resolution.ResolutionIndexerAccess)oldResolutionResult;

						return new com.elrevia.sci.csharp.resolution.ResolutionValue(
							ria.getType(), ria.getDeterminingElement());
					}

					default:
						break;
				}
			}

			// Any other source classification, or a request for any other classification, gives a
			// fresh ResolutionError.
			return new com.elrevia.sci.csharp.resolution.ResolutionError();
		}


		/// <summary>
		/// Pairs a Resolution with the expression it was computed for; the expression is needed
		/// later to find a delegate creation around a method group.
		/// </summary>
		public class ExpressionEvaluationResult
		{
			/// <summary>
			/// The expression the result belongs to, which can differ from the one evaluated, as
			/// with parentheses.
			/// </summary>
			private com.tormera.openapi.sci.SciExpression expression;

			/// <summary>
			/// May be null, for example when a resolver returned none; getReferencedElement checks
			/// for this.
			/// </summary>
			private com.elrevia.sci.csharp.resolution.Resolution intermediateResolutionResult;

			public ExpressionEvaluationResult(
				com.elrevia.sci.csharp.resolution.Resolution intermediateResolutionResult,
				com.tormera.openapi.sci.SciExpression expression)
			{
				this.expression = expression;
				this.intermediateResolutionResult = intermediateResolutionResult;
			}

			/// <summary>
			/// Null-safe accessor: a missing result becomes a ResolutionError, so callers can
			/// always read a classification.
			/// </summary>
			public static com.elrevia.sci.csharp.resolution.Resolution getResolutionResult(ExpressionEvaluationResult expEvalRes)
			{
				if (expEvalRes == null) 
					return new com.elrevia.sci.csharp.resolution.ResolutionError();

				return expEvalRes.getResolutionResult();
			}

			/// <summary>
			/// Finds the delegate type when e is an argument of a call that is itself under a
			/// new-object expression, and returns that new-object expression's type. Any other
			/// shape yields null.
			/// </summary>
			private com.tormera.openapi.sci.SciType parentMethodAssignedToArgument(com.tormera.openapi.sci.SciExpression e)
			{
				com.tormera.openapi.sci.SciExpression parent = e.getParent();

				if (parent != null && parent.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE)
				{
					// Only arguments count: if e is the call's function, there is no delegate
					// target to match.
					if (!((com.tormera.openapi.sci.SciFunctionCallExpression)parent).getFunction().Equals(e))
					{
						com.tormera.openapi.sci.SciExpression tmp = parent.getParent();
						// The grandparent must be an object creation; its type is taken as the
						// delegate type.
						if (tmp != null && tmp.getKind() == com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT)
						{
							// The type of the creation expression is the delegate's type.
							com.tormera.openapi.sci.SciType type = tmp.getType();
							return type;
						}
					}
				}
				return null;
			}

			// Traces and returns a method iff the expression referes a method or method group 
			public virtual com.tormera.openapi.sci.SciElement getReferencedElement()
			{
				// No resolution means nothing can be referenced.
				if (this.intermediateResolutionResult == null)
					return null;

				// For a type, the referenced element comes from the resolved type; a null type
				// yields null.
				if (com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_TYPE == intermediateResolutionResult.getClassification())
				{
					com.elrevia.sci.csharp.resolution.IResolvedType type = ((com.elrevia.sci.csharp.resolution.ResolutionType)intermediateResolutionResult).getType();
					if (type == null)
						return null;

					return type.getReferencedElement();
				}
				
				// A method group yields a method only when one method can be chosen.
				if (com.elrevia.sci.csharp.resolution.Resolution.RESOLUTION_METHOD_GROUP == intermediateResolutionResult.getClassification())
				{
					com.elrevia.sci.csharp.resolution.ResolutionMethodGroup tmpIntermediateResult = (com.elrevia.sci.csharp.resolution.ResolutionMethodGroup)intermediateResolutionResult;

					// A group with a single method returns that method directly.
					com.tormera.openapi.sci.SciOperation sm = tmpIntermediateResult.getSignleMethod();
					if (sm != null)
						return sm;

					// Traces the parent delegate creation expression

					com.tormera.openapi.sci.SciType parentDelegatesType = null;

					// Otherwise the expression's position is used: when it is an argument to a
					// delegate creation, the delegate type selects the compatible overload.
					parentDelegatesType = parentMethodAssignedToArgument(this.expression);


					// Without a delegate type, an overloaded group gives no single method, so null
					// is returned.
					if (parentDelegatesType != null)
					{
						com.tormera.openapi.sci.SciOperation resolvedMethod =
							tmpIntermediateResult.getCompatibleMethod(
							com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(parentDelegatesType));

						return resolvedMethod;
					}

					return null;
				}

				// Every other classification is handled by Resolution.getReferencedElementOf.
				return com.elrevia.sci.csharp.resolution.Resolution.getReferencedElementOf(intermediateResolutionResult);
			}

			/// <summary>
			/// Returns the stored resolution, which may be null.
			/// </summary>
			public virtual com.elrevia.sci.csharp.resolution.Resolution getResolutionResult()
			{
				return this.intermediateResolutionResult;
			}
		}

		/// <summary>
		/// Turns any resolution that has a type (a variable, a property access and so on) into a
		/// plain value of that type, tied to expressionFor. Used for assignments and increment or
		/// decrement operators, whose result is a value of the operand's type.
		/// </summary>
		public static ExpressionEvaluationResult newEvaluationResultTypedValueFromEvaluationResultType(
			ExpressionEvaluationResult evaluationRes,
			com.tormera.openapi.sci.SciExpression expressionFor)
		{

			// A missing evaluation, a missing resolution or a resolution without a type each yield
			// null rather than an error.
			if (evaluationRes == null)
				return null;

			com.elrevia.sci.csharp.resolution.Resolution resRes = evaluationRes.getResolutionResult();
			if (resRes == null) 
				return null;

			com.elrevia.sci.csharp.resolution.IResolvedType resIType =
				com.elrevia.sci.csharp.resolution.Resolution.getTypeOf(resRes);

			if (resIType == null) 
				return null;

			// Only the type is kept; the determining element of the original resolution is not
			// carried over.
			com.elrevia.sci.csharp.resolution.ResolutionValue resRess = new com.elrevia.sci.csharp.resolution.ResolutionValue(resIType);

			return new ExpressionEvaluationResult(resRess, expressionFor);
		}

	}
}
