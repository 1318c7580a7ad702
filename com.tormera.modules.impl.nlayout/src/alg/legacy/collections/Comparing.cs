namespace com.tormera.modules.impl.nlayout.alg.legacy.collections 
{
	using System;
	using Array = com.ms.vjsharp.lang.ArrayImpl;

	/// <summary>
	/// functions related to finding the median of three values and
	/// comparing the elements between different collections.
	/// </summary>
	public sealed class Comparing
	{
		private Comparing()
		{
		}

		/// <summary>
		/// returns the median of three values, with comparisions performed by predicate
		/// <code>binarypredicate</code>.
		/// </summary>
		public static System.Object median(System.Object obj, System.Object obj1, System.Object obj2, BinaryPredicate binarypredicate)
		{
			// With a strict less-than predicate this returns the middle value, e.g. 3, 1, 2 gives
			// 2. With equal values, one of the equal arguments is returned.
			if (binarypredicate.execute(obj, obj1))
			{
				if (binarypredicate.execute(obj1, obj2))
				{
					return obj1;
				}
				else if (binarypredicate.execute(obj, obj2))
				{
					return obj2;
				}
				else
				{
					return obj;
				}
			}
			else if (binarypredicate.execute(obj, obj2))
			{
				return obj;
			}
			else if (binarypredicate.execute(obj1, obj2))
			{
				return obj2;
			}
			else
			{
				return obj1;
			}
		}

		/// <summary>
		/// returns pair of iterators whose first iterator points to the first element in range(<code>inputiterator</code>,
		/// <code>inputiterator1</code>) that is different from the element in the sequence starting at
		/// <code>inputiterator2</code>, and the second iterator points to somewhere in the sequence
		/// starting at inputiterator2 that corresponds to the range(<code>inputiterator</code>,
		/// <code>inputiterator1</code>)
		/// </summary>
		public static Pair mismatch(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2)
		{
			// Clones of the start iterators are advanced, not the arguments. The second sequence
			// has no end check, so it must be at least as long as the first range.
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();

			// Elements of the first range must be non-null because Equals is called on them. When
			// the whole range matches, the first iterator equals inputiterator1.
			while (! first.Equals(inputiterator1) && first.get().Equals(second.get()))
			{
				first.advance();
				second.advance();
			}
			Pair pair = new Pair(first, second);
			return pair;
		}

		/// <summary>
		/// returns a pair of iterators whose first iterator points to the first element in
		/// container <code>container</code>  that is different from the element in the container
		/// <code>container1</code> and the second iterator points to somewhere in the
		/// container<code>container1</code> that corresponds to the range(<code>container</code>)
		/// </summary>
		public static Pair mismatch(Container container, Container container1)
		{
			Pair pair = mismatch(container.start(), container.finish(), container1.start());
			return pair;
		}

		/// <summary>
		/// returns pair of iterators whose first iterator points to the first element in range(<code>inputiterator</code>,
		/// <code>inputiterator1</code>) for which predicate <code>binarypredicate</code> does not hold with the
		/// element in the sequence starting at <code>inputiterator2</code>, and the second iterator points
		/// to the corresponding element in the sequence starting at <code>inputiterator2</code>
		/// </summary>
		public static Pair mismatch(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, BinaryPredicate binarypredicate)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();

			while (!first.Equals(inputiterator1) && binarypredicate.execute(first.get(), second.get()))
			{
				first.advance();
				second.advance();
			}
			Pair pair = new Pair(first, second);
			return pair;
		}

		/// <summary>
		/// returns pair of iterators whose first iterator points to the first element in range(<code>container</code>)
		/// that is different from the element in the container <code>container1</code>, and the second
		/// iterator points to somewhere in container<code>container1</code> that corresponds to the range(<code>container</code>)
		/// </summary>
		public static Pair mismatch(Container container, Container container1, BinaryPredicate binarypredicate)
		{
			Pair pair = mismatch(container.start(), container.finish(), container1.start(), binarypredicate);
			return pair;
		}

		/// <summary>
		/// returns true if the sequence of elements defined in range(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// is the same as the sequence of elements in range(<code>inputiterator2</code>,inputiterator2+distance(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// </summary>
		public static bool equal(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2)
		{
			// No end check on the second sequence; it must be at least as long as the first range.
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();

			while (!first.Equals(inputiterator1))
			{
				if (!first.get().Equals(second.get()))
				{
    					return false;
				}
				first.advance();
				second.advance();
			}

			return true;
		}

		/// <summary>
		/// returns true if the sequence of elements defined in range(<code>container</code>) is
		/// the same as the sequence of elements in range(<code>container1</code>)
		/// </summary>
		public static bool equal(Container container, Container container1)
		{
			// Sizes are compared first because the iterator version reads only as many elements as
			// the first range holds.
			bool flag = container.size() == container1.size() && equal(container.start(), container.finish(), container1.start());
			return flag;
		}

		/// <summary>
		/// returns true if the sequence of elements defined in range(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// is lexicographically less than the sequence of elements in range(<code>inputiterator2</code>,
		/// <code>inputiterator3</code>)
		/// </summary>
		public static bool lexicographicalCompare(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, InputIterator inputiterator3)
		{
			bool flag = lexicographicalCompare(inputiterator, inputiterator1, inputiterator2, inputiterator3, new HashComparator());
			return flag;
		}

		/// <summary>
		/// returns true if the sequence of elements defined in range(<code>container</code>)
		/// is lexicographically less than the sequence of elements in range(<code>container1</code>)
		/// </summary>
		public static bool lexicographicalCompare(Container container, Container container1)
		{
			ForwardIterator a = container.start();
			ForwardIterator b = container.finish();
			ForwardIterator c = container1.start();
			ForwardIterator d = container1.finish();
			bool flag = lexicographicalCompare(a, b, c, d, new HashComparator());
			return flag;
		}

		/// <summary>
		/// returns true if the sequences of elements defined in range(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// is lexicographically less than the sequence of elements in range(<code>inputiterator2</code>,
		/// <code>inputiterator3</code>), with comparisions performed by predicate <code>binarypredicate</code>
		/// </summary>
		public static bool lexicographicalCompare(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, InputIterator inputiterator3, BinaryPredicate binarypredicate)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();

			// Stops at the first position where either element precedes the other; pairs that do
			// neither count as equal.
			while (!first.Equals(inputiterator1) && !second.Equals(inputiterator3))
			{
				if (binarypredicate.execute(first.get(), second.get()))
				{
					return true;
				}
				if (binarypredicate.execute(second.get(), first.get()))
				{
					return false;
				}
    				first.advance();
				second.advance();
			}

			// With a common prefix, the result is true only when the first sequence ran out while
			// the second did not, e.g. [1,2] before [1,2,3]. Equal sequences give false.
			return first.Equals(inputiterator1) && !second.Equals(inputiterator3);
		}

		/// <summary>
		/// returns true if the sequences of elements defined in <code>container</code>is lexicographically
		/// less than the sequence of elements in <code>container1</code>, with comparisions performed by
		/// predicate <code>binarypredicate</code>.
		/// </summary>
		public static bool lexicographicalCompare(Container container, Container container1, BinaryPredicate binarypredicate)
		{
			bool flag = lexicographicalCompare(container.start(), container.finish(), container1.start(), container1.finish(), binarypredicate);
			return flag;
		}

		/// <summary>
		/// returns a copy of this comparing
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
