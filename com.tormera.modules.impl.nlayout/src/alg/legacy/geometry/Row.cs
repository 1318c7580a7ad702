/*
 * Holds the Cells of one lattice row by column, using the same scheme Lattice uses for rows. The
 * column of the first add becomes firstCol_. Columns at or after it live in nonNegatives_, and
 * earlier ones live in negatives_ at index -offset-1. add creates padding and cells as needed, and
 * getCell returns null for any column that was never filled.
 */
using com.ms.vjsharp.cor;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	[JavaFlags(48)]
	public sealed class Row
	{
		private Vector negatives_;

		private Vector nonNegatives_;

		/// <summary>
		/// Set only by the first add. No member resets it, so it lasts for the Row's lifetime.
		/// </summary>
		private int firstCol_;

		public void add(Element element, int cell)
		{
			bool flag = this.nonNegatives_ == null;
			if (flag)
			{
				this.nonNegatives_ = new Vector();
				this.firstCol_ = cell;
			}
			cell -= this.firstCol_;
			bool flag2 = cell >= 0;
			if (flag2)
			{
				while (this.nonNegatives_.size() <= cell)
				{
					this.nonNegatives_.addElement(null);
				}
				bool flag3 = this.nonNegatives_.elementAt(cell) == null;
				if (flag3)
				{
					this.nonNegatives_.setElementAt(new Cell(), cell);
				}
				((Cell)this.nonNegatives_.elementAt(cell)).add(element);
			}
			else
			{
				// With firstCol_ 4, column 1 has offset -3 and is stored at negatives_ index 2.
				cell = -cell - 1;
				bool flag4 = this.negatives_ == null;
				if (flag4)
				{
					this.negatives_ = new Vector();
				}
				while (this.negatives_.size() <= cell)
				{
					this.negatives_.addElement(null);
				}
				bool flag5 = this.negatives_.elementAt(cell) == null;
				if (flag5)
				{
					this.negatives_.setElementAt(new Cell(), cell);
				}
				((Cell)this.negatives_.elementAt(cell)).add(element);
			}
		}

		public Cell getCell(int cell)
		{
			bool flag = this.nonNegatives_ == null;
			Cell result;
			if (flag)
			{
				result = null;
			}
			else
			{
				cell -= this.firstCol_;
				bool flag2 = cell >= 0;
				if (flag2)
				{
					bool flag3 = cell >= this.nonNegatives_.size();
					if (flag3)
					{
						result = null;
					}
					else
					{
						// Can be a null padding entry when columns on both sides were filled but
						// this one was not.
						result = (Cell)this.nonNegatives_.elementAt(cell);
					}
				}
				else
				{
					bool flag4 = this.negatives_ == null;
					if (flag4)
					{
						result = null;
					}
					else
					{
						cell = -cell - 1;
						bool flag5 = cell >= this.negatives_.size();
						if (flag5)
						{
							result = null;
						}
						else
						{
							result = (Cell)this.negatives_.elementAt(cell);
						}
					}
				}
			}
			return result;
		}

		public Row()
		{
			this.negatives_ = null;
			this.nonNegatives_ = null;
		}
	}
}
