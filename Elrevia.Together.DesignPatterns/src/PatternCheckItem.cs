/*
 * Pairs a display text with a metaclass key for checked list boxes; ToString supplies the text the
 * list shows.
 */
using System;

internal class PatternCheckItem
{
	String displayName;
	String metaclass;

	internal PatternCheckItem(String text, String metaclass)
	{
		displayName = text;
		this.metaclass = metaclass;
	}

	public override String ToString()
	{
		return displayName;
	}

	internal String Metaclass
	{
		get
		{
			return metaclass;
		}
	}
}
