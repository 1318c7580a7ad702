/*
 * Turns autofix requests from audit rules into fixes attached to an audit message, through one
 * static RefactoringAutofixBridge set by setAutofixBridge. Every helper does nothing while no
 * bridge is set and adds nothing when the bridge returns null, so rules can call the helpers
 * without checks of their own. Only createAddCommentAutofix hands the fix back instead of
 * attaching it.
 */
using com.elrevia.velbero.core.audit;
namespace com.elrevia.velbero.core.misc.audit
{
    /// <summary> 
    /// Creates an autofix from user data
    /// </summary>
    public class RefactoringAutofixFactory
    {
        /// <summary>
        /// Shared by all callers; while it is null, every helper below returns without effect.
        /// </summary>
        private static RefactoringAutofixBridge ourAutofixBridge = null;

        public static void setAutofixBridge(RefactoringAutofixBridge autofixBridge)
        {
            // Replaces any earlier bridge; passing null turns every helper back into a no-op.
            ourAutofixBridge = autofixBridge;
        }

        public static void changeStaticAccesToBase(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptExpression access, com.elrevia.velbero.apt.AptClass declaringClass)
        {
            // With no bridge, the message is left without a fix rather than failing.
            if (ourAutofixBridge == null)
            {
                return ;
            }
            AutoFix fix = ourAutofixBridge.createChangeStaticAccesToBaseAutofix(autoFixName, access, declaringClass);
            // The bridge may decline by returning null, and then nothing is added to the message.
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void changeAccesToStaticBase(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptExpression expression, com.elrevia.velbero.apt.AptDeclaration declaration)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Same guard, create and attach sequence, using the access-to-static-base creator with
            // the expression and the declaration.
            AutoFix fix = ourAutofixBridge.createChangeAccesToStaticBaseAutofix(autoFixName, expression, declaration);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void changeModifiers(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptVariable declaration, int toRemove, int toAdd)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Variable overload; C# picks it at compile time when the argument's static type is
            // AptVariable, even though an AptDeclaration overload exists. toRemove and toAdd are
            // forwarded unchanged.
            AutoFix fix = ourAutofixBridge.createChangeModifiersAutofix(autoFixName, declaration, toRemove, toAdd);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void changeModifiers(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptDeclaration declaration, int toRemove, int toAdd)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Reached when the argument's static type is AptDeclaration, including a variable
            // typed that way, so the bridge's declaration creator handles it.
            AutoFix fix = ourAutofixBridge.createChangeModifiersAutofix(autoFixName, declaration, toRemove, toAdd);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void reEnumerate(IAuditMessage m, string autoFixName, int initValue, com.elrevia.velbero.apt.AptVariable[] constants)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // initValue and the constants array go to the bridge unchanged; this class does not
            // check the array for null or for being empty.
            AutoFix fix = ourAutofixBridge.createReEnumerateAutofix(autoFixName, initValue, constants);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void addParentheses(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptExpression[] aptExpressions)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // All the expressions share one fix: the bridge builds a single AutoFix from the whole
            // array.
            AutoFix fix = ourAutofixBridge.createAddParenthesesAutofix(autoFixName, aptExpressions);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void remove(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptDeclaration declaration)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Declaration overload of remove; as with changeModifiers, the static type of the
            // argument picks between this and the variable overload.
            AutoFix fix = ourAutofixBridge.createRemoveAutofix(autoFixName, declaration);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void remove(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptVariable variable)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Variable overload of remove, chosen for arguments typed AptVariable.
            AutoFix fix = ourAutofixBridge.createRemoveAutofix(autoFixName, variable);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void addBraces(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptStatement stmt)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Hands the statement to the bridge's brace creator; a null result leaves the message
            // unchanged.
            AutoFix fix = ourAutofixBridge.createAddBracesAutofix(autoFixName, stmt);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void addCast(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptExpression expression, string fqName)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // fqName is forwarded as text; nothing here checks it against the model.
            AutoFix fix = ourAutofixBridge.createAddCastAutofix(autoFixName, expression, fqName);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void replaceCast(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptCastExpression expression, com.elrevia.velbero.apt.AptClass declaringClass)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Passes the existing cast expression together with a class, for the bridge to build
            // the replacement.
            AutoFix fix = ourAutofixBridge.createReplaceCastAutofix(autoFixName, expression, declaringClass);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void replaceEQExpressionByEquals(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptBinaryExpression expr)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Takes the binary expression as a whole; handling of its operands is left to the
            // bridge.
            AutoFix fix = ourAutofixBridge.createReplaceEQExpressionByEqualsAutofix(autoFixName, expr);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void fixLongLiteralExpression(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptLiteralExpression expr)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // The literal expression is the only input; the bridge builds the fix from it.
            AutoFix fix = ourAutofixBridge.createLongLiteralExpressionAutofix(autoFixName, expr);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static void removeParentheses(IAuditMessage m, string autoFixName, com.elrevia.velbero.apt.AptExpression expr)
        {
            if (ourAutofixBridge == null)
            {
                return ;
            }
            // Counterpart of addParentheses for a single expression.
            AutoFix fix = ourAutofixBridge.createRemoveParenthesesAutofix(autoFixName, expr);
            if (fix != null)
            {
                m.addAutoFix(fix);
            }
        }

        public static AutoFix createAddCommentAutofix(string autoFixName, com.elrevia.velbero.apt.AptPosition pos, string text)
        {
            // Unlike the helpers above, this returns the fix, or null when no bridge is set, so
            // the caller attaches it and must handle null.
            if (ourAutofixBridge == null)
            {
                return null;
            }
            return ourAutofixBridge.createAddCommentAutofix(autoFixName, pos, text);
        }
    }
}
