namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	public partial class IntPropertyDescriptorImpl
	{
		/// <summary> True for a whole number within the bounds. </summary>
		public override bool validateValue(System.String claimantOptionValue)
		{
			int value;
			return int.TryParse(claimantOptionValue, out value) && valueIsInBounds(value);
		}

		/// <summary> The value as an Integer; a value that does not validate gives the default. </summary>
		public override System.Object parseValue(System.String claimantOptionValue)
		{
			return new java.lang.Integer(validateValue(claimantOptionValue) ? int.Parse(claimantOptionValue) : myDefaultValue);
		}
	}
}
