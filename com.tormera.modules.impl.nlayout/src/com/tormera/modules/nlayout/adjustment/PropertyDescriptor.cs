/*
 * Describes one named, typed setting: validating and parsing its string form, and giving its
 * default as a string.
 */
using System;

namespace com.tormera.modules.nlayout.adjustment
{
	public interface PropertyDescriptor
	{
		bool validateValue(System.String claimantOptionValue);
		System.String getDefaultValueString();
		System.Object parseValue(System.String claimantOptionValue);
		System.String getName();
		sbyte getType();
	}
}
