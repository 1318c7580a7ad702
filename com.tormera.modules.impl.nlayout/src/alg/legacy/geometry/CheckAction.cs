using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	//This class checks whether two elements can be combined or not and returns the corresponding results
	public sealed partial class CheckAction : CellAction
	{
		/// <summary>
		/// Marks stop the same neighbour from being tested twice when an element spans several
		/// cells.
		/// </summary>
		private int currentMark;
		private Geometer geometer;
		private Lattice lattice;

		public CheckAction()
		{
			this.geometer = null;
			this.lattice = null;
			this.element = null;
			this.reason = null;
		}

		//sets the mark of the current check
		public void setCurrentMark(int mark)
		{
			this.currentMark = mark;
		}
		public void setGeometer(Geometer geometer)
		{
			this.geometer = geometer;
		}
		public void setLattice(Lattice lattice)
		{
			this.lattice = lattice;
		}
		public void setElement(Element element)
		{
			this.element = element;
		}

		//start the check and clear the conflicting element
		public void start()
		{
			// Must be called before each check, or a reason left over from an earlier check would
			// stop the new one at once.
			this.reason = null;
		}

		public void process(int row, int col)
		{
			// A null cell stands for an empty position, which never conflicts.
			Cell cell = this.lattice.getCell(row, col);
			//if the cell exists, for each member in cell do
			if(cell != null)
			{
				for(Element element = cell.getFirst(); element != null; element = cell.getNext())
				{
					//if the current mark is not the same as the memebers's then
					if(element.mark != this.currentMark)
					{
						//if the geometer does not allow combining the element with this member,
						//	remember the member as the reason and stop
						if(!this.geometer.mayCombine(this.element, element))
						{
							this.reason = element;
							break;
						}
						// The mark is set only after the test passes, so a conflicting element
						// stays unmarked.
						element.mark = this.currentMark;
					}
				}
			}
		}


		// continue as long as no conflicting element was found
		public bool getContinueFlag()
		{
			// Returns false as soon as a conflicting element has been recorded, which ends the
			// scan over further cells.
			int i;
			if(this.reason != null)
			{
				i = 0;
			}
			else
			{
				i = 1;
			}
			bool b = (i != 0 ? true : false);
			return b;
		}

		public Lattice getLattice()
		{
			Lattice lattice = this.lattice;
			return lattice;
		}


		// Returns the element that could not be combined with the checked element
		public Element getReason()
		{
			Element element = this.reason;
			return element;
		}

		public new Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			Object obj = base.MemberwiseClone();
			return obj;
		}

		public override String ToString()
		{
			String s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return s;
		}
	}
}
