/*
 * Cell action that removes its element from every cell it is handed. Because getContinueFlag is
 * always true, a walk never stops early and the removal reaches every cell the matching add
 * reached. A missing cell makes process throw through Lattice.remove.
 */
using com.ms.vjsharp.cor;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CellAction;"), JavaFlags(48)]
	public sealed partial class RemoveAction : CellAction
	{
		/// <summary>
		/// Starts null, so setLattice must be called before process or getLattice is used.
		/// </summary>
		private Lattice lattice_;

		public RemoveAction()
		{
			this.lattice_ = null;
			this.element_ = null;
		}

		public void setLattice(Lattice lattice)
		{
			this.lattice_ = lattice;
		}

		public void setElement(Element element)
		{
			this.element_ = element;
		}

		public void process(int row, int col)
		{
			this.lattice_.remove(this.element_, row, col);
		}

		public bool getContinueFlag()
		{
			return true;
		}

		public Lattice getLattice()
		{
			return this.lattice_;
		}
	}
}
