/*
 * Adds comment caching on top of position caching. When the accessor asks for caching, the
 * comments before and after the node are fetched as soon as setParent runs, which happens during
 * buildTree. Subclasses choose which sides to fetch through needBefore and needAfter.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	public abstract class AptObjectWithCachedComment : AptObjectWithCachedPosition
	{
		public AptObjectWithCachedComment(AptSourceAccessor sourceAccessor, int kind, System.Object ast)
			: base(sourceAccessor, kind, ast)
		{
		}
		
		#region Code supposed to be in separate subclass

		public AptComment myCommentBefore;
		public AptComment myCommentAfter;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  copyInfo(AptObjectWithCachedComment from)
		{
			// The position copy runs first, so both the cached position and the comments are taken
			// from the source node.
			base.copyInfo(from);
			myCommentAfter = from.myCommentAfter;
			myCommentBefore = from.myCommentBefore;
		}

		public abstract bool needBefore();
		public abstract bool needAfter();

		public override void setParent(com.elrevia.velbero.apt.AptObject parent)
		{
			base.setParent(parent);
			if (sourceAccessor.needCache())
			{
				if (needBefore())
					myCommentBefore = sourceAccessor.getComment(this, true);
				if (needAfter())
					myCommentAfter = sourceAccessor.getComment(this, false);
			}
		}
		
		#endregion Code supposed to be in separate subclass
	}
}
