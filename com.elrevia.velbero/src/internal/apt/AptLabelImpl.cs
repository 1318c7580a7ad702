/*
 * Represents a statement label in the tree. It keeps the label's name, the statement the label
 * marks, and a growing list of statements that refer to it; each reference is added through
 * addReference and returned as a new array. Comments are looked up only before the label, either
 * from the cached field or by asking for the preceding comment directly.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
using System;
using java.util;

namespace com.elrevia.velbero.@internal.apt
{
	
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptLabel;")]	public class AptLabelImpl:AptObjectWithCachedComment, AptLabel
	{
		private System.String name;
		private AptStatement target;
		private SafeArrayList refsList;
		
		public AptLabelImpl next = null;


		
		public virtual AptStatement getTarget()
		{
			return target;
		}
		
		public virtual void  setTarget(AptStatement target)
		{
			this.target = target;
		}
		
		public virtual AptStatement[] getReferences()
		{
			// Builds an array sized to the current reference count, so a label with no references
			// added yields an array of length zero.
			return (AptStatement[]) refsList.toArray(new AptStatement[refsList.size()]);
		}
		
		public virtual void  addReference(AptStatement stmt)
		{
			refsList.add(stmt);
		}
		
		public virtual System.String getLabelName()
		{
			return name;
		}
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitLabel(this);
		}
		
		public AptLabelImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, System.String name):base(sourceAccessor, kind, ast)
		{
			this.name = name;
			refsList = new SafeArrayList();
		}
		
		public virtual AptComment getCommentBefore()
		{
			// When the accessor caches, the value held in myCommentBefore is returned; otherwise
			// getComment(true) looks it up again on every call.
			if (sourceAccessor.needCache())
				return myCommentBefore;
			else
				return this.getComment(true);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool needBefore()
		{
			return true;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool needAfter()
		{
			return false;
		}
	}
}
