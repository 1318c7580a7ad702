/*
 * Collects objects during an export walk, in the order they are added, into a Vector for writing
 * later through write. The implementation ignores null elements and, when built as unique, also
 * ignores any element it already holds.
 */
namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Gathers elements during the export walk and writes them out later in one place.
	/// </summary>
	public interface ElementCollector
	{
		void addElement(object element);

		bool isEmpty();

		void write(XMLWriter writer);
	}

	public class ElementCollectorImpl : ElementCollector
	{
		public java.util.Vector myElements = new java.util.Vector();
		public bool myUnique;
		public XMLWriter myWriter;

		public ElementCollectorImpl(XMLWriter writer, bool unique)
		{
			myWriter = writer;
			myUnique = unique;
		}

		public ElementCollectorImpl(bool unique) : this(null, unique)
		{
		}

		public virtual void addElement(object element)
		{
			// Duplicates are found with a linear contains scan, which compares by equals, so each
			// add to a unique collector takes time in proportion to the number already held.
			if (element == null || (myUnique && myElements.contains(element)))
			{
				return;
			}
			myElements.addElement(element);
		}

		public virtual bool isEmpty()
		{
			return myElements.isEmpty();
		}

		public virtual java.util.Enumeration elements()
		{
			return myElements.elements();
		}

		public virtual void write(XMLWriter writer)
		{
		}
	}
}
