/*
 * Flags same-named constructors or methods in a class whose parameter lists differ only by
 * assignable types and whose access codes differ. Constructors and then methods each go through
 * one pass: every member with parameters is offered to the Conflict groups stored under its name,
 * joins the first that accepts it, or else starts a new group. A group that gains a member with a
 * different access code registers in conflicts, and each registered group is reported at the end
 * of the pass. Both collections are cleared after every pass, so nothing carries over between
 * passes or classes.
 */
using System;
using System.Collections;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// JLC-14: Methods and Constructors in a class should not have the same name and different
	/// prototypes if it is possible to determine, at compile time, which method will be
	/// called.
	/// </summary>
	public class IMCM : AuditRule
	{
		/// <summary>
		/// Maps a method name to the Conflict groups started under that name in the current pass.
		/// </summary>
		private Hashtable names;
		/// <summary>
		/// Groups whose members have differing access codes; only these produce messages.
		/// </summary>
		private java.util.HashSet conflicts;
		
		public IMCM() : base(4/*JAVA*/)
		{
			names = new Hashtable();
			conflicts = new java.util.HashSet();
		}
		
		public override void  visitClass(AptClass decl)
		{
			check(decl.getConstructors(), "AuditIMCM.1.2", "AuditIMCM.2.2");
			check(decl.getMethods(), "AuditIMCM.1.1", "AuditIMCM.2.1");
		}
		
		private void  check(AptMethod[] methods, System.String error, System.String warning)
		{
			for (int index = 0; index < methods.Length; index++)
				check(methods[index]);
			
			// Clearing here keeps constructors and methods from being grouped together.
			names.Clear();
			java.util.Iterator it = conflicts.iterator();
			while (it.hasNext())
			{
				Conflict conflict = (Conflict) it.next();
				conflict.generateMessage(error, warning);
			}
			conflicts.clear();
		}
		
		private void  check(AptMethod method)
		{
			AptVariable[] parameters = method.getParameters();
			// Parameterless members are never grouped or reported.
			if (parameters.Length == 0)
				return ;
			// When it returns true, the accepting group has already added the method.
			if (!conflictExists(method))
			{
				Conflict conflict = new Conflict(this, method);
				ArrayList conflictsWithSameName = (ArrayList) names[method.getName()];
				if (conflictsWithSameName == null)
				{
					conflictsWithSameName = new ArrayList();
					names[method.getName()] = conflictsWithSameName;
				}
				conflictsWithSameName.Add(conflict);
			}
		}
		
		private bool conflictExists(AptMethod method)
		{
			ArrayList conflictsWithSameName = (ArrayList) names[((AptDeclaration) method).getName()];
			if (conflictsWithSameName == null)
				return false;
			System.Collections.IEnumerator it = conflictsWithSameName.GetEnumerator();
			while (it.MoveNext())
			{
				Conflict conflict = (Conflict) it.Current;
				if (conflict.contains(method))
					return true;
			}
			return false;
		}
		
		private class Conflict
		{
			public ArrayList methods;
			public AptMethod match;
			private IMCM owner;

			private void  InitBlock(IMCM enclosingInstance)
			{
				owner = enclosingInstance;
			}
			
			public Conflict(IMCM enclosingInstance, AptMethod method) : base()
			{
				InitBlock(enclosingInstance);
				methods = new ArrayList();
				match = method;
				methods.Add(method);
			}
			
		    /// <summary>
		    /// Accepts a method with as many parameters as match if, at every position where the
		    /// types differ, the type from the side with the higher access code (the new method on
		    /// a tie) is assignable to the other for at least one position. Assignability only in
		    /// reverse is skipped, and no assignability either way rejects the method. Identical
		    /// parameter lists return false because sameType stays unset.
		    /// </summary>
		    public virtual bool contains(AptMethod method)
			{
				AptVariable[] params1 = match.getParameters();
				AptVariable[] params2 = method.getParameters();
				if (params1.Length != params2.Length)
					return false;
				int access1 = ODCM.getAccessCode(match);
				int access2 = ODCM.getAccessCode(method);
				bool sameType = false;
				for (int i = 0; i < params1.Length; i++)
				{
					AptType type1 = params1[i].getType();
					AptType type2 = params2[i].getType();
					if (!type1.Equals((System.Object) type2))
					{
						if (access2 < access1)
						{
							if (type1.isAssignableTo(type2))
								sameType = true;
							else if (!type2.isAssignableTo(type1))
								return false;
						}
						else
						{
							if (type2.isAssignableTo(type1))
								sameType = true;
							else if (!type1.isAssignableTo(type2))
								return false;
						}
					}
				}
				if (!sameType)
					return false;
				methods.Add(method);
				// The member with the lowest access code becomes match, and the others are
				// reported against it.
				if (access2 < access1)
					match = method;
				if (access1 != access2)
					owner.conflicts.add(this);
				return true;
			}
			public virtual void  generateMessage(System.String msg1, System.String msg2)
			{
				IMCM enclosingInstance = owner;
				// Each member, match included, then gets a child message: msg1 if its access code
				// equals match's, otherwise msg2, which also names its own access.
				IAuditMessage msg = enclosingInstance.message(match, "AuditIMCM.1", new System.Object[] {match});
				
				System.String matchAccess = accessToString(match);
				
				System.Collections.IEnumerator it = methods.GetEnumerator();
				while (it.MoveNext())
				{
					AptMethod method = (AptMethod) it.Current;
					if (ODCM.getAccessCode(method) == ODCM.getAccessCode(match))
					{
						enclosingInstance.message(msg, method, msg1, new System.Object[] {method.getName(), matchAccess});
					}
					else
					{
						enclosingInstance.message(msg, method, msg2, new System.Object[] {method.getName(), accessToString(method), matchAccess});
					}
				}
			}
			
			private System.String accessToString(AptMethod method)
			{
				if (method.isPublic())
					return "public";
				// This is checked before plain protected so that the two flags together give the
				// combined word.
				if (method.isProtected() && method.isInternal())
					return "protected internal";
				if (method.isProtected())
					return "protected";
				if (method.isInternal())
					return method.getLanguage() != AptLanguageKind.CSHARP?"package":"internal";
				if (method.isPrivate())
					return "private";
				return "package";
			}
		}
	}
}
