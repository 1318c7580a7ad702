/*
 * Holds one process-wide AutofixManager in a static field; it is null until setManager runs, and
 * each call to setManager replaces the previous one.
 */
namespace com.elrevia.velbero.core.misc.audit
{
    public class AutofixManagerAccess
    {
        private static AutofixManager ourManager = null;

        private AutofixManagerAccess()
        {
        }

        public static AutofixManager getManager()
        {
            return ourManager;
        }

        public static void setManager(AutofixManager manager)
        {
            ourManager = manager;
        }
    }
}
