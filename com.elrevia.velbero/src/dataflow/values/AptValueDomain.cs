/*
 * Root contract for every abstract value. Kind tests such as isNumeric and isObject pair with the
 * as conversions to the typed domains. intersect and join each combine this domain with another
 * and return the result as a new AptValueDomain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterface]
	public interface AptValueDomain
	{
		com.elrevia.velbero.apt.AptExpression getSymbolicValue();
		
		com.elrevia.velbero.apt.AptType frontEndType();
		
		bool isNumeric();
		
		bool isIntegral();
		
		bool isFloatingPoint();
		
		bool isDecimal();
		
		bool isBoolean();
		
		bool isVoid();
		
		bool isBad();
		
		bool isObject();
		
		bool isStruct();
		
		bool isMethod();
		
		AptBooleanDomain asBoolean();
		
		AptDecimalDomain asDecimal();
		
		AptFloatingPointDomain asFloatingPoint();
		
		AptIntegralDomain asIntegral();
		
		AptObjectDomain asObject();
		
		AptStructDomain asStruct();
		
		AptMethodDomain asMethod();
		
		int getValueType();
		
		bool isEmpty();
		
		bool isFullDomain();
		
		bool isConstant();
		
		bool isAntiConstant();
		
		bool equalsValue(AptValueDomain domain);
		
		AptValueDomain intersect(AptValueDomain domain);
		
		AptValueDomain join(AptValueDomain domain);
		
		string printBrief(int language);
		
		/// <summary>
		/// Declared with an object result on every domain interface, so a caller casts the result
		/// back to the domain type it needs.
		/// </summary>
		object MemberwiseClone();
	}
}
