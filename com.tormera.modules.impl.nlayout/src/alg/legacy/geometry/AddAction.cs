using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	// Move elements to the specified position in the lattice.
	public sealed partial class AddAction : CellAction
	{
		private Lattice lattice;

		/// <summary>
		/// Both lattice and element start as null, so process throws until setLattice and
		/// setElement have been called.
		/// </summary>
		public AddAction()
		{
			this.lattice = null;
			this.element = null;
		}

		//"lattice" refers to the lattice to modify, set it by using this function
		public void setLattice(Lattice lattice)
		{
			this.lattice = lattice;
		}

		public void setElement(Element element)
		{
			this.element = element;
		}

		//when an element is moved to new location, use this function to add each element to the lattice
		public void process(int row, int col)
		{
			// The same element may be added to many cells, once for each cell the action is
			// applied to.
			this.lattice.add(this.element, row, col);
		}

		public bool getContinueFlag()
		{
			// Adding never stops early, so every cell in the visited area receives the element.
			bool b = true;
			return b;
		}

		// Return the lattice
		public Lattice getLattice()
		{
			Lattice lattice = this.lattice;
			return lattice;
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
