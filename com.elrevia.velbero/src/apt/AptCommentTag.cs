//
// class com.elrevia.velbero.apt.AptCommentTag
//

using java.lang;

namespace com.elrevia.velbero.apt
{
    /// <summary>
    /// Declares six integer kind constants, 0 to 5, alongside getters for a position, an int kind
    /// and two strings. Because it extends no other interface, it has no JavaInterfaces attribute.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AptCommentTag
    {
        public const int UNKNOWN = 0;
        public const int RETURNS = 1;
        public const int THROWS = 2;
        public const int PARAM = 3;
        public const int AUTHOR = 4;
        public const int VERSION = 5;
        AptPosition getPosition();
        int getKind();
        string getTag();
        string getValue();
    }

} // end of namespace com.elrevia.velbero.apt
