/*
 * Finds same-named methods or constructors of one class whose parameter lists match pair by pair
 * through equality or assignability, and reports groups whose members differ in access code.
 * visitClass runs processMethods once for constructors and once for methods. putMethod sorts each
 * method into groups kept in the groups map, and MethodGroup.contains adds a group to violations
 * when it admits a member with different access. Both collections are cleared after each pass, so
 * nothing carries over between passes or classes.
 */
using System;
using System.Collections;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.audit.plugin;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> The rule checks methods (and constructors) of a class that share
	/// the same name and have assignment-compatible parameter types.
	/// If the access of such methods differs, a warning is issued.
	/// </summary>
	public class IMCM:AuditRuleImpl
	{
		private const int JAVA_LANGUAGE = 1;

		public IMCM():base(4)
		{
			groups = new java.util.HashMap();
			violations = new java.util.HashSet();
		}
		public override void  visitClass(AptClass decl)
		{
			processMethods(decl.getConstructors(), "AuditIMCM.1.2", "AuditIMCM.2.2");
			processMethods(decl.getMethods(), "AuditIMCM.1.1", "AuditIMCM.2.1");
		}
		private void  processMethods(AptMethod[] methods, System.String msg1, System.String msg2)
		{
			for (int i = 0; i < methods.Length; i++)
				putMethod(methods[i]);
			groups.clear();
			java.util.Iterator keysEnum = violations.iterator();
			while (keysEnum.hasNext())
			{
				
				MethodGroup gr = (MethodGroup)keysEnum.next();
				
				gr.generateMessage(msg1, msg2);
			}
			violations.clear();
		}
		private void  putMethod(AptMethod method)
		{
			AptVariable[] parameters = method.getParameters();
			// Parameterless methods never join a group, because contains could not find any
			// differing parameter to set eq.
			if (parameters.Length == 0)
				return ;
			// A method that no existing group accepts becomes the head of a new group stored under
			// its name.
			if (!findGroup(method))
			{
				MethodGroup grp = new MethodGroup(this, method);
				System.Collections.ArrayList al = (System.Collections.ArrayList) groups.get(method.getName()) ?? new System.Collections.ArrayList();
				al.Add(grp);
				groups.put(method.getName(), al);
			}
		}
		private bool findGroup(AptMethod method)
		{
			System.Collections.ArrayList list = (System.Collections.ArrayList) groups.get(method.getName());
			if (list == null)
				return false;
			System.Collections.IEnumerator elem = list.GetEnumerator();
			// The first group that accepts the method wins, so a method joins at most one group.
			while (elem.MoveNext())
			{
				MethodGroup gr = (MethodGroup) elem.Current;
				if (gr.contains(method))
					return true;
			}
			return false;
		}
		private class MethodGroup
		{
			// The methods of the group
			public System.Collections.ArrayList methods;
			// The method the others are compared with
			public AptMethod head;
			private IMCM owner;
			
			public MethodGroup(IMCM owner, AptMethod method)
			{
				this.owner = owner;
				methods = new System.Collections.ArrayList();
				head = method;
				methods.Add(method);
			}
			
			public virtual bool contains(AptMethod method)
			{
				// Accepts only equal-length lists where every parameter pair is equal or
				// assignable and at least one pair differs. The direction follows access code: if
				// method's code is lower than head's, head's type must be assignable to method's,
				// otherwise the reverse. A pair assignable only the other way is tolerated but
				// does not set eq. Example: head f(Object) and method f(String) with an equal or
				// higher code pass, because String is assignable to Object.
				AptVariable[] paramsA = head.getParameters();
				AptVariable[] paramsB = method.getParameters();
				if (paramsA.Length != paramsB.Length)
					return false;
				int access1 = ODCM.getAccessCode(head);
				int access2 = ODCM.getAccessCode(method);
				bool eq = false;
				for (int i = 0; i < paramsA.Length; i++)
				{
					AptType argTypeA = paramsA[i].getType();
					AptType argTypeB = paramsB[i].getType();
					if (!argTypeA.Equals(argTypeB))
					{
						if (access2 < access1)
						{
							if (argTypeA.isAssignableTo(argTypeB))
								eq = true;
							else if (!(argTypeB.isAssignableTo(argTypeA)))
								return false;
						}
						else
						{
							if (argTypeB.isAssignableTo(argTypeA))
								eq = true;
							else if (!(argTypeA.isAssignableTo(argTypeB)))
								return false;
						}
					}
				}
				if (!eq)
					return false;
				methods.Add(method);
				
				// The member with the lowest code becomes head, so it is the reference for later
				// comparisons and for the messages.
				if (access2 < access1)
					head = method;
				if (access1 != access2)
					owner.violations.add(this);
				return true;
			}
			
			public virtual void  generateMessage(System.String msg1, System.String msg2)
			{
				System.Object[] objArray = new System.Object[] { head };
				IAuditMessage parentMessage = owner.message(head, "AuditIMCM.1", objArray);
				System.String accessStr1 = getAccessStr(head);
				System.Collections.IEnumerator iter = methods.GetEnumerator();
				while (iter.MoveNext())
				{
					AptMethod m = (AptMethod) iter.Current;
					
					// Members with head's access, including head itself, get msg1; the others get
					// msg2, which names both access texts.
					if (ODCM.getAccessCode(m) == ODCM.getAccessCode(head))
					{
						owner.message(parentMessage, m, msg1, new System.Object[] { m.getName(), accessStr1 });
					}
					else
					{
						owner.message(parentMessage, m, msg2, new System.Object[] { m.getName(), getAccessStr(m), accessStr1 });
					}
				}
			}
			
			private System.String getAccessStr(AptMethod method)
			{
				// Checks run from public downward, with protected plus internal tested before
				// either one alone. Internal reads as package for Java, and a method with no flag
				// set also reads as package.
				if (method.isPublic())
					return "public";
				if (method.isProtected() && method.isInternal())
					return "protected internal";
				if (method.isProtected())
					return "protected";
				if (method.isInternal())
					return method.getLanguage() == JAVA_LANGUAGE ? "package" : "internal";
				if (method.isPrivate())
					return "private";
				return "package";
			}
		}
		/// <summary>
		/// Maps a method name to its list of MethodGroup; cleared after each processMethods pass.
		/// </summary>
		private java.util.HashMap groups;
		/// <summary>
		/// A set, so a group reports only once however many differing members it admits.
		/// </summary>
		private java.util.HashSet violations;
	}
}
