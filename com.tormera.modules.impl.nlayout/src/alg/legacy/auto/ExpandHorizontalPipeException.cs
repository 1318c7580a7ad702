/*
 * Exception whose public howMuch field holds the integer given to its constructor.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed class ExpandHorizontalPipeException : java.lang.Exception
    {
        public int howMuch;

        public ExpandHorizontalPipeException(int howMuch)
        {
            this.howMuch = howMuch;
        }
    }
}
