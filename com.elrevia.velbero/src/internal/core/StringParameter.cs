/*
 * Holds a text-valued rule parameter whose value is never null: setValue, used by both
 * constructors and by assign, stores an empty string in place of null. Cloning and equality build
 * on the Parameter base and also copy or compare the text.
 */
using System;
using com.ms.vjsharp.cor;
using java.lang;
using java.util;

namespace com.elrevia.velbero.@internal.core
{
	[JavaInterfaces("1;com/elrevia/velbero/core/IStringParameter;")]
	public class StringParameter:Parameter, com.elrevia.velbero.core.IStringParameter
	{
		
		 private string value;
		
		 public StringParameter(string name, string desc, string value, string languages, string platform)
			: base(name, desc, languages, platform)
		{
			this.setValue(value);
		}

		 public StringParameter(string name, string desc, string value):base(name, desc)
		{
			this.setValue(value);
		}

		 public override int getType()
		{
			return 2;
		}

		 public virtual string getValue()
		{
			return value;
		}

		 public override bool setValue(string newValue)
		{
			// Always reports success, since any string is accepted.
			value = (newValue == null)?"":newValue;
			return true;
		}

		 public override string ToString()
		{
			return (new StringBuffer()).append(getId()).append(": ").append(value).ToString();
		}

		 [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		 public override object MemberwiseClone()
		{
			StringParameter param = (StringParameter) base.MemberwiseClone();
			param.value = value;
			return param;
		}

		public override bool Equals(object arg0)
		{
			// The cast runs only after base.Equals returned true; value is never null, so calling
			// Equals on it cannot fail.
			return (base.Equals(arg0) && ((StringParameter) arg0).value.Equals(value));
		}

		 public override string getStringValue()
		{
			return value;
		}
		
		/// <summary>
		/// Assigns one paramter to another
		/// </summary>
		/// <param name="parameter">IParameter source</param>
		public override void assign(com.elrevia.velbero.core.IParameter parameter)
		{
			// Copies the source's text form, so a parameter of any type can be assigned here.
			this.setValue(parameter.getStringValue());
		}

	}
}
