/*
 * Immutable holder for one parsed doc tag: the constructor stores kind, tag text, value and
 * position, and the getters only return them.
 */
using System;
using com.elrevia.velbero.apt;
using Object = System.Object;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Implementation of a comment-tag that is created when resolving a doc comment.
	/// e.g.  @return Bla bla
	/// </summary>
	public class AptCommentTagImpl : AptCommentTag
	{
		/// <summary> Create a comment tag.</summary>
		/// <param name="tag"> the tag as it appears in the doc comments. e.g. '@return'
		///</param>
		/// <param name="value"> the string that follows the tag
		///</param>
		/// <param name="pos"> the position of the tag in the original source file
		///</param>
		/// <param name="kind"> e.g. TAG_RETURN, TAG_THROWS, TAG_PARAM etc
		///</param>
		public AptCommentTagImpl(int kind, System.String tag, System.String value, AptPosition pos)
		{
			// kind is the number chosen by AptCommentImpl's parser: 1 for @return, 2 for @throws,
			// 3 for @param, 4 for @author, 5 for @version and 0 for any other name.
			this.kind = kind;
			this.tag = tag;
			this.value = value;
			this.pos = pos;
		}
		// Interface AptCommentTag
		public virtual AptPosition getPosition()
		{
			return pos;
		}
		public virtual int getKind()
		{
			return kind;
		}
		public virtual System.String getTag()
		{
			return tag;
		}
		public virtual System.String getValue()
		{
			return value;
		}
		// OverRides and additions to inherited methods from Object.
		public new virtual System.Object MemberwiseClone()
		{
			// This is a shallow copy, so the clone shares the same string and position objects.
			return base.MemberwiseClone();
		}
		public override System.String ToString()
		{
			// Gives the runtime type name and the hash code in lowercase hex; the tag and value
			// text are not included.
			return GetType().FullName + "@" + GetHashCode().ToString("x");
		}

		// Instance variables
		private com.elrevia.velbero.apt.AptPosition pos;
		private System.String tag;
		private System.String value;
		private int kind;
	}
}
