//
// class com.elrevia.velbero.apt.AptComment
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Object node that gives two strings, a documentation flag and an array of AptCommentTag. That
    /// tag interface carries a position, an int kind and two strings for each tag.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    public interface AptComment : com.elrevia.velbero.apt.AptObject
    {
        string getText();
        string getContent();
        bool isDocumentation();
        AptCommentTag[] getTags();
    }

} // end of namespace com.elrevia.velbero.apt
