/*
 * A comment exposes its text and content as separate strings, a documentation flag and an array of
 * AptCommentTag.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptComment : AptObject
    {
        string getText();

        string getContent();

        bool isDocumentation();

        AptCommentTag[] getTags();
    }
}
