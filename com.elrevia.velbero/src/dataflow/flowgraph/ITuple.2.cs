/*
 * Declares one instruction of the flow graph, a tuple whose operation is the integer opcode that
 * getCode returns. Operands are read through operands or operand, each with an abstract value
 * domain and an array of symbolic variables, and the result is one variable with its own domain.
 * Tuples belong to a basic block and are chained in a doubly linked list: getNext and getPrev walk
 * it, and insertAfter and removeFromList edit it. Tuples that transfer control name their target
 * tuples.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
   using AptDecimalDomain = com.elrevia.velbero.dataflow.values.AptDecimalDomain;
   using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
   using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
   using AptObjectConstant = com.elrevia.velbero.dataflow.values.AptObjectConstant;
   using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
   using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
   // 
   // Implements a tuple, a single assignment instruction
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface ITuple
   {

      /// <summary>
      /// Arithmetic, shift and type-test opcodes take 1 to 9. The comparison and bitwise groups
      /// below interleave, so opcode values are not grouped by kind.
      /// </summary>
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

      /// <summary>
      /// Control codes run from 40 to 47, and no constant here uses 34 to 39.
      /// </summary>
      public const int LABEL = 40;
      public const int IF = 41;
      public const int SWITCH = 42;
      public const int RETURN = 43;
      public const int GOTO = 44;
      public const int THROW = 45;
      public const int SYNC = 46;
      public const int PGOTO = 47;

      /// <summary>
      /// PHI and RHO take 50 and 51, apart from the control codes. ASSUME through AS continue from
      /// 60, and NOP is 67.
      /// </summary>
      public const int PHI = 50;
      public const int RHO = 51;
      public const int ASSUME = 60;
      public const int REQUIRE = 61;
      public const int VAR = 62;
      public const int AS = 63;
      public const int NOP = 67;

      int getCode();

      IVal[] operands();
      int nOperands();
      IVal operand(int operandNumber);
      AptValueDomain[] operandValues();
      AptValueDomain operandValue(int operandNumber);
      /// <summary>
      /// Symbolic values are an array of variables per operand, so operandSymbolicValue(i, j) reads
      /// variable j of operand i.
      /// </summary>
      IVar[][] operandsSymbolicValues();
      IVar[] operandSymbolicValues(int operandNumber);
      IVar operandSymbolicValue(int operandNumber, int valueNumber);

      /// <summary>
      /// Targets are tuples rather than blocks, and getTarget(n) picks one of the tuples in the
      /// array that targets returns.
      /// </summary>
      ITuple[] targets();
      ITuple getTarget(int targetNumber);

      IVar result();
      AptValueDomain resultValue();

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
      /// The argument is the tuple that this one is placed after, not the tuple being placed.
      /// </summary>
      void insertAfter(ITuple prevTuple);
      void removeFromList();

      com.elrevia.velbero.apt.AptObject getAptObject();
      com.elrevia.velbero.apt.AptType getTypeReference();

      void print(java.io.PrintStream @out);

      string mnemo();

      int getTupleId();
   }

}
