/*
 * Holds a choice among a fixed list of string values, stored as an index into that list. The index
 * starts at -1, meaning nothing is chosen. Only setValue(int) with an index inside the list
 * changes it.
 */
using java.util;
using java.lang;
using com.elrevia.velbero.core;
namespace com.elrevia.velbero.@internal.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IEnumParameter;")]
	public partial class EnumParameter : Parameter, IEnumParameter
	{
		private string[] values;
		private int cur;
		public EnumParameter(string name, string desc, string[] values, string languages) : base(name, desc, languages, null)
		{
			this.cur = -1;
			this.values = values;
		}
		public EnumParameter(string name, string desc, string[] values) : base(name, desc)
		{
			this.cur = -1;
			this.values = values;
		}
		public override int getType()
		{
			return 4;
		}
		public virtual string getValue()
		{
			if (this.cur >= 0 && this.cur < this.values.Length)
			{
				return this.values[this.cur];
			}
			// An unset or out-of-range index yields an empty string rather than an error.
			return "";
		}
		public virtual int getOrdinalValue()
		{
			return this.cur;
		}
		public virtual string[] getEnumValues()
		{
			return this.values;
		}
		public virtual bool setValue(int index)
		{
			if (index >= 0 && index < this.values.Length)
			{
				this.cur = index;
				return true;
			}
			// Out-of-range indexes leave the current choice unchanged. With values {a, b, c},
			// setValue(3) returns false and setValue(2) selects c.
			return false;
		}
        public override bool Equals(object arg0)
		{
			// Compares the value lists element by element; the current index is not part of this
			// check.
			return base.Equals(arg0) && Arrays.equals(this.values, ((EnumParameter)arg0).values);
		}
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			EnumParameter enumParameter = (EnumParameter)base.MemberwiseClone();
			int i;
			// The copy gets its own array, so it shares no slots with the original, though the
			// strings themselves are shared.
			enumParameter.values = new string[this.values.Length];
			for (i = 0; i < this.values.Length; i++)
			{
				enumParameter.values[i] = this.values[i];
			}
			return enumParameter;
		}
		public override string getStringValue()
		{
			// The ordinal is written as decimal text, so an unset parameter gives -1.
			return Integer.toString(this.getOrdinalValue());
		}
		public override void assign(IParameter parameter)
		{
			this.setValue(parameter.getStringValue());
		}
	}
}
