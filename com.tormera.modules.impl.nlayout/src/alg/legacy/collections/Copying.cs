namespace com.tormera.modules.impl.nlayout.alg.legacy.collections 
{
	using System;
	using Array = com.ms.vjsharp.lang.ArrayImpl;

	/// <summary>
	/// copying functions
	/// </summary>
	public sealed class Copying
	{
		/// <summary>
		/// copying functions
		/// </summary>
		private Copying()
		{
		}

		/// <summary>
		/// copies the elements defined in range(<code>inputiterator</code>, <code>inputiterator1</code>) from
		/// the source container to the destination container. <code>OutputIterator</code> <code>outputiterator</code>
		/// specifies the location where the method starts placing elements.The type
		/// of <code>InputIterator</code> <code>inputiterator</code> must be copyable.
		/// </summary>
		public static OutputIterator copy(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator)
		{
			// Clones are advanced, not the arguments. The destination must accept every element
			// written.
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			OutputIterator second = (OutputIterator)outputiterator.MemberwiseClone();
			while (!first.Equals(inputiterator1))
			{
				// nextElement is the only call that moves first through the range, so it must
				// advance.
				second.put(first.nextElement());
				second.advance();
			}
			// The result is the output position after the last element written.
			OutputIterator results = second;
			return results;
		}

		/// <summary>
		/// copies the elements defined in range(<code>container</code>) from
		/// the source container to the destination container. <code>OutputIterator</code> specifies
		/// the location where the method starts placing elements.
		/// </summary>
		public static OutputIterator copy(Container container, OutputIterator outputiterator)
		{
			OutputIterator location = copy(container.start(), container.finish(), outputiterator);
			return location;
		}

		/// <summary>
		/// copies the elements defined in range(<code>container</code>) from
		/// the source container <code>container</code> to the destination container <code>
		/// container1</code>
		/// </summary>
		public static void  copy(Container container, Container container1)
		{
			// Elements are written through an InsertIterator over container1.
			copy(container.start(), container.finish(), new InsertIterator(container1));
		}

		/// <summary>
		/// copies the elements defined in range(<code>bidirectionaliterator</code>, <code>
		/// bidirectionaliterator1</code>) backwards, starting with the last element of the range,
		/// into the positions preceding <code>bidirectionaliterator2</code>, and returns the
		/// position of the first element written.
		/// </summary>
		public static OutputIterator copyBackward(BidirectionalIterator bidirectionaliterator, BidirectionalIterator bidirectionaliterator1, BidirectionalIterator bidirectionaliterator2)
		{
			BidirectionalIterator first = (BidirectionalIterator)bidirectionaliterator1.MemberwiseClone();
			BidirectionalIterator second = (BidirectionalIterator)bidirectionaliterator2.MemberwiseClone();
			// Both iterators step back before each write, so bidirectionaliterator2 is one past
			// the last destination slot. An empty range writes nothing.
			while (!bidirectionaliterator.Equals(first))
			{
				second.retreat();
				first.retreat();
				((OutputIterator)second).put(first.get());
			}
			// The result points at the first element written, the front of the copied block.
			OutputIterator results = second;
			return results;
		}

		/// <summary>
		/// returns a copy of this copying
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// returns the string representation of this object.
		/// </summary>

		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
