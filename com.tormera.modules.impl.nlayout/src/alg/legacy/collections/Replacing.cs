/*
 * Implements replace algorithms over iterator ranges that run from a first iterator up to one that
 * Equals the end iterator, and over whole containers. The in-place forms overwrite each matching
 * element through the iterator and return how many were overwritten. The copy forms write every
 * element, or its replacement, to an output iterator and return that iterator. Each container
 * overload passes its container's start() and finish() to the matching iterator form, and the
 * two-container forms write into the second container through an InsertIterator.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	public sealed class Replacing
	{
		/// <summary>
		/// Private, so no instance can be created from outside; the algorithms are called
		/// statically.
		/// </summary>
		private Replacing()
		{
		}

		/// <summary>
		/// Overwrites each element that Equals obj with obj1 and counts the writes; for example [a,
		/// b, a] with obj a and obj1 c becomes [c, b, c] and returns 2.
		/// </summary>
		public static int replace(ForwardIterator forwarditerator, ForwardIterator forwarditerator1, Object obj, Object obj1)
		{
			// The loop advances the iterator returned by MemberwiseClone rather than the argument
			// itself.
			ForwardIterator forwarditerator2 = (ForwardIterator) forwarditerator.MemberwiseClone();
			int i = 0;
			while(!forwarditerator2.Equals(forwarditerator1)) 
			{
				// Equals is called on each element, so a null element in the range raises
				// NullReferenceException.
				if(forwarditerator2.get().Equals(obj)) 
				{
					forwarditerator2.put(obj1);
					i++;
				}
				// Advancing only after the possible put keeps the write on the element just
				// tested.
				forwarditerator2.advance();
			}
			return i;
		}

		public static int replace(Container container, Object obj, Object obj1)
		{
			int i = replace(container.start(), container.finish(), obj, obj1);
			return i;
		}

		
		//This function relys upon call of other functions
		public static int replaceIf(ForwardIterator forwarditerator, ForwardIterator forwarditerator1, UnaryPredicate unarypredicate, Object obj)
		{
			ForwardIterator forwarditerator2 = (ForwardIterator) forwarditerator.MemberwiseClone();
			int i = 0;
			while(!forwarditerator2.Equals(forwarditerator1)) 
			{
				// Here the predicate decides instead of Equals, so null elements are handed to
				// execute rather than dereferenced in this method.
				if(unarypredicate.execute(forwarditerator2.get())) 
				{
					forwarditerator2.put(obj);
					i++;
				}
				forwarditerator2.advance();
			}
			return i;
		}

		
		//This function relys upon call of other functions
		public static int replaceIf(Container container, UnaryPredicate unarypredicate, Object obj)
		{
			int i = replaceIf(container.start(), container.finish(), unarypredicate, obj);
			return i;
		}

		
		//This function relys upon whether the parameter "inputiterator" equals to variable "inputiterato1"
		public static OutputIterator replaceCopy(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator, Object obj, Object obj1)
		{
			InputIterator inputiterator2 = (InputIterator) inputiterator.MemberwiseClone();
			OutputIterator outputiterator1 = (OutputIterator) outputiterator.MemberwiseClone();
			while(!inputiterator2.Equals(inputiterator1)) 
			{
				Object obj2 = inputiterator2.get();
				// Every input element is written, replaced or not, so the output receives exactly
				// as many elements as the range holds; the Equals call again needs non-null
				// elements.
				outputiterator1.put(!obj2.Equals(obj) ? obj2 : obj1);
				outputiterator1.advance();
				inputiterator2.advance();
			}
			// The iterator comes back one past the last written element, so a caller can keep
			// writing from it; on an empty range it has not moved.
			return outputiterator1;
		}

		
		//This function is to simply call the other function
		public static OutputIterator replaceCopy(Container container, OutputIterator outputiterator, Object obj, Object obj1)
		{
			OutputIterator outputiterator1 = replaceCopy(container.start(), container.finish(), outputiterator, obj, obj1);
			return outputiterator1;
		}


		//This func tion is to simply call the other function
		public static void replaceCopy(Container container, Container container1, Object obj, Object obj1)
		{
			// The returned output iterator is dropped because the InsertIterator only serves to
			// fill the second container.
			replaceCopy(container.start(), container.finish(), new InsertIterator(container1), obj, obj1);
		}


		//This function relys upon call of other functions
		public static OutputIterator replaceCopyIf(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator, UnaryPredicate unarypredicate, Object obj)
		{
			InputIterator inputiterator2 = (InputIterator) inputiterator.MemberwiseClone();
			OutputIterator outputiterator1 = (OutputIterator) outputiterator.MemberwiseClone();
			while(!inputiterator2.Equals(inputiterator1)) 
			{
				Object obj1 = inputiterator2.get();
				// Elements for which the predicate is true are written as obj, and all others pass
				// through unchanged.
				outputiterator1.put(!unarypredicate.execute(obj1) ? obj1 : obj);
				outputiterator1.advance();
				inputiterator2.advance();
			}
			return outputiterator1;
		}

		
		//This function is to simplly call the other one
		public static OutputIterator replaceCopyIf(Container container, OutputIterator outputiterator, UnaryPredicate unarypredicate, Object obj)
		{
			OutputIterator outputiterator1 = replaceCopyIf(container.start(), container.finish(), outputiterator, unarypredicate, obj);
			return outputiterator1;
		}


		//This function is to simply call the other function
		public static void replaceCopyIf(Container container, Container container1, UnaryPredicate unarypredicate, Object obj)
		{
			replaceCopyIf(container.start(), container.finish(), new InsertIterator(container1), unarypredicate, obj);
		}

		public new Object MemberwiseClone()
		{
			// The result of ObjectImpl.clone is discarded; the copy returned comes from
			// base.MemberwiseClone, which this public member exposes in place of Object's
			// protected one.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			Object obj = base.MemberwiseClone();
			return obj;
		}

		public override String ToString()
		{
			// The text comes from ObjectImpl.jloToString rather than from Object's default
			// ToString.
			String s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return s;
		}
	}
}
