/*
 * Returns a group of tuples as a single array.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface ITupleSet
   {
      ITuple[] getTuples();
   }

}
