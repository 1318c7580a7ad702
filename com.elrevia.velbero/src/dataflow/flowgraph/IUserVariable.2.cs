/*
 * Extends IVar with a name and an object key, and IValueTable.findUserVariable looks variables up
 * by that key.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   // 
   // Implements a read/write variable
   // 
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVar;")]
   public interface IUserVariable : IVar
   {
      string getName();
      object getKey();
   }

}
