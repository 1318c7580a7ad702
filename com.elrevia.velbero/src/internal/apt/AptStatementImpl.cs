/*
 * Common base for statement nodes. It keeps the labels attached to a statement and a pseudo flag,
 * and reports the unsafe bit from the inherited mask. Subclasses fix the kind and supply their own
 * children.
 */
using System;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
	public class AptStatementImpl:AptObjectWithCachedPosition, com.elrevia.velbero.apt.AptStatement
	{
		[JavaFlags(28)]
		public static readonly com.elrevia.velbero.apt.AptStatement[] EMPTY_STMT_SET = new com.elrevia.velbero.apt.AptStatement[0];
		private static readonly com.elrevia.velbero.apt.AptLabel[] EMPTY_LABEL_SET = new com.elrevia.velbero.apt.AptLabel[0];
		private com.elrevia.velbero.apt.AptLabel[] labels;
		public LabelTuple label;
		private bool isPseudoFlag;

		public virtual com.elrevia.velbero.apt.AptLabel[] getLabels()
		{
			return labels;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitStatement(this);
		}

		public AptStatementImpl(AptSourceAccessor sourceAccessor, int kind, Object ast):base(sourceAccessor, kind, ast)
		{
			// New statements start as not pseudo and with the shared empty label set.
			isPseudoFlag = false;
			labels = EMPTY_LABEL_SET;
		}

		public virtual  void  addLabels(com.elrevia.velbero.apt.AptLabel[] labels)
		{
			// When the current label array is null, the given array is adopted and shared rather
			// than copied. Otherwise a new array holds the old labels first and the new ones
			// after, e.g. [L1] plus [L2, L3] gives [L1, L2, L3].
			if (this.labels == null)
			{
				this.labels = labels;
			}
			else
			{
				com.elrevia.velbero.apt.AptLabel[] merged = new com.elrevia.velbero.apt.AptLabel[labels.Length + this.labels.Length];
				java.lang.System.arraycopy(this.labels, 0, merged, 0, this.labels.Length);
				java.lang.System.arraycopy(labels, 0, merged, this.labels.Length, labels.Length);
				this.labels = merged;
			}
		}

		public virtual bool isUnsafe()
		{
			return (mask & UNSAFE) != 0;
		}

		public virtual bool isPseudo()
		{
			return isPseudoFlag;
		}

		public virtual  void  setPseudo(bool flag)
		{
			isPseudoFlag = flag;
		}
	}
}
