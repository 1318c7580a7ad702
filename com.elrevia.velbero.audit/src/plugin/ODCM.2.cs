/*
 * Checks that a class's members appear in a configured order and reports the first member that
 * breaks it. setParameters stores the decl_order ordinal in declOrder. visitClass then runs
 * checkDeclarationOrder, which passes each adjacent pair to compareDeclaration. Ordinal 0 orders
 * by kind through compareKind, ordinal 1 by access through compareAccess, and any other ordinal
 * reports nothing.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class ODCM : AuditRule
	{
		/// <summary>
		/// 0 means order by kind and 1 means order by access; it stays 0 if the parameter is
		/// absent.
		/// </summary>
		private int declOrder;

		/// <summary>
		/// Ranks access from public 1 through protected internal 2, protected 3 and internal 4 to 5
		/// for the rest; compareKind subtracts ranks, so fields with the lower rank must come
		/// first.
		/// </summary>
		public static int getAccessCode(AptDeclaration decl)
		{
			if (decl.isPublic())
				return 1;
			if (decl.isProtected() && decl.isInternal())
				return 2;
			if (decl.isProtected())
				return 3;
			if (decl.isInternal())
				return 4;
			return 5;
		}

		public ODCM() : base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			IAuditMessage msg = null;
			AptDeclaration decl = this.checkDeclarationOrder(type);
			if (decl != null)
			{
				if (declOrder == 0)
				{
					msg = this.message(decl, "AuditODCM.1", new object[]{decl});
				}
				else
					if (declOrder == 1)
					{
						msg = this.message(decl, "AuditODCM.2", new object[]{decl});
					}
			}
		}

		public override void setParameters(IParameterRegistry registry)
		{
			// The value is read from the analyzer's own registry, not from the registry passed in.
			IEnumParameter param = (IEnumParameter) ((AuditRule) this).getAnalyzer().getParameterRegistry()
				.getParameter("decl_order", 4);
			if (param != null)
				this.declOrder = param.getOrdinalValue();
		}

		private int compareAccess(AptDeclaration decl1, AptDeclaration decl2)
		{
			// Returns 1 only when a public or internal member follows a private or protected one,
			// so private x then public y is reported; it never returns 0.
			if (decl2.isPublic() || decl2.isInternal())
			{
				if (decl1.isPrivate() || decl1.isProtected())
					return 1;
			}
			return -1;
		}

		private int compareKind(AptDeclaration decl1, AptDeclaration decl2)
		{
			if (decl1 is AptVariable)
			{
				if (!(decl2 is AptVariable))
					return -1;
				if (decl1.isStatic())
				{
					if (!decl2.isStatic())
						return -1;
				}
				else
				{
					if (decl2.isStatic())
						return 1;
				}
				// Fields of the same static-ness are ordered by access rank: a protected field (3)
				// before a public one (1) gives 2, which is reported.
				return ODCM.getAccessCode(decl1) - ODCM.getAccessCode(decl2);
			}
			else
				if (decl2 is AptVariable)
				{
					// A non-field followed by a field is out of order, so fields must lead.
					return 1;
				}
			// Methods must come after every non-field member, and constructors must come before
			// the other methods.
			if (decl1 is AptMethod)
			{
				if (!(decl2 is AptMethod))
					return 1;
				AptMethod m1 = (AptMethod) decl1;
				AptMethod m2 = (AptMethod) decl2;
				if (m1.isConstructor())
				{
					if (!m2.isConstructor())
						return -1;
				}
				else
				{
					if (m2.isConstructor())
						return 1;
				}
			}
			else
				if (decl2 is AptMethod)
				{
					return -1;
				}
			return 0;
		}

		private AptDeclaration checkDeclarationOrder(AptClass type)
		{
			AptDeclaration[] members = type.getMembers();
			// The loop starts at 1 so each member is compared with its predecessor; fewer than two
			// members returns null.
			for (int i = 1; i < members.Length; i++)
			{
				if (this.compareDeclaration(members[i - 1], members[i]))
				  return members[i];
			}
			return null;
		}

		private bool compareDeclaration(AptDeclaration decl1, AptDeclaration decl2)
		{
			return declOrder == 0 && this.compareKind(decl1, decl2) > 0 || declOrder == 1 && 
				this.compareAccess(decl1, decl2) > 0;
		}
	}
}
