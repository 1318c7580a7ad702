/*
 * Value domain for reference values, adding null-state flags, array and string checks, an
 * array-length integral domain, a compile-time type and equality tests against another object
 * domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	[JavaInterface]
	public interface AptObjectDomain : AptValueDomain
	{
		/// <summary>
		/// The four flags are distinct powers of two, so any set of them fits in one int; for
		/// example CONTAINS_NULL | MAY_BE_NON_NULL is 9.
		/// </summary>
		public const int CONTAINS_NULL = 1;
		public const int CONTAINS_NON_NULL = 2;
		public const int MAY_BE_NULL = 4;
		public const int MAY_BE_NON_NULL = 8;
		
		int getMask();
		
		bool containsNull();
		
		bool containsNonNull();
		
		bool isNull();
		
		bool mayBeNull();
		
		bool mayBeNonNull();
		
		bool isArrayDomain();
		
		bool isStringDomain();
		
		AptIntegralDomain arrayLengthDomain();
		
		/// <summary>
		/// The length range of one dimension of an array of several dimensions; arrayLengthDomain
		/// where no length of that dimension is kept.
		/// </summary>
		AptIntegralDomain arrayLengthDomain(int dimension);
		
		com.elrevia.velbero.apt.AptType getCompileTimeType();
		
		AptBooleanDomain doEQ(AptObjectDomain domain);
		
		AptBooleanDomain doNE(AptObjectDomain domain);
		
		object MemberwiseClone();
	}
}
