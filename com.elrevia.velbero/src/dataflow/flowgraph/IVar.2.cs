/*
 * A variable value that extends IVal with a name and a kind code, which getVariableKind returns.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVal;")]
   public interface IVar : IVal
   {
      // 
      // Variable kind
      // 
      public const int TEMPORARY = 1;
      /// <summary>
      /// Kind codes run from 1 to 7, so any other value is not a kind defined here.
      /// </summary>
      public const int LOCAL = 2;
      public const int PARAMETER = 3;
      public const int THIS = 4;
      public const int SUPER = 5;
      public const int EXTERNAL = 6;
      public const int MEMBER = 7;

      string getName();
      int getVariableKind();
      bool isTemp();
   }

}
