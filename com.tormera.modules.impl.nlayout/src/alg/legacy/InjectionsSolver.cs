/*
 * Places injections along a span of mySize pixels so that neighbours keep required gaps. Callers
 * set the size, add injections and call solve, which sorts myInjections in place and writes each
 * offset. solve builds the gaps and fits them between injections placed beforehand. It then
 * derives a window per index and places by best offset, then attractors, then even spacing. Every
 * place call narrows the windows of unplaced neighbours, so the order of steps changes the result.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public sealed class InjectionsSolver
	{
		private Optioner myOptioner;
		private global::java.util.Vector myInjections; // where injections entry
		private int mySize; // injections size
		private int myMaxOutermostSpace; // maximum outermost spce (outermost inclusive)
		/// <summary>
		/// Entry i is the gap before injection i, and the last entry follows the last injection, so
		/// the array has count+1 entries.
		/// </summary>
		private int[] mySpaces; // injections size on instersections
		/// <summary>
		/// For each injection, these hold the earliest and latest offsets that leave room for all
		/// gaps on each side; place narrows them.
		/// </summary>
		private int[] myMinOffsets; // left map offset
		private int[] myMaxOffsets; // right map offset
		public InjectionsSolver(Optioner optioner)
		{
			myInjections = new global::java.util.Vector();
			mySize = - 1;
			myMaxOutermostSpace = - 1;
			mySpaces = null;
			myMinOffsets = null;
			myMaxOffsets = null;
			myOptioner = optioner;
		}
		public void resetInjections()
		{
			myInjections.removeAllElements();
		}
		public void setSize(int size)
		{
			mySize = size;
			// Integer math: size 400 at 5 percent gives a cap of 20. setMaxOutermostSpace
			// overrides the cap until the next setSize.
			myMaxOutermostSpace = size * myOptioner.nOutermostSpacePercents / 100;
		}
		public void setMaxOutermostSpace(int space)
		{
			myMaxOutermostSpace = space;
		}
		public void addInjection(Injection inj)
		{
			myInjections.addElement(inj);
		}

		public int getInjectionCount()
		{
			int count = myInjections.size();
			return count;
		}
		public Injection getInjection(int i)
		{
			Injection injection = (Injection) myInjections.elementAt(i);
			return injection;
		}
		public void solve()
		{
			// Returns before any array is built, because computeSpaces reads element 0 and needs
			// at least one injection.
			if (myInjections.size() == 0)
			{
				return;
			}
			// step 0: adjust bounds to the edges
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				// Turns the constructor defaults int.MinValue and int.MaxValue into the span
				// 0..mySize.
				injection.minBound = global::java.lang.Math.max(0, injection.minBound);
				injection.maxBound = global::java.lang.Math.min(mySize, injection.maxBound);
			}
			// step 1: sort injections by barycentric coordinates
			sortInjections();
			// step 2: count max space icons on the intersections
			computeSpaces();
			// step 3: count subinjection sizes
			fitSpaces();
			// step 4: count best offsets
			computeOffsetRanges();
			// step 5: precompute optimal offsets
			placeBestOffsets();
			// step 6: fill attractors
			placeAttractors();
			// step 7: optimize disordered some injections
			placeRest();
		}
		private void sortInjections()
		{
			// Exchange sort: each later element that compares before the one at i is swapped into
			// i. Placed pairs compare by offset, and all others by bary1 then bary2. Bary1 values
			// 3, 1, 2 become 1, 3, 2, then 1, 2, 3.
			for (int i = 0; i < myInjections.size() - 1; i++)
			{
				for (int j = i + 1; j < myInjections.size(); j++)
				{
					Injection first = (Injection) myInjections.elementAt(i);
					Injection second = (Injection) myInjections.elementAt(j);
					if (first.offset != - 1 && second.offset != - 1)
					{
						if (first.offset <= second.offset)
						{
							continue;
						}
					}
					else
					{
						if (first.bary1 < second.bary1)
						{
							continue;
						}
						else
						{
							if (first.bary1 == second.bary1 && first.bary2 <= second.bary2)
							{
								continue;
							}
						}
					}
					myInjections.setElementAt(second, i);
					myInjections.setElementAt(first, j);
				}
			}
		}
		private void computeSpaces()
		{
			// A side with icon space -1 adds nothing, and nIconsSpace is added only if a side has
			// 0 or more. nIconsSpace 4, right space 3 and left -1 give 7, which is raised to
			// nLinesSpace if that is larger.
			mySpaces = new int[myInjections.size() + 1];
			for (int i = 0; i < mySpaces.Length; i++)
			{
				int space = 0;
				if (i == 0)
				{
					int leftSpace = ((Injection) myInjections.elementAt(0)).leftIconSpace;
					if (leftSpace >= 0)
					{
						space = myOptioner.nIconsSpace + leftSpace;
					}
				}
				else
				{
					if (i == mySpaces.Length - 1)
					{
						int rightSpace = ((Injection) myInjections.elementAt(i - 1)).rightIconSpace;
						if (rightSpace >= 0)
						{
							space = myOptioner.nIconsSpace + rightSpace;
						}
					}
					else
					{
						int rightSpace = ((Injection) myInjections.elementAt(i - 1)).rightIconSpace;
						int leftSpace = ((Injection) myInjections.elementAt(i)).leftIconSpace;
						if (rightSpace >= 0 || leftSpace >= 0)
						{
							space = myOptioner.nIconsSpace;
							if (rightSpace > 0)
							{
								space += rightSpace;
							}
							if (leftSpace > 0)
							{
								space += leftSpace;
							}
						}
					}
				}
				space = global::java.lang.Math.max(space, myOptioner.nLinesSpace);
				mySpaces[i] = space;
			}
		}
		private void fitSpaces()
		{
			// Splits the list at injections placed before solve and fits the gaps of each stretch,
			// either between two of them or between one and an edge of the span.
			int previous = - 1;
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				if (injection.offset != - 1)
				{
					fitSpaces(previous, i);
					previous = i;
				}
			}
			fitSpaces(previous, myInjections.size());
		}
		private void fitSpaces(int from, int to)
		{
			// compute reqiured size
			int required = 0;
			int k;
			for (k = from + 1; k < to + 1; k++)
			{
				required += mySpaces[k];
			}
			int start = (from == - 1) ? 0 : ((Injection) myInjections.elementAt(from)).offset;
			int end = (to == myInjections.size()) ? mySize : ((Injection) myInjections.elementAt(to)).offset;
			// compute prerequired size
			int available = end - start;
			// A single gap takes the whole distance, whether that enlarges or shrinks it.
			if (to - from == 1)
			{
				mySpaces[from + 1] = available;
				return;
			}
			// adjust injection sizes based on maximum place
			while (required > available)
			{
				// Each pass cuts the largest gap (ties go to the later index) to one below the
				// runner-up, or by the remaining excess if that is smaller. Gaps 10, 6, 4 with 15
				// available: 10 is cut by min(5, 5) to 5.
				int largest = int.MinValue;
				int largestIndex = - 1;
				int secondLargest = int.MinValue;
				for (k = from + 1; k < to + 1; k++)
				{
					int space = mySpaces[k];
					if (space > secondLargest)
					{
						if (space >= largest)
						{
							secondLargest = largest;
							largest = space;
							largestIndex = k;
						}
						else
						{
							secondLargest = space;
						}
					}
				}
				int reduction = global::java.lang.Math.min(required - available, largest - secondLargest + 1);
				mySpaces[largestIndex] = mySpaces[largestIndex] - reduction;
				required -= reduction;
			}
		}
		private void computeOffsetRanges()
		{
			myMinOffsets = new int[myInjections.size()];
			// The earliest offset is the sum of gaps 0..i, and the latest is mySize minus the gaps
			// after i. mySize 100 with gaps 10, 20, 30 gives windows [10, 50] and [30, 70].
			int offset = 0;
			for (int i = 0; i < myMinOffsets.Length; i++)
			{
				offset += mySpaces[i];
				myMinOffsets[i] = offset;
			}
			myMaxOffsets = new int[myInjections.size()];
			offset = mySize;
			for (int j = myMaxOffsets.Length - 1; j >= 0; j += -1)
			{
				offset -= mySpaces[j + 1];
				myMaxOffsets[j] = offset;
			}
			for (int k = 0; k < myInjections.size(); k++)
			{
				Injection injection = (Injection) myInjections.elementAt(k);
				if (injection.offset != - 1)
				{
					// place stops its window updates at any injection that has an offset, index i
					// included, so this one must look unplaced for its neighbours' windows to
					// narrow.
					offset = injection.offset;
					// Store .offset and make temporaily -1
					// Force place() to plot one injection
					injection.offset = - 1;
					place(k, offset);
					// place clamps to the window, so a different offset means the preset position
					// does not fit the gaps.
					if (injection.offset != offset)
					{
						throw new global::java.lang.RuntimeException("IJSL001");
					}
				}
			}
		}
		private void placeBestOffsets()
		{
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				int bestOffset = injection.bestOffset;
				if (isInRange(i, bestOffset))
				{
					place(i, bestOffset);
				}
			}
		}
		private void placeAttractors()
		{
			// Low and high cases go first. Because place always sets offset, placeInnerAttractors
			// then only meets attractors within their bounds.
			placeLowAttractors();
			placeHighAttractors();
			placeInnerAttractors();
		}
		private void placeLowAttractors()
		{
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				if (injection.offset == - 1)
				{
					if (injection.attractorFlag && injection.attractorOffset < injection.minBound)
					{
						// Begins after the previous injection, or at its earliest window position
						// if it is unplaced, then adds the outermost space of the bound width.
						int start = injection.minBound;
						if (i != 0)
						{
							int previousOffset = ((Injection) myInjections.elementAt(i - 1)).offset;
							start = global::java.lang.Math.max(start, (previousOffset == - 1) ? myMinOffsets[i - 1] : previousOffset);
						}
						place(i, start + getOutermostSpace(injection.maxBound - injection.minBound));
					}
				}
			}
		}
		private void placeHighAttractors()
		{
			for (int i = myInjections.size() - 1; i >= 0; i += -1)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				if (injection.offset == - 1)
				{
					if (injection.attractorFlag && injection.attractorOffset > injection.maxBound)
					{
						int end = injection.maxBound;
						if (i != myInjections.size() - 1)
						{
							int nextOffset = ((Injection) myInjections.elementAt(i + 1)).offset;
							end = global::java.lang.Math.min(end, (nextOffset == - 1) ? myMaxOffsets[i + 1] : nextOffset);
						}
						place(i, end - getOutermostSpace(injection.maxBound - injection.minBound));
					}
				}
			}
		}
		private void placeInnerAttractors()
		{
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				if (injection.offset == - 1)
				{
					if (injection.attractorFlag)
					{
						place(i, injection.attractorOffset);
					}
				}
			}
		}
		private void placeRest()
		{
			for (int i = 0; i < myInjections.size(); i++)
			{
				Injection injection = (Injection) myInjections.elementAt(i);
				if (injection.offset == - 1)
				{
					placeBetween(i, injection.minBound, injection.maxBound);
				}
			}
		}
		private void placeBetween(int i, int minBound, int maxBound)
		{
			int start = (i == 0) ? 0 : ((Injection) myInjections.elementAt(i - 1)).offset;
			// fix: to avoid the icon intersection
			start = global::java.lang.Math.max(start, minBound);
			// lookup for right positioned injection
			int j = i + 1;
			for (; j < myInjections.size(); j++)
			{
				if (((Injection) myInjections.elementAt(j)).offset != - 1)
				{
					break;
				}
			}
			int end = (j == myInjections.size()) ? mySize : ((Injection) myInjections.elementAt(j)).offset;
			// fix: to avoid the icon intersection
			end = global::java.lang.Math.min(end, maxBound);
			// The unplaced run i..j-1 shares the span evenly, and i takes the first share: start
			// 0, end 90, i 2 and j 4 give 30.
			int offset = start + (end - start) / (j - i + 1);
			offset = global::java.lang.Math.max(offset, myMinOffsets[i]);
			offset = global::java.lang.Math.min(offset, myMaxOffsets[i]);
			// make sure that it belongs
			if (start <= offset && offset <= end)
			{
				place(i, offset);
			}
			else
			{
				// Retries without minBound and maxBound, leaving the neighbours and the window as
				// the only limits.
				placeBetween(i, int.MinValue, int.MaxValue);
			}
		}
		private bool isInRange(int i, int offset)
		{
			bool result = myMinOffsets[i] <= offset && offset <= myMaxOffsets[i];
			return result;
		}
		private void place(int i, int offset)
		{
			// After clamping, unplaced followers up to the next placed one get their earliest
			// offset raised by the same shift, and unplaced predecessors get their latest offset
			// lowered. Windows [10, 50] and [30, 70] with place(0, 25) leave injection 1 at [45,
			// 70].
			offset = global::java.lang.Math.max(offset, myMinOffsets[i]);
			offset = global::java.lang.Math.min(offset, myMaxOffsets[i]);
			// update future offsets
			int shift = offset - myMinOffsets[i];
			if (shift > 0)
			{
				for (int j = i; j < myMinOffsets.Length; j++)
				{
					if (((Injection) myInjections.elementAt(j)).offset != - 1)
					{
						break;
					}
					myMinOffsets[j] = myMinOffsets[j] + shift;
				}
			}
			// update past
			int shrink = myMaxOffsets[i] - offset;
			if (shrink > 0)
			{
				for (int k = i; k >= 0; k += -1)
				{
					if (((Injection) myInjections.elementAt(k)).offset != - 1)
					{
						break;
					}
					myMaxOffsets[k] = myMaxOffsets[k] - shrink;
				}
			}
			((Injection) myInjections.elementAt(i)).offset = offset;
		}
		private int getOutermostSpace(int size)
		{
			// Size 150 at 10 percent gives 15; with a cap of 12 it returns 12.
			int space = size * myOptioner.nOutermostSpacePercents / 100;
			space = global::java.lang.Math.min(space, myMaxOutermostSpace);
			int result = space;
			return result;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227076)]
		public object MemberwiseClone()
		{
			global::com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object @object = base.MemberwiseClone();
			return @object;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			string @string = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return @string;
		}
	}
}
