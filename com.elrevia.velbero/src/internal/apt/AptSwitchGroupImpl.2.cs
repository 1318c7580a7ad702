namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptSwitchGroup;")]
	public class AptSwitchGroupImpl : AptObjectImpl, com.elrevia.velbero.apt.AptSwitchGroup
	{
		private com.elrevia.velbero.apt.AptCaseLabel[] labels;
		private com.elrevia.velbero.apt.AptStatement[] statements;

		virtual public com.elrevia.velbero.apt.AptCaseLabel[] getCaseLabels()
		{
			return labels;
		}
		
		/// <summary> Returns the labels associated with this switch group.</summary>
		/// <returns> the lable array.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptLabel[] getLabels()
		{
			// Case labels are returned through the wider label type; the same array is exposed,
			// not a copy.
			return ((com.elrevia.velbero.apt.AptLabel[])labels);
		}
		
		virtual public com.elrevia.velbero.apt.AptStatement[] getStatements()
		{
			return ((com.elrevia.velbero.apt.AptStatement[])statements);
		}
		
		/// <summary> Tests whether this switch group contains any default labels.
		/// 
		/// </summary>
		/// <returns> true if one of the labels is a default label.
		/// </returns>
		virtual public bool isDefaultGroup()
		{
			// Throws if the label array is null; an empty group of labels is never a default
			// group.
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].isDefault())
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary> Tests whether the last statement of this group intenionally falls
		/// through to the next group.
		/// 
		/// </summary>
		/// <returns> true <tt>if the last statement of this group intenionally</tt> falls
		/// to the next group.
		/// 
		/// </returns>
		virtual public bool isFallThrogh()
		{
			// Reads only the FALL_THROUGH bit, which nothing in this class sets; it comes from
			// outside.
			return((this.mask & FALL_THROUGH) != 0);
		}
		
		/// <summary> Tests whether this switch group is labelled as unsafe. A switch group
		/// is labelled as unsafe if and only if the parser cannot prove that the
		/// group contains no unsafe statements.
		/// 
		/// </summary>
		/// <returns> true if the switch group is labelled as unsafe;
		/// false if the switch group does not contain any unsafe statements.
		/// </returns>
		virtual public bool isUnsafe()
		{
			return ((this.mask & UNSAFE) != 0);
		}
		
		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSwitchGroup(this);
		}
		
		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Labels are visited before statements, matching source order.
			visitor.visit(labels);
			visitor.visitStatements(statements);
		}
		
		/// <summary>
		/// Kind code 23 marks a switch group; the unsafe flag is recorded only as a mask bit.
		/// </summary>
		public AptSwitchGroupImpl(object ast, com.elrevia.velbero.apt.AptCaseLabel[] labels, com.elrevia.velbero.apt.AptStatement[] statements, bool @unsafe) : base(23, ast)
		{
			
			this.labels = labels;
			this.statements = statements;
			
			if (@unsafe)
			{
				mask |= UNSAFE;
			}
		}
	}
}
