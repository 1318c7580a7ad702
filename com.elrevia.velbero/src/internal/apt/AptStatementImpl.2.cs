namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
	public class AptStatementImpl : AptObjectImpl, com.elrevia.velbero.apt.AptStatement
	{
		public static com.elrevia.velbero.apt.AptStatement[] EMPTY_STMT_SET;
		private static readonly com.elrevia.velbero.apt.AptLabel[] NULL_LABEL_ARRAY = new com.elrevia.velbero.apt.AptLabel[0] ;
		
		private com.elrevia.velbero.apt.AptLabel[] labels;
		
		virtual public com.elrevia.velbero.apt.AptLabel[] getLabels()
		{
			return labels;
		}
		
		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitStatement(this);
		}
		
		public AptStatementImpl(int kind, object ast) : base(kind, ast)
		{
			// Starts with a shared empty array rather than null, so getLabels never returns null
			// unless addLabels is given null.
			this.labels = NULL_LABEL_ARRAY;
		}
		
		/// <summary> Adds labels to this statement.
		/// 
		/// </summary>
		/// <param name="labels">  the labels to add.
		/// </param>
		virtual public void addLabels(com.elrevia.velbero.apt.AptLabel[] labels)
		{
			// Labels start as an empty array, so in practice the merge branch runs; merging keeps
			// existing labels first and appends the new ones after them.
			if (this.labels == null)
			{
				this.labels = labels;
			}
			else
			{
				// Example: two existing labels and three new ones give a five-slot array, old
				// labels in slots 0 to 1, new ones in 2 to 4. A null argument throws here.
				com.elrevia.velbero.apt.AptLabel[] newLabels = new com.elrevia.velbero.apt.AptLabel[labels.Length + this.labels.Length];
				
				// copy existing labels into new array
				java.lang.System.arraycopy(this.labels, 0, newLabels, 0, this.labels.Length);
				
				// copy new labels into the array
				java.lang.System.arraycopy(labels, 0, newLabels, this.labels.Length, labels.Length);
				
				this.labels = newLabels;
			}
		}
		
		public com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple label;
		
		/// <summary> Tests whether this statement is labelled as unsafe. A statement is
		/// labelled as unsafe if and only if the parser cannot prove that the
		/// statement contains no unsafe statements.
		/// 
		/// </summary>
		/// <returns> true if the statement is labelled as unsafe;
		/// false if the statement does not contain any unsafe statements.
		/// </returns>
		virtual public bool isUnsafe()
		{
			// UNSAFE is a bit in the inherited mask; other bits may be set at the same time.
			return ((this.mask & UNSAFE) != 0);
		}
		
		static AptStatementImpl()
		{
			EMPTY_STMT_SET = new com.elrevia.velbero.apt.AptStatement[0] ;
		}
	}
}
