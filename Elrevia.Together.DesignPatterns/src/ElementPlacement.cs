/*
 * Remembers one shape's original left and top and its size text (",width,height") so its
 * "positions" value can later be rewritten relative to a shared origin.
 */
using System;

class ElementPlacement
{
	private TypedNodeData property;
	private int left;
	private int top;
	private String size;

	internal ElementPlacement(TypedNodeData property, int left, int top, String size)
		: base()
	{
		this.property = property;
		this.left = left;
		this.top = top;
		this.size = size;
	}

	internal TypedNodeData GetProperty()
	{
		return this.property;
	}

	internal int Left()
	{
		return this.left;
	}

	internal int Top()
	{
		return this.top;
	}

	internal void Offset(int originLeft, int originTop)
	{
		originLeft = this.left - originLeft;
		originTop = this.top - originTop;
		// Overwrites the bounds text: left 120, top 80, origin (100,50) and size ",40,30" give
		// "20,30,40,30".
		this.property.Description = "" + originLeft + "," + originTop + this.size;
	}
}
