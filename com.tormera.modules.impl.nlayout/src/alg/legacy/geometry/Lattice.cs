/*
 * Sorts elements into square cells of cellSize_ units so callers can look up what lies near a
 * coordinate. The calculate methods turn a coordinate into a cell index or an offset inside the
 * cell. add puts an element into a Row and creates rows as needed, and getCell and remove find the
 * Cell at a given row and column. Rows are indexed from the row of the first add: rows at or after
 * it live in bottomRows_ and earlier rows live in topRows_.
 */
using com.ms.vjsharp.cor;
using java.lang;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	[JavaFlags(48)]
	public sealed class Lattice
	{
		/// <summary>
		/// Both getCellWidth and getCellHeight return this value, so cells are square. A zero value
		/// makes every calculate method divide by zero.
		/// </summary>
		private int cellSize_;

		private Vector topRows_;

		private Vector bottomRows_;

		/// <summary>
		/// Row index of the first add since construction or the last clear. Every stored row index
		/// is relative to it.
		/// </summary>
		private int firstRow_;

		public Lattice(int cellSize)
		{
			this.topRows_ = null;
			this.bottomRows_ = null;
			this.cellSize_ = cellSize;
		}

		public int calculateCol(int x)
		{
			// This is floor division, so negative coordinates map to negative cells instead of
			// sharing cell 0. With cellSize_ 10, x = -1 and x = -10 both give -(0) - 1 = -1, while
			// x = -11 gives -(10 / 10) - 1 = -2.
			return (x < 0) ? (-((-x - 1) / this.cellSize_) - 1) : (x / this.cellSize_);
		}

		public int calculateRow(int y)
		{
			return (y < 0) ? (-((-y - 1) / this.cellSize_) - 1) : (y / this.cellSize_);
		}

		public int calculateInnerY(int y)
		{
			// The offset always falls in 0..cellSize_-1 and agrees with calculateRow. With
			// cellSize_ 10, y = -1 gives 10 - 1 - 0 = 9 and y = -10 gives 10 - 1 - 9 = 0.
			return (y < 0) ? (this.cellSize_ - 1 - (-y - 1) % this.cellSize_) : (y % this.cellSize_);
		}

		public int calculateInnerX(int x)
		{
			return (x < 0) ? (this.cellSize_ - 1 - (-x - 1) % this.cellSize_) : (x % this.cellSize_);
		}

		public int getCellWidth()
		{
			return this.cellSize_;
		}

		public int getCellHeight()
		{
			return this.cellSize_;
		}

		public void clear()
		{
			this.topRows_ = null;
			this.bottomRows_ = null;
		}

		public bool isEmpty()
		{
			// Only bottomRows_ is tested because the first add always creates it. Removing every
			// element does not make the lattice empty again; only clear does.
			return this.bottomRows_ == null;
		}

		public void add(Element element, int row, int col)
		{
			bool flag = this.bottomRows_ == null;
			if (flag)
			{
				this.bottomRows_ = new Vector();
				this.firstRow_ = row;
			}
			row -= this.firstRow_;
			bool flag2 = row >= 0;
			if (flag2)
			{
				while (this.bottomRows_.size() <= row)
				{
					this.bottomRows_.addElement(null);
				}
				bool flag3 = this.bottomRows_.elementAt(row) == null;
				if (flag3)
				{
					this.bottomRows_.setElementAt(new Row(), row);
				}
				((Row)this.bottomRows_.elementAt(row)).add(element, col);
			}
			else
			{
				// Rows before the origin are stored in topRows_. With firstRow_ 5, row 3 has
				// relative index -2 and goes to topRows_ index 1.
				row = -row - 1;
				bool flag4 = this.topRows_ == null;
				if (flag4)
				{
					this.topRows_ = new Vector();
				}
				while (this.topRows_.size() <= row)
				{
					this.topRows_.addElement(null);
				}
				bool flag5 = this.topRows_.elementAt(row) == null;
				if (flag5)
				{
					this.topRows_.setElementAt(new Row(), row);
				}
				((Row)this.topRows_.elementAt(row)).add(element, col);
			}
		}

		public void remove(Element element, int row, int col)
		{
			Cell cell = this.getCell(row, col);
			bool flag = cell == null;
			if (flag)
			{
				// Unlike getCell, a missing row or cell is an error here, so removal must name a
				// cell that an earlier add created.
				throw new RuntimeException("LATT001");
			}
			cell.remove(element);
		}

		public Cell getCell(int row, int col)
		{
			bool flag = this.bottomRows_ == null;
			Cell result;
			if (flag)
			{
				result = null;
			}
			else
			{
				row -= this.firstRow_;
				bool flag2 = row >= 0;
				if (flag2)
				{
					bool flag3 = row >= this.bottomRows_.size();
					if (flag3)
					{
						result = null;
					}
					else
					{
						Row row2 = (Row)this.bottomRows_.elementAt(row);
						bool flag4 = row2 == null;
						if (flag4)
						{
							result = null;
						}
						else
						{
							result = row2.getCell(col);
						}
					}
				}
				else
				{
					bool flag5 = this.topRows_ == null;
					if (flag5)
					{
						result = null;
					}
					else
					{
						row = -row - 1;
						bool flag6 = row >= this.topRows_.size();
						if (flag6)
						{
							result = null;
						}
						else
						{
							Row row3 = (Row)this.topRows_.elementAt(row);
							bool flag7 = row3 == null;
							if (flag7)
							{
								result = null;
							}
							else
							{
								result = row3.getCell(col);
							}
						}
					}
				}
			}
			return result;
		}
	}
}
