/*
 * A group of case labels and the statements they lead to inside a switch. It has the fixed kind
 * 23, and visitors walk the labels before the statements.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptSwitchGroup;")]
	public class AptSwitchGroupImpl:AptObjectWithCachedPosition, com.elrevia.velbero.apt.AptSwitchGroup
	{
		private com.elrevia.velbero.apt.AptCaseLabel[] labels;
		private com.elrevia.velbero.apt.AptStatement[] statements;

		public virtual com.elrevia.velbero.apt.AptCaseLabel[] getCaseLabels()
		{
			return labels;
		}

		public virtual com.elrevia.velbero.apt.AptLabel[] getLabels()
		{
			// Returns the same array as getCaseLabels, seen through the wider label type.
			return labels;
		}

		public virtual com.elrevia.velbero.apt.AptStatement[] getStatements()
		{
			return statements;
		}

		public virtual bool isDefaultGroup()
		{
			// Returns true as soon as any label is a default label, so a group with no labels is
			// never a default group.
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].isDefault())
				{
					return true;
				}
			}
			return false;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSwitchGroup(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visit(labels);
			visitor.visitStatements(statements);
		}

		public virtual bool isFallThrogh()
		{
			return (mask & FALL_THROUGH) != 0;
		}

		public virtual bool isUnsafe()
		{
			return (mask & UNSAFE) != 0;
		}

		public AptSwitchGroupImpl(AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptCaseLabel[] labels, com.elrevia.velbero.apt.AptStatement[] statements, bool @unsafe):base(sourceAccessor, 23, ast)
		{
			this.labels = labels;
			this.statements = statements;
			// Unsafe is recorded only as a bit in the inherited mask. Fall-through is read from
			// the same mask but is never set here.
			if (@unsafe)
				mask |= UNSAFE;
		}

		public virtual bool isPseudo()
		{
			return false;
		}
	}
}
