/*
 * Decides whether an expression is an overloadable C# operator, using its expression kind code or,
 * for the true and false operators, its reference text. The binary and unary checks are
 * independent, and isOverloadableOperator combines them. OverloadResolutionContext holds integer
 * constants naming the places where overload resolution can occur.
 */
using com.elrevia.sci.jcparser;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.@enum;
using java.lang;
using java.util;

namespace com.elrevia.sci.csharp {
	/// <summary>Implements the rule 22.4.3 Overload resolution. </summary>
	public class OperatorResolver
	{

		public static Resolution resolveUnaryOperator(SciExpression expression, SciScope containingScope, SciTypeFactory typeFactory)
		{
			return new ResolutionError();
		}

        private static java.util.ArrayList getExtendsClassList(SciClass aClass, java.util.ArrayList list) {
            java.util.ArrayList returnList = new  java.util.ArrayList();
            if (CSharpLanguage.isObject(aClass)) {
                return new java.util.ArrayList();
            }
            return getExtendsClassList(getExtendsClass(aClass), list);
        }

        /// <summary>
        /// Takes only the first entry of the class's extends list. It returns null when that list
        /// is empty or its first entry does not reference a SciClass.
        /// </summary>
        private static SciClass getExtendsClass(SciClass aClass) {
            SciInheritanceEnumeration inheritances = aClass.getExtendsList().inheritances();
            if (inheritances.hasMoreElements()) {
                SciElement element = inheritances.nextSciInheritance().getReferencedElement();
                if (element is SciClass)
                    return (SciClass)element;
            }
            return null;
        }

		/// <summary>
		/// The unary check runs first, and the binary check is reached only when the unary check
		/// returns false.
		/// </summary>
		public static bool isOverloadableOperator(SciExpression expression)
		{
			return isOverloadableUnaryOperator(expression) || isOverloadableBinaryOperator(expression);
		}

		/// <summary>
		/// Any expression whose kind is in this fixed set of kind codes counts as overloadable.
		/// Every other kind returns false.
		/// </summary>
		public static bool isOverloadableBinaryOperator(SciExpression expression)
		{
			switch (expression.getKind())
			{
				case	41	:
				case	42	:
				case	44	:
				case	43	:
				case	45	:
				case	28	:
				case	27	:
				case	29	:
				case	38	:
				case	39	:
				case	31	:
				case	32	:
				case	33	:
				case	34	:
				case	35	:
				case	36	: return true;
				default		: break;
			}
			return false;
		}

		/// <summary>
		/// Kind codes are tried first. Only if none match is the expression tested as a reference
		/// whose text names the true or false operator.
		/// </summary>
		public static bool isOverloadableUnaryOperator(SciExpression expression)
		{
			switch (expression.getKind())
			{
				case 	46 : 
				case	47 :
				case	26 :
				case	30 :
				case 	48 :
				case 	50 :
				case	49 :
				case	51 :
					return true;
				default : break;
			}

			if (expression is SciReferenceExpression)
			{
				SciReferenceExpression r = (SciReferenceExpression)expression;
				return isTrueOperator(r) || isFalseOperator(r);
			}

			return false;
		}

		public static bool isTrueOperator(SciReferenceExpression expression)
		{
                return isEvaluationOperator("true", expression);
		}

        public static bool isFalseOperator(SciReferenceExpression expression)
        {
            return isEvaluationOperator("false", expression);
        }

		/// <summary>
		/// Matches only when the whole reference text equals the given name, so a longer or
		/// qualified name does not count.
		/// </summary>
		private static bool isEvaluationOperator(string name, SciReferenceExpression expression)
        {
            string operatorName = expression.getReferenceText();
            return StringImpl.equals(name, operatorName);
        }
	}

	/// <summary>
	/// Each context is a distinct integer from 1 to 4.
	/// </summary>
	public class OverloadResolutionContext
	{
		public const int INVOCATION_EXPRESSION = 1;
		public const int OBJECT_CREATION_EXPRESSION = 2;
		public const int ELEMENT_ACCESS = 3; // arraz or indexer
		public const int INVOCATION_OF_OPERATOR = 4; // user-defined or some standard conversion operators
	}

}
