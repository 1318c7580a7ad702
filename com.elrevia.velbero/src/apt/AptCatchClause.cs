//
// class com.elrevia.velbero.apt.AptCatchClause
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Object node returning an AptVariable and an AptCompoundStatement, the statement interface
    /// whose getter yields an array of statements.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptCatchClause : com.elrevia.velbero.apt.AptObject
    {
        AptVariable getParameter();
        AptCompoundStatement getBody();
    }

} // end of namespace com.elrevia.velbero.apt
