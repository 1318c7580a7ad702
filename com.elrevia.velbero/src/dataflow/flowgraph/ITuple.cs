/*
 * One instruction of the flow graph. It holds an int code, operands with their value domains and
 * symbolic variable values, a result, and jump targets. Prev and next links chain the tuples and
 * can be edited in place with insertAfter and removeFromList.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ITuple
	{
		int getCode();
		IVal operand(int operandNumber);
		values.AptValueDomain operandValue(int operandNumber);
		/// <summary>
		/// Operands are indexed by operandNumber, and each operand may have several symbolic values
		/// indexed by valueNumber. operandsSymbolicValues returns every operand's array at once,
		/// one array per operand.
		/// </summary>
		IVar operandSymbolicValue(int operandNumber, int valueNumber);
		IVar[] operandSymbolicValues(int operandNumber);
		IVar[][] operandsSymbolicValues();
		values.AptValueDomain[] operandValues();
		int nOperands();
		IVal[] operands();
		ITuple getTarget(int targetNumber);
		ITuple[] targets();
		IVar result();
		values.AptValueDomain resultValue();
		IBasicBlock basicBlock();
		bool isTarget();
		bool transfersControl();
		bool isUsed();
		bool hasSideEffect();
		bool isConstant();
		bool isAssertGenerated();
		ITuple getNext();
		ITuple getPrev();
		/// <summary>
		/// The argument is the tuple that this one is placed after.
		/// </summary>
		void insertAfter(ITuple prevTuple);
		void removeFromList();
		com.elrevia.velbero.apt.AptObject getAptObject();
		com.elrevia.velbero.apt.AptType getTypeReference();
		string printBrief();
		int getTupleId();
		string mnemo();
	}

	/// <summary>
	/// Codes come in blocks: 1 to 33, then 40 to 47 (IF, GOTO, RETURN, THROW and similar), then 50
	/// and 51, then 60 to 71. The numbers 34 to 39, 48, 49 and 52 to 59 are not used here, so a new
	/// code placed there does not clash with an existing one.
	/// </summary>
	public static class ITuple_Fields
	{
		public const int MUL = 1;
		public const int DIV = 2;
		public const int MOD = 3;
		public const int ADD = 4;
		public const int SUB = 5;
		public const int SL = 6;
		public const int SR = 7;
		public const int USR = 8;
		public const int IOF = 9;
		public const int LT = 10;
		public const int GT = 11;
		public const int BAND = 12;
		public const int BOR = 13;
		public const int BXOR = 14;
		public const int INC = 15;
		public const int DEC = 16;
		public const int LE = 17;
		public const int GE = 18;
		public const int EQ = 19;
		public const int NE = 20;
		public const int UPL = 21;
		public const int NEG = 22;
		public const int COM = 23;
		public const int NOT = 24;
		public const int IDX = 25;
		public const int MBR = 26;
		public const int CALL = 27;
		public const int CAST = 28;
		public const int NEW = 29;
		public const int NEWARR = 30;
		public const int ASG = 31;
		public const int LENGTH = 32;
		public const int INIT = 33;
		public const int LABEL = 40;
		public const int IF = 41;
		public const int SWITCH = 42;
		public const int RETURN = 43;
		public const int GOTO = 44;
		public const int THROW = 45;
		public const int SYNC = 46;
		public const int PGOTO = 47;
		public const int PHI = 50;
		public const int RHO = 51;
		public const int ASSUME = 60;
		public const int REQUIRE = 61;
		public const int VAR = 62;
		public const int AS = 63;
		public const int POW = 64;
		public const int IN = 65;
		public const int INDIRECT = 66;
		public const int NOP = 67;
		public const int DELETE = 68;
		public const int COMMA = 69;
		public const int ADDRESS_OF = 70;
		public const int TYPEID_EQ = 71;
	}
}
