/*
 * Base contract for an operand: a value is either a variable or a constant, which getValueType or
 * the two test methods tell apart.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface IVal
   {

      // 
      // Value types
      // 
      public const int VARIABLE = 1;
      public const int CONSTANT = 2;

      int getValueType();
      int getValueKind();

      // 
      // Support methods
      // 
      bool isConstant();
      bool isVariable();
   }

}
