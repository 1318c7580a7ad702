namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	public partial class DoublePropertyDescriptorImpl
	{
		/// <summary> True for a number within the bounds. </summary>
		public override bool validateValue(System.String claimantOptionValue)
		{
			double value;
			return double.TryParse(claimantOptionValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) && valueIsInBounds(value);
		}

		/// <summary> The value as a Double; a value that does not validate gives the default. </summary>
		public override System.Object parseValue(System.String claimantOptionValue)
		{
			return new java.lang.Double(validateValue(claimantOptionValue) ? double.Parse(claimantOptionValue, System.Globalization.CultureInfo.InvariantCulture) : myDefaultValue);
		}
	}
}
