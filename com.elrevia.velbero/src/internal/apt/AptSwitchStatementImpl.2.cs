/*
 * Represents a switch statement as a selector expression plus an array of switch groups. The
 * default group and the flat list of case labels are both found by scanning the groups in array
 * order.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptSwitchStatement;")]
	public class AptSwitchStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptSwitchStatement
	{
		virtual public com.elrevia.velbero.apt.AptExpression getSelector()
		{
			return ((com.elrevia.velbero.apt.AptExpression)selector);
		}
		
		virtual public com.elrevia.velbero.apt.AptSwitchGroup[] getBody()
		{
			return ((com.elrevia.velbero.apt.AptSwitchGroup[])body);
		}
		
		virtual public void setBody(com.elrevia.velbero.apt.AptSwitchGroup[] groups)
		{
			body = groups;
		}
		
		/// <summary> Returns the default switch group or null.
		/// 
		/// </summary>
		/// <returns> the switch group with the default label.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptSwitchGroup getDefaultGroup()
		{
			// Groups are scanned in order and the first one that reports a default label is
			// returned; with an empty body the loop does not run and the result is null.
			for (int i = 0; i < body.Length; i++)
			{
				if (body[i].isDefaultGroup())
				{
					return body[i];
				}
			}
			return null;
		}
		
		/// <summary> Returns the case labels for this statement.</summary>
		/// <returns> the list of all case labels.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptCaseLabel[] getCaseLabels()
		{
			// The flat array is built once, on the first call, from the body held at that moment,
			// and the same array is returned on later calls. For example, groups with labels [a,
			// b] and [c] give [a, b, c].
			if (caseLabels == null)
			{
				com.elrevia.velbero.util.SafeArrayList list = new com.elrevia.velbero.util.SafeArrayList();
				for (int i = 0; i < body.Length; i++)
				{
					com.elrevia.velbero.apt.AptCaseLabel[] g = body[i].getCaseLabels();
					for (int j = 0; j < g.Length; j++)
					{
						list.add(g[j]);
					}
				}
				caseLabels = ((com.elrevia.velbero.apt.AptCaseLabel[]) list.toArray(new com.elrevia.velbero.apt.AptCaseLabel[list.size()]));
			}
			return caseLabels;
		}

		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSwitchStatement(this);
		}

		public override void visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// The selector is visited before the groups.
			visitor.visitExpression(selector);
			visitor.visit(body);
		}

		public AptSwitchStatementImpl(object ast, com.elrevia.velbero.apt.AptExpression selector, com.elrevia.velbero.apt.AptSwitchGroup[] groups) : base(6, ast)
		{
			
			this.selector = selector;
			this.body = groups;

		}
		private com.elrevia.velbero.apt.AptExpression selector;
		private com.elrevia.velbero.apt.AptSwitchGroup[] body;
		private com.elrevia.velbero.apt.AptCaseLabel[] caseLabels;
	}
}
