/*
 * Holds one comment tag as a fixed record of a kind number, a tag string, a value string and a
 * source position. The constructor sets each field once, and each getter returns its field
 * unchanged. Cloning first calls the ObjectImpl clone helper and then returns the base
 * MemberwiseClone copy. ToString is delegated to ObjectImpl.jloToString.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptCommentTag;")]
	public class AptCommentTagImpl : AptCommentTag
	{
		private AptPosition position;
		private string tag;
		private string value_Renamed;
		private int kind_Renamed;
		public AptCommentTagImpl(int kind, string tag, string value, AptPosition pos)
		{
			kind_Renamed = kind;
			this.tag = tag;
			this.value_Renamed = value;
			position = pos;
		}
		public virtual AptPosition getPosition()
		{
			return position;
		}

		public virtual int getKind()
		{
			return kind_Renamed;
		}
		public virtual string getTag()
		{
			return tag;
		}
		public virtual string getValue()
		{
			return value_Renamed;
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(0x408004)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(0x408001)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
