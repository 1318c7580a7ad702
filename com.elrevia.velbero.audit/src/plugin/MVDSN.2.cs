/*
 * Reports a declaration whose name also resolves, in an enclosing class or package, to a member of
 * another kind or from another declaring class. visitDeclaration skips compilation units and
 * packages and walks the parent chain of every other declaration. At a class it looks up visible
 * members, and at a package it looks up package members. Each conflicting member becomes a
 * sub-message, labeled field or method, under one main message.
 */
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class MVDSN : AuditRule
	{
		public MVDSN() : base(4)
		{
		}

        public override void visitDeclaration(AptDeclaration decl)
        {
			switch (decl.getKind())
			{
				case AptObject.COMPILATION:
				case AptObject.PACKAGE:
				break;
				
				default:
				AptObject obj = decl;
				AptClass declClass = decl.getDeclaringClass();
				string name = decl.getName();
				IAuditMessage msg = null;
				while ((obj = obj.getParent()) != null)
				{
					AptDeclaration member;
					
					if (!(obj is AptClass) || (member = ((AptClass) obj).findVisibleMember(name)) == null)
					{
						if (!(obj is AptPackage))
							continue;
						member = ((AptPackage) obj).findMember(name);
						// A package lookup that finds the declaring class itself is skipped for
						// constructors, because a constructor shares its class's name.
						if (member == null || (member == declClass && decl.getKind() == AptObject.CONSTRUCTOR))
							continue;
					}
					if (member.getDeclaringClass() != declClass || member.getKind() != decl.getKind())
					{
						// The main message is created on the first conflict and reused for later
						// ones; while it is null, no sub-message is added.
						if (msg == null) 
							msg = this.message(decl, "AuditMVDSN.1", new object[]{decl});
						if (msg != null)
						{
							string sb = member.getKind() != AptObject.METHOD ? "AuditMVDSN.field" : "AuditMVDSN.method";
							string tmpString = Messages.getString(sb);
							this.message(msg, member, "AuditMVDSN.2", new object[]{tmpString, member});
						}
					}
				}
				break;
				
			}
		}
	}
}
