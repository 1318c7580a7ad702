/*
 * Finds user variables by key, and creates user variables from front-end variables or temporaries
 * tied to the tuple that produces them.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface IValueTable
   {
      IUserVariable findUserVariable(object key);
      IUserVariable addUserVariable(com.elrevia.velbero.apt.AptVariable @var, int varKind);
      ITempVariable addTempVariable(int type, ITuple source);
   }

}
