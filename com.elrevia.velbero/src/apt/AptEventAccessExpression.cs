//
// class com.elrevia.velbero.apt.AptEventAccessExpression
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Expression node that is both a variable access and a method call, and adds one AptEvent
    /// getter. Its JavaInterfaces string is split across two concatenated literals but still reads
    /// as the count 2 followed by both parent names.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces(
        "2;com/elrevia/velbero/apt/AptVariableAccessExpression;com/elrevia/" 
        + "velbero/apt/AptMethodCallExpression;")]
    public interface AptEventAccessExpression : com.elrevia.velbero.apt
        .AptVariableAccessExpression, com.elrevia.velbero.apt
        .AptMethodCallExpression
    {
        AptEvent getEvent();
    }

} // end of namespace com.elrevia.velbero.apt
