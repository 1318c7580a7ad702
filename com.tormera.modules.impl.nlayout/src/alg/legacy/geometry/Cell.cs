using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary>
	/// Holds the elements occupying one lattice position, with a single shared cursor for
	/// iteration.
	/// </summary>
	public sealed class Cell
	{
		private java.util.Vector elements;
		private int cursor;

		public void add(Element obj)
		{
			this.elements.addElement(obj);
		}

		//removes the element from the cell
		public void remove(Element obj)
		{
			// Removing an element that is not in the cell is treated as a logic error and throws.
			if(!this.elements.removeElement(obj))
			{
				throw new java.lang.RuntimeException("CELL001");
			}
		}

		//return the first member of the cell
		public Element getFirst()
		{
			// Resets the shared cursor, so two interleaved iterations over one cell would disturb
			// each other.
			this.cursor = 0;
			if(!this.elements.isEmpty()) {
				object elem = elements.elementAt(0);
				return (Element)elem;
			}
			else {
				return null;
			}
		}

		//return the next member of the cell
		public Element getNext()
		{
			// The cursor keeps growing past the end, and once there, getNext keeps returning null.
			this.cursor++;
			// if cursor is past the last member of the cell return null,
			//	otherwise return the member at the cursor

			if(this.cursor >= this.elements.size())
			{
				Element element = null;
				return element;
			}
			else
			{
				Element element1 = (Element)this.elements.elementAt(this.cursor);
				return element1;
			}
		}

		public Cell()
		{
			this.elements = new java.util.Vector();
			this.cursor = 0;
		}

		public new Object MemberwiseClone()
		{
			Object obj = null;
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return obj = base.MemberwiseClone();
		}

		public override String ToString()
		{
			String s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return s;
		}
	}
}
