/*
 * Holds a boolean setting as an immutable Boolean that every setter replaces. Its string form is
 * true or false, and assign feeds that form back through the string setter to copy another
 * parameter's value.
 */
using com.elrevia.velbero.core;
using java.lang;
namespace com.elrevia.velbero.@internal.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IBooleanParameter;")]
	public class BooleanParameter : Parameter, IBooleanParameter
	{
		private Boolean value;
		public BooleanParameter(string id, string name, string value, string languages) : base(id, name, languages, null)
		{
			this.setValue(value);
		}
		public BooleanParameter(string id, string name, string value) : base(id, name)
		{
			this.setValue(value);
		}
		public override int getType()
		{
			return 1;
		}
		public virtual bool getValue()
		{
			return this.value.booleanValue();
		}
		public virtual void setValue(bool newValue)
		{
			this.value = new Boolean(newValue);
		}
		public override bool setValue(string newValue)
		{
			// Boolean.valueOf yields true only for the text true in any letter case. Any other
			// text, null included, gives false, and the call always reports success.
			this.value = Boolean.valueOf(newValue);
			return true;
		}
		public override string ToString()
		{
			return new StringBuffer().append(this.getId()).append(": ").append(this.value.ToString()).ToString();
		}
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			BooleanParameter booleanParameter = (BooleanParameter)base.MemberwiseClone();
			// Sharing the Boolean is enough because setValue replaces the object instead of
			// changing it.
			booleanParameter.value = this.value;
			return booleanParameter;
		}
        public override bool Equals(object arg0)
		{
			return base.Equals(arg0) && ((BooleanParameter)arg0).value.Equals(this.value);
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
