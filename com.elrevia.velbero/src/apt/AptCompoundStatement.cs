//
// class com.elrevia.velbero.apt.AptCompoundStatement
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Statement node holding an ordered array of statements. AptCatchClause returns this type from
    /// getBody.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    public interface AptCompoundStatement : com.elrevia.velbero.apt
        .AptStatement
    {
        AptStatement[] getStatements();
    }

} // end of namespace com.elrevia.velbero.apt
