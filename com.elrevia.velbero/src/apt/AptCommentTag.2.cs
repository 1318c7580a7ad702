/*
 * A comment tag reports a position, an int kind, a tag string and a value string; the constants 0
 * to 5 are consecutive codes, not combinable bit flags.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterface]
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
}
