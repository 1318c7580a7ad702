/*
 * Holds a 64-bit integer setting with lower and upper bounds, all given as strings at
 * construction. The bounds default to the full long range and are replaced only by non-empty
 * strings; getMinValue and getMaxValue report them. The value is kept in an immutable Long that
 * setValue replaces, and its string form is decimal. assign copies another parameter's string form
 * through the string overload of setValue.
 */
using com.elrevia.velbero.core;
using com.ms.vjsharp.lang;
using java.lang;
namespace com.elrevia.velbero.@internal.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IIntegerParameter;")]
	public partial class IntegerParameter : Parameter, IIntegerParameter
	{
        private Long value;
		private long minValue;
		private long maxValue;
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		public IntegerParameter(string name, string desc, string value, string minValue, string maxValue, string languages) : base(name, desc, languages, null)
		{
			IntegerParameter self = this;
			this.minValue = long.MinValue;
			this.maxValue = long.MaxValue;
			// The value is parsed before the bounds and does not depend on them. For minValue ""
			// and maxValue "10", the bounds become long.MinValue and 10.
			this.value = new Long(self.parseValue(value));
			if (minValue != null && !StringImpl.equals(minValue, ""))
			{
				this.minValue = self.parseValue(minValue);
			}
			if (maxValue != null && !StringImpl.equals(maxValue, ""))
			{
				this.maxValue = self.parseValue(maxValue);
			}
		}
		/// <summary>
		/// Same steps as the constructor above, without a language list.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		public IntegerParameter(string name, string desc, string value, string minValue, string maxValue) : base(name, desc)
		{
			IntegerParameter self = this;
			this.minValue = long.MinValue;
			this.maxValue = long.MaxValue;
			this.value = new Long(self.parseValue(value));
			if (minValue != null && !StringImpl.equals(minValue, ""))
			{
				this.minValue = self.parseValue(minValue);
			}
			if (maxValue != null && !StringImpl.equals(maxValue, ""))
			{
				this.maxValue = self.parseValue(maxValue);
			}
		}
		public override int getType()
		{
			return 0;
		}
		public virtual long getValue()
		{
			return this.value.longValue();
		}
		public virtual void setValue(long newValue)
		{
			this.value = new Long(newValue);
		}
        public override string ToString()
		{
			return new StringBuffer().append(this.getId()).append(": ").append(this.value.ToString()).ToString();
		}
		public virtual long getMinValue()
		{
			return this.minValue;
		}
		public virtual long getMaxValue()
		{
			return this.maxValue;
		}
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			IntegerParameter integerParameter = (IntegerParameter)base.MemberwiseClone();
			// Sharing the Long is enough, since setValue replaces it rather than changing it.
			integerParameter.value = this.value;
			return integerParameter;
		}
        public override bool Equals(object arg0)
		{
			// Only the value is compared after the base check; the bounds are not.
			return base.Equals(arg0) && ((IntegerParameter)arg0).value.Equals(this.value);
		}
		public override string getStringValue()
		{
			return this.value.ToString();
		}
		public override void assign(IParameter parameter)
		{
			this.setValue(parameter.getStringValue());
		}
	}
}
