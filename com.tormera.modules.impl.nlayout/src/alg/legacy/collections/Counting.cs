namespace com.tormera.modules.impl.nlayout.alg.legacy.collections 
{
	using System;
	using Array = com.ms.vjsharp.lang.ArrayImpl;

	/// <summary>
	/// This file defines the algorithms that perform counting, they take a sequence as input and count the number of times a value occurs in the sequence.
	/// </summary>
	public sealed class Counting
	{
		/// <summary>
		/// This file defines the algorithms that perform counting, they take a sequence as input and count the number of times a value occurs in the sequence.
		/// </summary>
		private Counting()
		{
		}

		/// <summary>
		/// counting
		/// counts the number of times that an <code>object</code> appears in inputiterator<code>inputiterator</code>
		/// to inputiterator <code>inputiterator1</code> minus 1.
		/// </summary>
		public static int count(InputIterator inputiterator, InputIterator inputiterator1, System.Object obj)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			int i = 0;
			// An empty range gives 0.
			while (!first.Equals(inputiterator1))
			{
				// Matches use the element's Equals with obj, so elements in the range must be
				// non-null.
				if (first.nextElement().Equals(obj))
					i++;
			}
			int k = i;
			return k;
		}

		/// <summary>
		/// counting
		/// counts the number of times that an object appears in the container <code>container</code>
		/// </summary>
		public static int count(Container container, System.Object obj)
		{
			int i = count(container.start(), container.finish(), obj);
			return i;
		}

		/// <summary>
		/// counting
		/// counts the number of times that predicate <code>unarypredicate</code> holds in
		/// input iterator <code>inputiterator</code> to <code>inputiterator1</code>
		/// </summary>
		public static int countIf(InputIterator inputiterator, InputIterator inputiterator1, UnaryPredicate unarypredicate)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			int i = 0;
			while (!first.Equals(inputiterator1))
			{
				if (unarypredicate.execute(first.nextElement()))
					i++;
			}
			int k = i;
			return k;
		}

		/// <summary>
		/// counting
		/// counts the number of times that predicate <code>unarypredicate</code> holds in
		/// container <code>container</code>.
		/// </summary>
		public static int countIf(Container container, UnaryPredicate unarypredicate)
		{
			int i = countIf(container.start(), container.finish(), unarypredicate);
			return i;
		}

		/// <summary>
		/// counting
		/// returns the value obtained by summing up element <code>number</code> with all
		/// the elements defined in the range(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// <code>number</code> is added to the left of the summation <code>number</code> the
		/// method uses
		/// </summary>
		public static java.lang.Number accumulate(InputIterator inputiterator, InputIterator inputiterator1, java.lang.Number number)
		{
			// PlusNumber is built from the runtime class of number, so the sum follows the type of
			// the initial value.
			java.lang.Number number1 = accumulate(inputiterator, inputiterator1, number, new PlusNumber(com.ms.vjsharp.lang.ObjectImpl.getClass(number)));
			return number1;
		}

		/// <summary>
		/// counting
		/// returns the value obtained by summing up element <code>number</code> with all
		/// the elements defined in container <code>container</code>. <code>number</code> is added to
		/// the left of the summation <code>number</code> the method uses
		/// </summary>
		public static java.lang.Number accumulate(Container container, java.lang.Number number)
		{
			java.lang.Number number1 = accumulate(container.start(), container.finish(), number, new PlusNumber(com.ms.vjsharp.lang.ObjectImpl.getClass(number)));
			return number1;
		}

		/// <summary>
		/// counting
		/// returns the value obtained by summing up element <code>number</code> with all
		/// the elements defined in the range(<code>inputiterator</code>,<code>inputiterator1</code>)
		/// <code>number</code> is added to the left of the summation
		/// <code>binaryfunction</code> is then performed on the cummulation and the elements
		/// </summary>
		public static java.lang.Number accumulate(InputIterator inputiterator, InputIterator inputiterator1, java.lang.Number number, BinaryFunction binaryfunction)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();

			// Left fold: number op element, e.g. 10 with 1, 2, 3 under addition gives 16. An empty
			// range returns number unchanged.
			while (!first.Equals(inputiterator1))
				number = (java.lang.Number)binaryfunction.execute(number, first.nextElement());
			java.lang.Number number1 = number;
			return number1;
		}

		/// <summary>
		/// counting
		/// returns the value obtained by summing up element <code>number</code> with all
		/// the elements defined in container <code>container</code>.
		/// <code>number</code> is added to the left of the summation
		/// <code>binaryfunction</code> is then performed on the cummulation and the elements
		/// </summary>
		public static java.lang.Number accumulate(Container container, java.lang.Number number, BinaryFunction binaryfunction)
		{
			java.lang.Number number1 = accumulate(container.start(), container.finish(), number, binaryfunction);
			return number1;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the input iterator range
		/// (<code>inputiterator</code>,<code>inputiterator1</code>) using minus operator <code>-</code>
		/// The value calculated is copied into <code>outputiterator</code>
		/// </summary>
		public static OutputIterator adjacentDifference(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator)
		{
			OutputIterator outputiterator1 = adjacentDifference(inputiterator, inputiterator1, outputiterator, new MinusNumber());
			return outputiterator1;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the container
		/// <code>container</code> using minus operator <code>-</code>
		/// The value calculated is copied into <code>outputiterator</code>.
		/// </summary>
		public static OutputIterator adjacentDifference(Container container, OutputIterator outputiterator)
		{
			OutputIterator outputiterator1 = adjacentDifference(container.start(), container.finish(), outputiterator, new MinusNumber());
			return outputiterator1;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the container <code>container</code>
		/// using minus operator <code>-</code>
		/// The value calculated is copied into container <code>container1</code>.
		/// </summary>
		public static OutputIterator adjacentDifference(Container container, Container container1)
		{
			OutputIterator outputiterator = adjacentDifference(container.start(), container.finish(), new InsertIterator(container1), new MinusNumber());
			return outputiterator;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the input iterator range
		/// (<code>inputiterator</code>,<code>inputiterator1</code>) using  BINARY function <code>binaryfunction
		/// </code>The value calculated is copied into <code>outputiterator</code>
		/// </summary>
		public static OutputIterator adjacentDifference(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator, BinaryFunction binaryfunction)
		{
			OutputIterator outputiterator3 = (OutputIterator) outputiterator.MemberwiseClone();
			OutputIterator result;

			// An empty range writes nothing and returns a clone of the output position.
			if (inputiterator.Equals(inputiterator1))
				result = outputiterator3;
			else
			{
				InputIterator inputiterator2 = (InputIterator)inputiterator.MemberwiseClone();
				// The first element is copied as is; each later output is current op previous,
				// e.g. 1, 4, 9 gives 1, 3, 5.
				outputiterator3.put(inputiterator2.get());
				outputiterator3.advance();
				// obj holds the element just written, used as the previous value in the next step.
				System.Object obj = inputiterator2.nextElement();
				while (!inputiterator2.Equals(inputiterator1))
				{
					System.Object obj1 = inputiterator2.nextElement();
					outputiterator3.put(binaryfunction.execute(obj1, obj));
					outputiterator3.advance();
					obj = obj1;
				}
				// The result is the output position after the last value written.
				result = outputiterator3;
			}
			return result;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the container
		/// <code>container</code> using defined BINARY function <code>binaryfunction</code>
		/// The value calculated is copied into <code>outputiterator</code>.
		/// </summary>
		public static OutputIterator adjacentDifference(Container container, OutputIterator outputiterator, BinaryFunction binaryfunction)
		{
			OutputIterator outputiterator1 = adjacentDifference(container.start(), container.finish(), outputiterator, binaryfunction);
			return outputiterator1;
		}

		/// <summary>
		/// counting
		/// returns the difference between two consecutive elements in the container
		/// <code>container</code> using defined BINARY function <code>binaryfunction</code>.
		/// The value calculated is copied into container <code>container1</code>.
		/// </summary>
		public static OutputIterator adjacentDifference(Container container, Container container1, BinaryFunction binaryfunction)
		{
			OutputIterator outputiterator = adjacentDifference(container.start(), container.finish(), new InsertIterator(container1), binaryfunction);
			return outputiterator;
		}

		/// <summary>
		/// returns a copy of this counting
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
