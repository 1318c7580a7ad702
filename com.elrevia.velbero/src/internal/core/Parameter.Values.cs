using com.elrevia.velbero.core;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.elrevia.velbero.@internal.core
{
	public partial class IntegerParameter
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		private long parseValue(string text)
		{
			return Long.parseLong(StringImpl.trim(text));
		}

		/// <summary>
		/// Text that is no integer, or lies outside the bounds, leaves the value unchanged and gives
		/// false.
		/// </summary>
		public override bool setValue(string newValue)
		{
			long parsed;
			try
			{
				parsed = this.parseValue(newValue);
			}
			catch (IllegalArgumentException)
			{
				return false;
			}
			if (parsed < this.minValue || parsed > this.maxValue)
			{
				return false;
			}
			this.value = new Long(parsed);
			return true;
		}
	}

	public partial class RealParameter
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		private double parseValue(string text)
		{
			return java.lang.Double.parseDouble(text);
		}

		public override bool setValue(string newValue)
		{
			double parsed;
			try
			{
				parsed = this.parseValue(newValue);
			}
			catch (IllegalArgumentException)
			{
				return false;
			}
			if (parsed < this.minValue || parsed > this.maxValue)
			{
				return false;
			}
			this.value = new java.lang.Double(parsed);
			return true;
		}
	}

	public partial class EnumParameter
	{
		/// <summary> Selects the value equal to the text; any other text changes nothing. </summary>
		public override bool setValue(string newValue)
		{
			for (int i = 0; i < this.values.Length; i++)
			{
				if (this.values[i].Equals(newValue))
				{
					return this.setValue(i);
				}
			}
			return false;
		}
	}
}
