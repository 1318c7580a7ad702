using System;
using com.elrevia.velbero.util;
using com.ms.vjsharp.lang;
using AptClass = com.elrevia.velbero.apt.AptClass;
using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
using AptMethod = com.elrevia.velbero.apt.AptMethod;
using AptModifier = com.elrevia.velbero.apt.AptModifier;
using AptPosition = com.elrevia.velbero.apt.AptPosition;
using AptObjectCreationExpression = com.elrevia.velbero.apt.AptObjectCreationExpression;
using IAuditMessage = com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using ESAutoFix = com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;
using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
using Messages = com.elrevia.velbero.audit.impl.Messages;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Modifier is declared unnecessarily. 
	/// An audit rule for finding modifiers that are implied by, or meaningless in, the context in which
	/// they are used.  For example, all methods of an interface are implicitly "public" and "abstract".
	/// Methods declared in a final class are implicitly final.  Member classes declared in an interface
	/// are implicitly public and static.  Members of an anonymous class cannot be reached as public or
	/// protected members.
	/// </summary>
	public class UMM:AuditRule
	{
		//modifier flags as reported by AptDeclaration.getDeclaredModifiers()
		private const int PUBLIC = 1;
		/// <summary>
		/// These bit values must match the bits returned by getDeclaredModifiers and getModifier; a
		/// wrong value silently matches the wrong keyword.
		/// </summary>
		private const int PROTECTED = 4;
		private const int STATIC = 16;
		private const int FINAL = 32;
		private const int ABSTRACT = 2048;

		//optionable parameters
		private bool checkInterface;
		/// <summary>
		/// All three checks default to on when the registry gives no value.
		/// </summary>
		private bool checkAnonymous;
		private bool checkFinal;
		
        /// <summary>
        /// Visits classes for the interface and final-class checks, and object creations for the
        /// anonymous-class checks.
        /// </summary>
        public UMM()
            : base(CLASS | OBJECT_CREATION_EXPRESSION)
        {
        }
        /// <summary> 
        /// This method is called when class declarations are found to check
        /// if member methods, fields, or nested classes carry modifiers 
        /// that are implied by an interface or a final class. 
        /// </summary>
        /// <param name="type">Parsed code of the class declaration</param>
        public override void visitClass(AptClass type)
        {
            // An interface is never also checked as a final class, because of the else branch.
            if (checkInterface && type.isInterface())
            {
                // Interface methods are implicitly public and abstract, so either keyword is
                // reported.
                visitMembers(type.getMethods(), "AuditUMM.method", 
                    "AuditUMM.interface", ABSTRACT | PUBLIC, 1);
                // Interface fields are implicitly public, static and final.
                visitMembers(type.getFields(), "AuditUMM.field", "AuditUMM.interface", FINAL | PUBLIC | STATIC, 1);
                // Member types declared in an interface are implicitly public and static.
                visitMembers(type.getInnerClasses(), "AuditUMM.nested", 
                    "AuditUMM.interface", PUBLIC | STATIC, 1);
            }
            else if (checkFinal && type.isFinal())
            {
                // In a final class no subclass exists, so final on methods and protected on
                // members add nothing.
                visitMembers(type.getMethods(), "AuditUMM.method", 
                    "AuditUMM.final", FINAL | PROTECTED, 2);
                visitMembers(type.getFields(), "AuditUMM.field", "AuditUMM.final", PROTECTED, 2);
                visitMembers(type.getInnerClasses(), "AuditUMM.nested", "AuditUMM.final", PROTECTED, 2);
            }
        }
        /// <summary> 
        /// This method is called when a new expression is found that creates an 
        /// anonymous class to check if its member methods, fields, or nested 
        /// classes are declared public or protected.  
        /// </summary>
        /// <param name="expr">Parsed code of the object creation expression</param>
        public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
        {
            // Only object creations that carry a class body declare an anonymous class.
            if (checkAnonymous)
            {
                AptClass body = expr.getClassBody();
                if (body != null)
                {
                    // Anonymous class members cannot be reached by name from outside, so public
                    // and protected are reported.
                    visitMembers(body.getMethods(), "AuditUMM.method", "AuditUMM.anonymous",
                        PUBLIC | PROTECTED, 4);
                    visitMembers(body.getFields(), "AuditUMM.field", "AuditUMM.anonymous",
                        PUBLIC | PROTECTED, 4);
                    visitMembers(body.getInnerClasses(), "AuditUMM.nested", "AuditUMM.anonymous",
                        PUBLIC | PROTECTED, 4);
                }
            }
        }
        /// <summary>
        /// This method is called when the IAPI is about to run a selected set of 
        /// rules.
        /// </summary>
        /// <param name="registry">A registry holding the plug-in's input parameters</param>
        public override void setParameters(IParameterRegistry registry)
        {
            // Must run before any visit, since the visit methods read these flags.
            checkInterface = registry.getBooleanValue("check-interface", true);
            checkAnonymous = registry.getBooleanValue("check-anonymous", true);
            checkFinal = registry.getBooleanValue("check-final", true);
        }
        // purpose:     Check the modifiers of the specified set of declarations to determine
        //              if they meet the criteria for declaration-specific modifiers to be 
        //              unnecessary.  If an unnecessary modifier is found, generate a warning
        //              message and create a fix for it.
        // parameters:  declarations - array of declarations to check
        //              memberType - message key naming the kind of member
        //              location - message key naming the declaring location (e.g. interface, final)
        //              modifiers - int representing modifiers to look for
        //              count - kind of declaring location: 1 interface, 2 final class, 4 anonymous class
        private void visitMembers(AptDeclaration[] declarations, String memberType, 
            String location, int modifiers, int count)
        {
            for (int n = 0; n < declarations.Length; n++)
            {
                // The mask 6 covers final-class (2) and anonymous (4) contexts. There, an
                // overriding method's modifier may be required, so such methods are skipped.
                if (((count & 6) != 0) && declarations[n] is AptMethod)
                {
                    AptMethod[] overriddenMethods = ((AptMethod)declarations[n]).getOverridden();
                    if (overriddenMethods.Length != 0)
                        continue;//have to skip methods that override other methods
                }

                // Only the modifiers both declared and inside the given mask are listed, so each
                // context reports only its own set.
                String[] mods = getModifiers(declarations[n], modifiers);
                if (mods.Length > 0)
                {
                    IAuditMessage msg = null;
                    // One modifier uses the single form of the message; several are joined as
                    // "'public', 'static'" for the plural form.
                    if (mods.Length == 1)
                        msg = message(declarations[n], "AuditUMM.1", 
                            new Object[]{mods[0], Messages.getString(memberType), 
                            Messages.getString(location)});
                    else
                    {
                        java.lang.StringBuffer buf = new java.lang.StringBuffer(mods[0]);
                        for (int i = 1; i < mods.Length; i++)
                            buf.append(", ").append(mods[i]);
                        msg = message(declarations[n], "AuditUMM.2",
                            new Object[]{buf.ToString(), Messages.getString(memberType), 
                            Messages.getString(location)});
                    }
                    // A suppressed message comes back as null, and then no fix is added.
                    addFix(msg, declarations[n], modifiers);
                }
            }
        }
        // purpose -- add the fix for the unnecessary modifiers
        private void addFix(IAuditMessage msg, AptDeclaration decl, int modifiers)
        {
            // The fix is created lazily, so a declaration whose matching modifiers have no
            // position gets no empty fix.
            if (msg != null)
            {
                ESAutoFix fix = null;
                AptModifier[] declModifiers = decl.getModifiersList();
                for (int n = 0; n < declModifiers.Length; n++)
                    if ((declModifiers[n].getModifier() & modifiers) != 0)
                    {
                        AptPosition pos = declModifiers[n].getPosition();
                        if (pos != null)
                        {
                            if (fix == null)
                                fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
                            // Removes the keyword together with its following space so the
                            // declaration stays well formed.
                            fix.removeWithSpace(pos);
                        }
                    }
            }
        }
        // purpose:  Return an array of Strings representing the modifiers for the given 
        //           declaration that are within the provided scope
        private String[] getModifiers(AptDeclaration decl, int scope)
        {
            // The order of these checks fixes the order of keywords in the message: abstract,
            // public, static, protected, final.
            SafeArrayList strings = new SafeArrayList();
            //Note this doesn't use AptDeclaration.getModifiersAsString() method to build the
            //String because we need to selectively identify particular modifiers
            int declModifiers = decl.getDeclaredModifiers();
            if ((declModifiers & scope & ABSTRACT) != 0)
                strings.add("'abstract'");
            if ((declModifiers & scope & PUBLIC) != 0)
                strings.add("'public'");
            if ((declModifiers & scope & STATIC) != 0)
                strings.add("'static'");
            if ((declModifiers & scope & PROTECTED) != 0)
                strings.add("'protected'");
            if ((declModifiers & scope & FINAL) != 0)
                strings.add("'final'");
            return (String[])strings.toArray(new String[strings.size()]);
        }
    }
}
