/*
 * A switch statement node of kind 6, made of a selector expression and its groups. Visitors walk
 * the selector, then the groups. The case labels of all groups can also be read as one flat list.
 */
using System;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptSwitchStatement;")]
	public class AptSwitchStatementImpl:AptStatementImpl, com.elrevia.velbero.apt.AptSwitchStatement
	{
		private com.elrevia.velbero.apt.AptExpression selector;
		private com.elrevia.velbero.apt.AptSwitchGroup[] groups;
		private com.elrevia.velbero.apt.AptCaseLabel[] cases;

		public virtual com.elrevia.velbero.apt.AptExpression getSelector()
		{
			return selector;
		}

		public virtual com.elrevia.velbero.apt.AptSwitchGroup[] getBody()
		{
			return groups;
		}

		/// <summary>
		/// Replaces the groups after construction. getCaseLabels uses whatever groups are present
		/// when it first runs.
		/// </summary>
		public virtual  void  setBody(com.elrevia.velbero.apt.AptSwitchGroup[] groups)
		{
			this.groups = groups;
		}

		public virtual com.elrevia.velbero.apt.AptSwitchGroup getDefaultGroup()
		{
			// The first group holding a default label wins, and null is returned if no group has
			// one.
			for (int i = 0; i < groups.Length; i++)
			{
				if (groups[i].isDefaultGroup())
				{
					return groups[i];
				}
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptCaseLabel[] getCaseLabels()
		{
			// The list is built on the first call by copying every group's labels in group order,
			// e.g. groups with [a, b] and [c] give [a, b, c]. The result is then kept in cases and
			// returned on later calls.
			if (cases == null)
			{
				SafeArrayList l = new SafeArrayList();
				for (int i = 0; i < groups.Length; i++)
				{
					com.elrevia.velbero.apt.AptCaseLabel[] lab = groups[i].getCaseLabels();
					for (int j = 0; j < lab.Length; j++)
					{
						l.add(lab[j]);
					}
				}
				cases = (com.elrevia.velbero.apt.AptCaseLabel[]) l.toArray(new com.elrevia.velbero.apt.AptCaseLabel[l.size()]);
			}
			return cases;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSwitchStatement(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitExpression(selector);
			visitor.visit(groups);
		}

		public AptSwitchStatementImpl(AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptExpression selector, com.elrevia.velbero.apt.AptSwitchGroup[] groups):base(sourceAccessor, 6, ast)
		{
			this.selector = selector;
			this.groups = groups;
		}
	}
}
