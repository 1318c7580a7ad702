/*
 * Reports modifiers that repeat what the enclosing class already implies: on interface members, on
 * members of final classes and on members of anonymous class bodies, each check switched by its
 * own parameter. visitClass and visitObjectCreationExpression choose a modifier mask and a class
 * kind. checkMembers walks methods, fields and nested classes, and checkModifiers lists the masked
 * modifiers each member actually declares. Each offending member gets one message listing all its
 * redundant modifiers, plus a changeModifiers autofix for the same mask.
 */
namespace com.elrevia.velbero.audit.plugin
{
	
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObjectCreationExpression = com.elrevia.velbero.apt.AptObjectCreationExpression;
	using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using RefactoringAutofixFactory = com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory;
	using SafeArrayList = com.elrevia.velbero.util.SafeArrayList;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	using StringBuffer = System.Text.StringBuilder;
	public class UMM : AuditRuleImpl
	{
		/// <summary>
		/// Class-kind bits passed as classType and tested with a bitwise AND in checkMembers.
		/// </summary>
		private const int IS_INTERFACE = 1;
		private const int IS_FINAL = 2;
		private const int IS_ANONYMOUS = 4;
		/// <summary>
		/// Masks applied to the value returned by getDeclaredModifiers, so they must match its bit
		/// layout.
		/// </summary>
		private const int MODIFIER_PUBLIC = 1;
		private const int MODIFIER_PROTECTED = 4;
		private const int MODIFIER_STATIC = 16;
		private const int MODIFIER_FINAL = 32;
		private const int MODIFIER_ABSTRACT = 1024;
		/// <summary>
		/// All three flags stay false until setParameters runs, so no member is checked before
		/// then.
		/// </summary>
		private bool checkInterfaceMembers;
		private bool checkAnonymousClasses;
		private bool checkFinalClasses;
		public UMM():base(6)
		{
		}
		public override void  visitClass(AptClass type)
		{
			UMM uMM = this;

			// An interface is handled only by this branch; the final-class branch is reached only
			// for classes that are not interfaces or when interface checks are off.
			if (checkInterfaceMembers && type.isInterface())
			{
				uMM.checkMembers(type.getMethods(), "AuditUMM.method", "AuditUMM.interface", MODIFIER_ABSTRACT | MODIFIER_PUBLIC, IS_INTERFACE);

				uMM.checkMembers(type.getFields(), "AuditUMM.field", "AuditUMM.interface", MODIFIER_PUBLIC | MODIFIER_STATIC | MODIFIER_FINAL, IS_INTERFACE);
				uMM.checkMembers(type.getInnerClasses(), "AuditUMM.nested", "AuditUMM.interface", MODIFIER_STATIC | MODIFIER_PUBLIC, IS_INTERFACE);
			}
			else if (checkFinalClasses && type.isFinal())
			{
				// In final classes report 'final' and 'protected' methods
				// and 'protected' fields and nested classes
				uMM.checkMembers(type.getMethods(), "AuditUMM.method", "AuditUMM.final", MODIFIER_FINAL | MODIFIER_PROTECTED, IS_FINAL);
				uMM.checkMembers(type.getFields(), "AuditUMM.field", "AuditUMM.final", MODIFIER_PROTECTED, IS_FINAL);
				uMM.checkMembers(type.getInnerClasses(), "AuditUMM.nested", "AuditUMM.final", MODIFIER_PROTECTED, IS_FINAL);
			}
		}
		public override void  visitObjectCreationExpression(AptObjectCreationExpression expr)
		{
			UMM uMM = this;

			AptClass body = expr.getClassBody();
			if (checkAnonymousClasses && body != null)
			{

				// Every public or protected member of an anonymous class body is reported, except
				// overriding methods, which checkMembers skips.
				uMM.checkMembers(body.getMethods(), "AuditUMM.method", "AuditUMM.anonymous", MODIFIER_PUBLIC | MODIFIER_PROTECTED, IS_ANONYMOUS);
				uMM.checkMembers(body.getFields(), "AuditUMM.field", "AuditUMM.anonymous", MODIFIER_PUBLIC | MODIFIER_PROTECTED, IS_ANONYMOUS);
				uMM.checkMembers(body.getInnerClasses(), "AuditUMM.nested", "AuditUMM.anonymous", MODIFIER_PUBLIC | MODIFIER_PROTECTED, IS_ANONYMOUS);
			}
		}
		public override void  setParameters(IParameterRegistry registry)
		{
			checkInterfaceMembers = registry.getBooleanValue("check-interface", true);
			checkAnonymousClasses = registry.getBooleanValue("check-anonymous", true);
			checkFinalClasses = registry.getBooleanValue("check-final", true);
		}
		private void  checkMembers(AptDeclaration[] decls, System.String memberName, System.String classTypeName, int checks, int classType)
		{
			UMM uMM = this;

            for (int i = 0; i < decls.Length; i++)
			{
				// In final and anonymous classes don't look at overridden methods
				if ((classType & (IS_FINAL | IS_ANONYMOUS)) != 0 && decls[i] is AptMethod)
				{
					AptMethod[] overridden = ((AptMethod) decls[i]).getOverridden();
					if (overridden.Length > 0)
					{
						continue;
					}
				}
				System.String[] errors = uMM.checkModifiers(decls[i], checks);
				
				if (errors.Length > 0)
				{
					IAuditMessage msg = null;
					// A single modifier uses AuditUMM.1; several are joined with ", " into
					// AuditUMM.2, for example "'abstract', 'public'".
					if (errors.Length == 1)
					{
						msg = uMM.message(decls[i], "AuditUMM.1", new System.Object[]{errors[0], uMM.getMessageString(memberName), uMM.getMessageString(classTypeName)});
					}
					else
					{
						StringBuffer sb = new StringBuffer(errors[0]);
						for (int j = 1; j < errors.Length; j++)
							sb.Append(", " + errors[j]);
						msg = uMM.message(decls[i], "AuditUMM.2", new System.Object[]{sb.ToString(), uMM.getMessageString(memberName), uMM.getMessageString(classTypeName)});
					}
					if (msg != null)
						RefactoringAutofixFactory.changeModifiers(msg, uMM.getAutoFixName(msg), decls[i], checks, 0);
				}
			}
		}
		// Here we use an original flag that is a modifier combination
		// because "abstract" field impossible and final abstract possible.
		// Therefore we have function 'checkModifiers(flag)'.
		private System.String[] checkModifiers(AptDeclaration decl, int flag)
		{
            // Modifiers are listed in the fixed order abstract, public, static, protected, final.
            // Example: an interface method declared public abstract, checked with flag 1025,
            // yields "'abstract'" then "'public'".
            SafeArrayList ret = new SafeArrayList();
            int mods = decl.getDeclaredModifiers();
			if ((mods & flag & MODIFIER_ABSTRACT) != 0)
                ret.add("'abstract'");
			if ((mods & flag & MODIFIER_PUBLIC) != 0)
                ret.add("'public'");
			if ((mods & flag & MODIFIER_STATIC) != 0)
                ret.add("'static'");
			if ((mods & flag & MODIFIER_PROTECTED) != 0)
                ret.add("'protected'");
			if ((mods & flag & MODIFIER_FINAL) != 0)
                ret.add("'final'");
			return (System.String[]) ret.toArray(new System.String[ret.size()]);
		}
	}
}
