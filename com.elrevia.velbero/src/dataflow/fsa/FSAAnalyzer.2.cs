/*
 * Receives the state result recorded for one analyzed program object.
 */
namespace com.elrevia.velbero.dataflow.fsa
{
   using com.elrevia.velbero.apt;
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface FSAAnalyzer
   {
      void noteResult(AptObject obj, FSAState s);
   }

}
