/*
 * Represents a named label that holds the statement it marks and the statements that refer to it.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptLabel;")]
	public class AptLabelImpl : AptObjectImpl, AptLabel
	{
		private string name;
		private AptStatement target;
		private SafeArrayList references;
		public AptLabelImpl next;

		public virtual AptStatement getTarget()
		{
			return target;
		}

		public virtual void setTarget(AptStatement target)
		{
			this.target = target;
		}

		public virtual AptStatement[] getReferences()
		{
			// Copies the list into a new array, so later addReference calls do not change an array
			// already returned.
			return (AptStatement[])references.toArray(new AptStatement[((java.util.ArrayList)references).size()]);
		}

		/// <summary>
		/// Appends without checking for duplicates; the constructor creates the list, so it is
		/// never null here.
		/// </summary>
		public virtual void addReference(AptStatement stmt)
		{
			((java.util.ArrayList)references).add(stmt);
		}

		public virtual string getLabelName()
		{
			return name;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitLabel(this);
		}

		public AptLabelImpl(int kind, object ast, string name)
			:base(kind, ast)
		{
			this.name = name;
			references = new SafeArrayList();
		}
	}
}
