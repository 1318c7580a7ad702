/*
 * Audit rule run on each class: for an abstract class that isn't an interface, it reports when no
 * method or property has every bit of modifier flag 2048. It also reports the public constructors
 * as one parent message with a sub-message for each constructor.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class ACD:AuditRule
	{
		public ACD():base(4)
		{
			
		}
		
		public override void visitClass(AptClass type)
		{
			if (!type.isInterface() && type.isAbstract())
			{
				if (!containsDeclaration(type.getAllMethods(), 2048, false) && !containsDeclaration(type.getAllProperties(), 2048, false))
				{
					message(type, "AuditACD.1", new System.Object[]{type});
				}
				AptDeclaration[] cs = getPublicDeclarations((AptDeclaration[]) type.getConstructors());
				reportDeclarations(type, cs, "AuditACD.2", "AuditACD.2.1");
			}
		}
		
		/// <summary>
		/// With all false, it returns true at the first declaration that has every bit of flag;
		/// with all true, it returns false at the first one that lacks them. An empty array returns
		/// all itself, for example false for an any-check.
		/// </summary>
		public static bool containsDeclaration(AptDeclaration[] decls, int flag, bool all)
		{
			for (int i = 0; i < decls.Length; i++)
			{
				if ((decls[i].getModifiers() & flag) == flag)
				{
					if (!all)
						return true;
				}
				else if (all)
					return false;
			}
			return all;
		}
		
		private AptDeclaration[] getPublicDeclarations(AptDeclaration[] decls)
		{
			SafeArrayList list = new SafeArrayList();
			for (int i = 0; i < decls.Length; i++)
				if (decls[i].isPublic())
					list.add(decls[i]);
			return (AptDeclaration[]) list.toArray(new AptDeclaration[list.size()]);
		}
		
		private void reportDeclarations(AptClass type, AptDeclaration[] decls, String key, String subKey)
		{
			// A class with no public constructors gets no parent message at all.
			if (decls.Length > 0)
			{
				IAuditMessage parent = message(type, key, new System.Object[]{type});
				for (int i = 0; i < decls.Length; i++)
					message(parent, decls[i], subKey, new System.Object[]{decls[i]});
			}
		}
	}
}
