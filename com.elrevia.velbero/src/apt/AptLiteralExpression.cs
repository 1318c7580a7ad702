/*
 * A literal returns its value as an object or through typed getters for boolean, long, int, char,
 * double and string, plus getText.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
    [JavaInterface]
    public interface AptLiteralExpression : AptExpression
    {
        object getValue();

        bool getBooleanValue();

        long getLongValue();

        int getIntValue();

        char getCharValue();

        double getDoubleValue();

        string getStringValue();

        string getText();
    }
}
