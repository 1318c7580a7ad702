/*
 * Keeps four lattices, one each for points, lines, rectangles and GRectangles, and decides whether
 * a candidate element conflicts with what is registered. add and remove walk the cells an
 * element's geometry covers and use addAction_ or removeAction_ there; points and boxes are
 * widened by the configured spacing. isCorrect walks the candidate's own cells in each relevant
 * lattice with checkAction_, which is given geometer_. It returns false at the first conflict and
 * keeps the conflicting element in reason_. flags_ can switch off single checks or lattice
 * updates, and any change to flags or contents discards reason_.
 */
using com.ms.vjsharp.cor;
using java.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	public sealed partial class LinesManager
	{
		private Optioner optioner_;

		private Geometer geometer_;

		/// <summary>
		/// Margin around points. The constructor also requires it to be smaller than every lattice
		/// cell size.
		/// </summary>
		private int linesSpace_;

		private int rectanglesSpace_;

		private int iconsSpace_;

		private Lattice pointsLattice_;

		private Lattice linesLattice_;

		private Lattice rectanglesLattice_;

		private Lattice gRectanglesLattice_;

		private AddAction addAction_;

		private RemoveAction removeAction_;

		private CheckAction checkAction_;

		/// <summary>
		/// Raised by every single-element isCorrect call and passed to checkAction_. Added
		/// elements, and a cached reason that passes mayCombine, are stamped with its current
		/// value.
		/// </summary>
		private int currentMark_;

		private int flags_;

		public const int IgnorePointsWithPoint = 1;

		public const int IgnorePointsWithLine = 2;

		public const int IgnorePointsWithRectangle = 4;

		public const int IgnorePointsWithGRectangle = 8;

		/// <summary>
		/// Group mask equal to 1 | 2 | 4 | 8. The other group masks combine their four bits the
		/// same way.
		/// </summary>
		public const int IgnorePoints = 15;

		public const int IgnoreLinesWithPoint = 16;

		public const int IgnoreLinesWithLine = 32;

		public const int IgnoreLinesWithRectangle = 64;

		public const int IgnoreLinesWithGRectangle = 128;

		public const int IgnoreLines = 240;

		public const int IgnoreRectanglesWithPoint = 256;

		public const int IgnoreRectanglesWithLine = 512;

		public const int IgnoreRectanglesWithRectangle = 1024;

		public const int IgnoreRectanglesWithGRectangle = 2048;

		public const int IgnoreRectangles = 3840;

		public const int IgnoreGRectanglesWithPoint = 4096;

		public const int IgnoreGRectanglesWithLine = 8192;

		public const int IgnoreGRectanglesWithRectangle = 16384;

		public const int IgnoreGRectanglesWithGRectangle = 32768;

		public const int IgnoreGRectangles = 61440;

		/// <summary>
		/// Tested by both add(Point) and remove(Point). While it is set, neither touches the points
		/// lattice.
		/// </summary>
		public const int IgnoreAddRemovePoint = 65536;

		public const int IgnoreAddRemoveLine = 131072;

		public const int IgnoreAddRemoveRectangle = 262144;

		public const int IgnoreAddRemoveGRectangle = 524288;

		public LinesManager(Optioner optioner)
		{
			this.addAction_ = new AddAction();
			this.removeAction_ = new RemoveAction();
			this.checkAction_ = new CheckAction();
			this.currentMark_ = 0;
			this.reason_ = null;
			this.flags_ = 0;
			this.optioner_ = optioner;
			this.linesSpace_ = this.optioner_.nLinesSpace;
			this.rectanglesSpace_ = this.optioner_.nRectanglesSpace;
			this.iconsSpace_ = this.optioner_.nIconsSpace;
			this.geometer_ = new Geometer(this.optioner_);
			this.pointsLattice_ = new Lattice(this.optioner_.pointsCellSize);
			this.linesLattice_ = new Lattice(this.optioner_.linesCellSize);
			this.rectanglesLattice_ = new Lattice(this.optioner_.rectanglesCellSize);
			this.gRectanglesLattice_ = new Lattice(this.optioner_.gRectanglesCellSize);
			// The checks run after the lattices are built, and every cell size must exceed
			// linesSpace_. The margin test in processPointVsApprox reaches only the eight adjacent
			// cells, which covers a margin only when it is narrower than one cell.
			bool flag = this.optioner_.pointsCellSize <= this.linesSpace_;
			if (flag)
			{
				throw new RuntimeException("LMGR001");
			}
			bool flag2 = this.optioner_.linesCellSize <= this.linesSpace_;
			if (flag2)
			{
				throw new RuntimeException("LMGR002");
			}
			bool flag3 = this.optioner_.rectanglesCellSize <= this.linesSpace_;
			if (flag3)
			{
				throw new RuntimeException("LMGR003");
			}
			bool flag4 = this.optioner_.gRectanglesCellSize <= this.linesSpace_;
			if (flag4)
			{
				throw new RuntimeException("LMGR004");
			}
		}

		public void assignFlags(int flags)
		{
			this.flags_ = flags;
			this.reason_ = null;
		}

		public int getFlags()
		{
			return this.flags_;
		}

		public void setFlags(int flags)
		{
			// Adds bits to the current set, while assignFlags replaces the set.
			this.flags_ |= flags;
			this.reason_ = null;
		}

		public void clearFlags(int flags)
		{
			// flags ^ -1 is the bitwise complement, so only the given bits are cleared.
			this.flags_ &= flags ^ -1;
			this.reason_ = null;
		}

		public void setCrossPermitter(CrossPermitter crossPermitter)
		{
			this.geometer_.setCrossPermitter(crossPermitter);
		}

		public CrossPermitter getCrossPermitter()
		{
			return this.geometer_.getCrossPermitter();
		}

		public void setConflictIgnorerBefore(ConflictIgnorer conflictIgnorer)
		{
			this.geometer_.setConflictIgnorerBefore(conflictIgnorer);
		}

		public ConflictIgnorer getConflictIgnorerBefore()
		{
			return this.geometer_.getConflictIgnorerBefore();
		}

		public void setConflictIgnorerAfter(ConflictIgnorer conflictIgnorer)
		{
			this.geometer_.setConflictIgnorerAfter(conflictIgnorer);
		}

		public ConflictIgnorer getConflictIgnorerAfter()
		{
			return this.geometer_.getConflictIgnorerAfter();
		}

		public void clear()
		{
			this.clearPoints();
			this.clearLines();
			this.clearRectangles();
			this.clearGRectangles();
		}

		public void clearPoints()
		{
			this.pointsLattice_.clear();
			this.reason_ = null;
		}

		public void clearLines()
		{
			this.linesLattice_.clear();
			this.reason_ = null;
		}

		public void clearRectangles()
		{
			this.rectanglesLattice_.clear();
			this.reason_ = null;
		}

		public void clearGRectangles()
		{
			this.gRectanglesLattice_.clear();
			this.reason_ = null;
		}

		public void add(Point point)
		{
			bool flag = (this.flags_ & 65536) == 0;
			if (flag)
			{
				this.addAction_.setLattice(this.pointsLattice_);
				this.addAction_.setElement(point);
				// Passing true also stores the point in neighbouring cells within linesSpace_.
				// Later checks that visit only a candidate's own cell therefore still meet it.
				this.processPointVsApprox(point, this.addAction_, true);
				// The mark comes from the latest isCorrect call; adding does not raise the
				// counter.
				point.mark = this.currentMark_;
				this.reason_ = null;
			}
		}

		public void add(Line line)
		{
			bool flag = (this.flags_ & 131072) == 0;
			if (flag)
			{
				this.addAction_.setLattice(this.linesLattice_);
				this.addAction_.setElement(line);
				// Lines get no widening: a line is stored only in the cells its segment passes
				// through.
				this.processLineVsApprox(line, this.addAction_);
				line.mark = this.currentMark_;
				this.reason_ = null;
			}
		}

		public void add(Rectangle rectangle)
		{
			bool flag = (this.flags_ & 262144) == 0;
			if (flag)
			{
				this.addAction_.setLattice(this.rectanglesLattice_);
				this.addAction_.setElement(rectangle);
				// Added rectangles are widened by rectanglesSpace_ on every side before their
				// cells are chosen, while checks use the unwidened bounds.
				this.processRectangleVsApprox(rectangle, this.addAction_, true);
				rectangle.mark = this.currentMark_;
				this.reason_ = null;
			}
		}

		public void add(GRectangle grect)
		{
			bool flag = (this.flags_ & 524288) == 0;
			if (flag)
			{
				this.addAction_.setLattice(this.gRectanglesLattice_);
				this.addAction_.setElement(grect);
				// GRectangles are widened by iconsSpace_ rather than rectanglesSpace_.
				this.processGRectangleVsApprox(grect, this.addAction_, true);
				grect.mark = this.currentMark_;
				this.reason_ = null;
			}
		}

		public void remove(Point point)
		{
			bool flag = (this.flags_ & 65536) == 0;
			if (flag)
			{
				this.removeAction_.setLattice(this.pointsLattice_);
				this.removeAction_.setElement(point);
				// Uses the same iconLike value as add, so the same cells are visited. With
				// RemoveAction, Lattice.remove throws if a visited cell was never created.
				this.processPointVsApprox(point, this.removeAction_, true);
				this.reason_ = null;
			}
		}

		public void remove(Line line)
		{
			bool flag = (this.flags_ & 131072) == 0;
			if (flag)
			{
				this.removeAction_.setLattice(this.linesLattice_);
				this.removeAction_.setElement(line);
				this.processLineVsApprox(line, this.removeAction_);
				this.reason_ = null;
			}
		}

		public void remove(Rectangle rectangle)
		{
			bool flag = (this.flags_ & 262144) == 0;
			if (flag)
			{
				this.removeAction_.setLattice(this.rectanglesLattice_);
				this.removeAction_.setElement(rectangle);
				this.processRectangleVsApprox(rectangle, this.removeAction_, true);
				this.reason_ = null;
			}
		}

		public void remove(GRectangle grect)
		{
			bool flag = (this.flags_ & 524288) == 0;
			if (flag)
			{
				this.removeAction_.setLattice(this.gRectanglesLattice_);
				this.removeAction_.setElement(grect);
				this.processGRectangleVsApprox(grect, this.removeAction_, true);
				this.reason_ = null;
			}
		}

		/// <summary>
		/// Dispatches on runtime type and the first matching type wins. Any other Element type
		/// throws LMGR005.
		/// </summary>
		public bool isCorrect(Element elem)
		{
			bool result;
			bool flag = elem is Point;
			if (flag)
			{
				result = this.isCorrect((Point)elem);
			}
			else
			{
				bool flag2 = elem is Line;
				if (flag2)
				{
					result = this.isCorrect((Line)elem);
				}
				else
				{
					bool flag3 = elem is Rectangle;
					if (flag3)
					{
						result = this.isCorrect((Rectangle)elem);
					}
					else
					{
						bool flag4 = elem is GRectangle;
						if (flag4)
						{
							result = this.isCorrect((GRectangle)elem);
						}
						else
						{
							bool flag5 = elem is ElementGroup;
							if (flag5)
							{
								result = this.isCorrect((ElementGroup)elem);
							}
							else
							{
								throw new RuntimeException("LMGR005");
							}
						}
					}
				}
			}
			return result;
		}

		public bool isCorrect(Point point)
		{
			this.currentMark_++;
			// Fast path: the element that failed the previous check is tested first. If the flags
			// now ignore its kind for points, it is dropped. If geometer_.mayCombine rejects it,
			// false is returned at once and reason_ is kept for the next call.
			bool flag = this.reason_ != null;
			if (flag)
			{
				bool flag2 = ((this.flags_ & 256) != 0 && this.reason_ is Rectangle) || ((this.flags_ & 16) != 0 && this.reason_ is Line) || ((this.flags_ & 1) != 0 && this.reason_ is Point) || ((this.flags_ & 4096) != 0 && this.reason_ is GRectangle);
				if (flag2)
				{
					this.reason_ = null;
				}
				else
				{
					bool flag3 = !this.geometer_.mayCombine(point, this.reason_);
					if (flag3)
					{
						return false;
					}
					// Stamped with this check's mark before the reason is dropped and the lattices
					// are scanned.
					this.reason_.mark = this.currentMark_;
					this.reason_ = null;
				}
			}
			this.checkAction_.setCurrentMark(this.currentMark_);
			this.checkAction_.setGeometer(this.geometer_);
			this.checkAction_.setElement(point);
			// Lattices are scanned in the order rectangles, lines, points, GRectangles. A lattice
			// is skipped when its ...WithPoint bit is set or when it has never had an add. start()
			// is called before each scan.
			bool flag4 = (this.flags_ & 256) == 0 && !this.rectanglesLattice_.isEmpty();
			if (flag4)
			{
				this.checkAction_.setLattice(this.rectanglesLattice_);
				this.checkAction_.start();
				// false visits only the point's own cell, because the spacing was applied when the
				// stored elements were added.
				this.processPointVsApprox(point, this.checkAction_, false);
				bool flag5 = !this.checkAction_.getContinueFlag();
				if (flag5)
				{
					// The scan stopped on a conflict. The element checkAction_ reports is cached
					// for getReason and for the next call's fast path.
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag6 = (this.flags_ & 16) == 0 && !this.linesLattice_.isEmpty();
			if (flag6)
			{
				this.checkAction_.setLattice(this.linesLattice_);
				this.checkAction_.start();
				this.processPointVsApprox(point, this.checkAction_, false);
				bool flag7 = !this.checkAction_.getContinueFlag();
				if (flag7)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag8 = (this.flags_ & 1) == 0 && !this.pointsLattice_.isEmpty();
			if (flag8)
			{
				this.checkAction_.setLattice(this.pointsLattice_);
				this.checkAction_.start();
				this.processPointVsApprox(point, this.checkAction_, false);
				bool flag9 = !this.checkAction_.getContinueFlag();
				if (flag9)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag10 = (this.flags_ & 4096) == 0 && !this.gRectanglesLattice_.isEmpty();
			if (flag10)
			{
				this.checkAction_.setLattice(this.gRectanglesLattice_);
				this.checkAction_.start();
				this.processPointVsApprox(point, this.checkAction_, false);
				bool flag11 = !this.checkAction_.getContinueFlag();
				if (flag11)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			// Reached only when every enabled, non-empty lattice passed. reason_ is null at this
			// point.
			return true;
		}

		public bool isCorrect(Line line)
		{
			// Same sequence as isCorrect(Point), with bits 2, 32, 512 and 8192 selecting skipped
			// lattices and each scan following the line's cells.
			this.currentMark_++;
			bool flag = this.reason_ != null;
			if (flag)
			{
				bool flag2 = ((this.flags_ & 512) != 0 && this.reason_ is Rectangle) || ((this.flags_ & 32) != 0 && this.reason_ is Line) || ((this.flags_ & 2) != 0 && this.reason_ is Point) || ((this.flags_ & 8192) != 0 && this.reason_ is GRectangle);
				if (flag2)
				{
					this.reason_ = null;
				}
				else
				{
					bool flag3 = !this.geometer_.mayCombine(line, this.reason_);
					if (flag3)
					{
						return false;
					}
					this.reason_.mark = this.currentMark_;
					this.reason_ = null;
				}
			}
			this.checkAction_.setCurrentMark(this.currentMark_);
			this.checkAction_.setGeometer(this.geometer_);
			this.checkAction_.setElement(line);
			bool flag4 = (this.flags_ & 512) == 0 && !this.rectanglesLattice_.isEmpty();
			if (flag4)
			{
				this.checkAction_.setLattice(this.rectanglesLattice_);
				this.checkAction_.start();
				this.processLineVsApprox(line, this.checkAction_);
				bool flag5 = !this.checkAction_.getContinueFlag();
				if (flag5)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag6 = (this.flags_ & 32) == 0 && !this.linesLattice_.isEmpty();
			if (flag6)
			{
				this.checkAction_.setLattice(this.linesLattice_);
				this.checkAction_.start();
				this.processLineVsApprox(line, this.checkAction_);
				bool flag7 = !this.checkAction_.getContinueFlag();
				if (flag7)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag8 = (this.flags_ & 2) == 0 && !this.pointsLattice_.isEmpty();
			if (flag8)
			{
				this.checkAction_.setLattice(this.pointsLattice_);
				this.checkAction_.start();
				this.processLineVsApprox(line, this.checkAction_);
				bool flag9 = !this.checkAction_.getContinueFlag();
				if (flag9)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag10 = (this.flags_ & 8192) == 0 && !this.gRectanglesLattice_.isEmpty();
			if (flag10)
			{
				this.checkAction_.setLattice(this.gRectanglesLattice_);
				this.checkAction_.start();
				this.processLineVsApprox(line, this.checkAction_);
				bool flag11 = !this.checkAction_.getContinueFlag();
				if (flag11)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			return true;
		}

		public bool isCorrect(Rectangle rectangle)
		{
			// Same sequence as isCorrect(Point), using bits 4, 64, 1024 and 16384. Scans pass
			// false, so the rectangle is checked at its unwidened bounds.
			this.currentMark_++;
			bool flag = this.reason_ != null;
			if (flag)
			{
				bool flag2 = ((this.flags_ & 1024) != 0 && this.reason_ is Rectangle) || ((this.flags_ & 64) != 0 && this.reason_ is Line) || ((this.flags_ & 4) != 0 && this.reason_ is Point) || ((this.flags_ & 16384) != 0 && this.reason_ is GRectangle);
				if (flag2)
				{
					this.reason_ = null;
				}
				else
				{
					bool flag3 = !this.geometer_.mayCombine(rectangle, this.reason_);
					if (flag3)
					{
						return false;
					}
					this.reason_.mark = this.currentMark_;
					this.reason_ = null;
				}
			}
			this.checkAction_.setCurrentMark(this.currentMark_);
			this.checkAction_.setGeometer(this.geometer_);
			this.checkAction_.setElement(rectangle);
			bool flag4 = (this.flags_ & 1024) == 0 && !this.rectanglesLattice_.isEmpty();
			if (flag4)
			{
				this.checkAction_.setLattice(this.rectanglesLattice_);
				this.checkAction_.start();
				this.processRectangleVsApprox(rectangle, this.checkAction_, false);
				bool flag5 = !this.checkAction_.getContinueFlag();
				if (flag5)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag6 = (this.flags_ & 64) == 0 && !this.linesLattice_.isEmpty();
			if (flag6)
			{
				this.checkAction_.setLattice(this.linesLattice_);
				this.checkAction_.start();
				this.processRectangleVsApprox(rectangle, this.checkAction_, false);
				bool flag7 = !this.checkAction_.getContinueFlag();
				if (flag7)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag8 = (this.flags_ & 4) == 0 && !this.pointsLattice_.isEmpty();
			if (flag8)
			{
				this.checkAction_.setLattice(this.pointsLattice_);
				this.checkAction_.start();
				this.processRectangleVsApprox(rectangle, this.checkAction_, false);
				bool flag9 = !this.checkAction_.getContinueFlag();
				if (flag9)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag10 = (this.flags_ & 16384) == 0 && !this.gRectanglesLattice_.isEmpty();
			if (flag10)
			{
				this.checkAction_.setLattice(this.gRectanglesLattice_);
				this.checkAction_.start();
				this.processRectangleVsApprox(rectangle, this.checkAction_, false);
				bool flag11 = !this.checkAction_.getContinueFlag();
				if (flag11)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			return true;
		}

		public bool isCorrect(GRectangle grect)
		{
			// Same sequence as isCorrect(Point), using bits 8, 128, 2048 and 32768, and checking
			// the GRectangle at its unwidened bounds.
			this.currentMark_++;
			bool flag = this.reason_ != null;
			if (flag)
			{
				bool flag2 = ((this.flags_ & 2048) != 0 && this.reason_ is Rectangle) || ((this.flags_ & 128) != 0 && this.reason_ is Line) || ((this.flags_ & 8) != 0 && this.reason_ is Point) || ((this.flags_ & 32768) != 0 && this.reason_ is GRectangle);
				if (flag2)
				{
					this.reason_ = null;
				}
				else
				{
					bool flag3 = !this.geometer_.mayCombine(grect, this.reason_);
					if (flag3)
					{
						return false;
					}
					this.reason_.mark = this.currentMark_;
					this.reason_ = null;
				}
			}
			this.checkAction_.setCurrentMark(this.currentMark_);
			this.checkAction_.setGeometer(this.geometer_);
			this.checkAction_.setElement(grect);
			bool flag4 = (this.flags_ & 2048) == 0 && !this.rectanglesLattice_.isEmpty();
			if (flag4)
			{
				this.checkAction_.setLattice(this.rectanglesLattice_);
				this.checkAction_.start();
				this.processGRectangleVsApprox(grect, this.checkAction_, false);
				bool flag5 = !this.checkAction_.getContinueFlag();
				if (flag5)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag6 = (this.flags_ & 128) == 0 && !this.linesLattice_.isEmpty();
			if (flag6)
			{
				this.checkAction_.setLattice(this.linesLattice_);
				this.checkAction_.start();
				this.processGRectangleVsApprox(grect, this.checkAction_, false);
				bool flag7 = !this.checkAction_.getContinueFlag();
				if (flag7)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag8 = (this.flags_ & 8) == 0 && !this.pointsLattice_.isEmpty();
			if (flag8)
			{
				this.checkAction_.setLattice(this.pointsLattice_);
				this.checkAction_.start();
				this.processGRectangleVsApprox(grect, this.checkAction_, false);
				bool flag9 = !this.checkAction_.getContinueFlag();
				if (flag9)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			bool flag10 = (this.flags_ & 32768) == 0 && !this.gRectanglesLattice_.isEmpty();
			if (flag10)
			{
				this.checkAction_.setLattice(this.gRectanglesLattice_);
				this.checkAction_.start();
				this.processGRectangleVsApprox(grect, this.checkAction_, false);
				bool flag11 = !this.checkAction_.getContinueFlag();
				if (flag11)
				{
					this.reason_ = this.checkAction_.getReason();
					return false;
				}
			}
			return true;
		}

		public bool isCorrect(ElementGroup group)
		{
			// Checks members in index order and stops at the first failure, leaving that member's
			// conflict in reason_. An empty group counts as correct. Each member check raises
			// currentMark_ on its own.
			for (int i = 0; i < group.getElementCount(); i++)
			{
				bool flag = !this.isCorrect(group.getElement(i));
				if (flag)
				{
					return false;
				}
			}
			return true;
		}

		public Element getReason()
		{
			// The element behind the last failure. It is null after a success or after any change
			// to flags or lattice contents.
			return this.reason_;
		}

		/// <summary>
		/// Visits the cell holding the point and, when iconLike is set, each adjacent edge or
		/// corner cell whose border lies within linesSpace_. With cell size 10 and linesSpace_ 3, x
		/// = 12 has offset 2 &lt; 3, so column 0 is visited besides column 1. x = 17 has 10 - 7 = 3
		/// &lt;= 3, so column 2 is visited. A corner cell needs both of its sides to qualify. The
		/// method returns as soon as the action stops continuing.
		/// </summary>
		private void processPointVsApprox(Point cur, CellAction action, bool iconLike)
		{
			Lattice lattice = action.getLattice();
			int num = lattice.calculateRow(cur.y);
			int num2 = lattice.calculateCol(cur.x);
			action.process(num, num2);
			bool flag = !action.getContinueFlag();
			if (flag)
			{
				return;
			}
			bool flag2 = !iconLike;
			if (flag2)
			{
				return;
			}
			int x = lattice.calculateInnerX(cur.x);
			int y = lattice.calculateInnerY(cur.y);
			bool flag3 = x < this.linesSpace_;
			if (flag3)
			{
				action.process(num, num2 - 1);
				bool flag4 = !action.getContinueFlag();
				if (flag4)
				{
					return;
				}
			}
			int cellWidth = lattice.getCellWidth();
			bool flag5 = cellWidth - x <= this.linesSpace_;
			if (flag5)
			{
				action.process(num, num2 + 1);
				bool flag6 = !action.getContinueFlag();
				if (flag6)
				{
					return;
				}
			}
			bool flag7 = y < this.linesSpace_;
			if (flag7)
			{
				action.process(num - 1, num2);
				bool flag8 = !action.getContinueFlag();
				if (flag8)
				{
					return;
				}
			}
			int cellHeight = lattice.getCellHeight();
			bool flag9 = cellHeight - y <= this.linesSpace_;
			if (flag9)
			{
				action.process(num + 1, num2);
				bool flag10 = !action.getContinueFlag();
				if (flag10)
				{
					return;
				}
			}
			bool flag11 = x < this.linesSpace_ && y < this.linesSpace_;
			if (flag11)
			{
				action.process(num - 1, num2 - 1);
				bool flag12 = !action.getContinueFlag();
				if (flag12)
				{
					return;
				}
			}
			bool flag13 = cellWidth - x <= this.linesSpace_ && y < this.linesSpace_;
			if (flag13)
			{
				action.process(num - 1, num2 + 1);
				bool flag14 = !action.getContinueFlag();
				if (flag14)
				{
					return;
				}
			}
			bool flag15 = x < this.linesSpace_ && cellHeight - y <= this.linesSpace_;
			if (flag15)
			{
				action.process(num + 1, num2 - 1);
				bool flag16 = !action.getContinueFlag();
				if (flag16)
				{
					return;
				}
			}
			bool flag17 = cellWidth - x <= this.linesSpace_ && cellHeight - y <= this.linesSpace_;
			if (flag17)
			{
				action.process(num + 1, num2 + 1);
			}
		}

		/// <summary>
		/// Walks cell by cell from the cell of (x1, y1) toward the cell of (x2, y2), processing
		/// each cell entered. It stops at the end cell or when the action stops. Each step first
		/// tries a horizontal move toward x2, then a vertical one toward y2, and takes the first
		/// whose border crossing falls inside the current cell's span.
		/// </summary>
		private void processLineVsApprox(Line cur, CellAction action)
		{
			Lattice lattice = action.getLattice();
			int num = lattice.calculateRow(cur.y1);
			int num2 = lattice.calculateCol(cur.x1);
			int num3 = lattice.calculateRow(cur.y2);
			int num4 = lattice.calculateCol(cur.x2);
			action.process(num, num2);
			int num5 = cur.x2 - cur.x1;
			int num6 = cur.y2 - cur.y1;
			int cellWidth = lattice.getCellWidth();
			int cellHeight = lattice.getCellHeight();
			while (action.getContinueFlag() && (num != num3 || num2 != num4))
			{
				bool flag = num5 > 0;
				if (flag)
				{
					// With cell size 10, row 2 and column 3, the vertical tested is x = (3 + 1) *
					// 10 = 40. The move to column 4 happens when the returned value lies in row
					// 2's span 20..29.
					int num7 = (num2 + 1) * cellWidth;
					int num8 = cur.calculateIntersectionWithVertical(num7);
					int num9 = num * cellHeight;
					bool flag2 = num9 <= num8 && num8 < num9 + cellHeight;
					if (flag2)
					{
						num2++;
						action.process(num, num2);
						continue;
					}
				}
				bool flag3 = num5 < 0;
				if (flag3)
				{
					// Moving left, the vertical tested is the last coordinate of the previous
					// column. With cell size 10 and column 3, num2 * cellWidth - 1 = 29, which
					// belongs to column 2.
					int num10 = num2 * cellWidth - 1;
					int num11 = cur.calculateIntersectionWithVertical(num10);
					int num12 = num * cellHeight;
					bool flag4 = num12 <= num11 && num11 < num12 + cellHeight;
					if (flag4)
					{
						num2--;
						action.process(num, num2);
						continue;
					}
				}
				bool flag5 = num6 > 0;
				if (flag5)
				{
					int num13 = (num + 1) * cellHeight;
					int num14 = cur.calculateIntersectionWithHorizontal(num13);
					int num15 = num2 * cellWidth;
					bool flag6 = num15 <= num14 && num14 < num15 + cellWidth;
					if (flag6)
					{
						num++;
						action.process(num, num2);
						continue;
					}
				}
				bool flag7 = num6 < 0;
				if (flag7)
				{
					// Moving up, num * cellHeight - 1 is the last coordinate of the row above, for
					// the same reason as the leftward test.
					int num16 = num * cellHeight - 1;
					int num17 = cur.calculateIntersectionWithHorizontal(num16);
					int num18 = num2 * cellWidth;
					bool flag8 = num18 <= num17 && num17 < num18 + cellWidth;
					if (flag8)
					{
						num--;
						action.process(num, num2);
						continue;
					}
				}
				// No single-axis move matched, so the walk steps diagonally toward the end cell.
				// An axis-parallel line has no diagonal step, so LMGR006 is thrown.
				bool flag9 = num5 == 0 || num6 == 0;
				if (flag9)
				{
					throw new RuntimeException("LMGR006");
				}
				num2 += ((num5 > 0) ? 1 : -1);
				num += ((num6 > 0) ? 1 : -1);
				action.process(num, num2);
			}
		}

		/// <summary>
		/// Visits every cell overlapped by the rectangle's vertical and horizontal spans, row by
		/// row, widening both spans by rectanglesSpace_ when iconLike is set. Example with cell
		/// size 10, rectanglesSpace_ 2, top 5, bottom 25, left 0 and right 9: the spans widen to
		/// 3..27 and -2..11, giving rows 0..2 and columns -1..1, nine cells. The walk stops early
		/// when the action stops continuing.
		/// </summary>
		private void processRectangleVsApprox(Rectangle cur, CellAction action, bool iconLike)
		{
			int num = cur.getTop();
			int num2 = cur.getBottom();
			int num3 = cur.getLeft();
			int num4 = cur.getRight();
			bool flag = iconLike;
			if (flag)
			{
				num -= this.rectanglesSpace_;
				num2 += this.rectanglesSpace_;
				num3 -= this.rectanglesSpace_;
				num4 += this.rectanglesSpace_;
			}
			Lattice lattice = action.getLattice();
			int num5 = lattice.calculateRow(num);
			int num6 = lattice.calculateCol(num3);
			int num7 = lattice.calculateRow(num2);
			int num8 = lattice.calculateCol(num4);
			for (int i = num5; i <= num7; i++)
			{
				for (int j = num6; j <= num8; j++)
				{
					action.process(i, j);
					bool flag2 = !action.getContinueFlag();
					if (flag2)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same cell cover as processRectangleVsApprox, widened by iconsSpace_ instead of
		/// rectanglesSpace_.
		/// </summary>
		private void processGRectangleVsApprox(GRectangle cur, CellAction action, bool iconLike)
		{
			int num = cur.getTop();
			int num2 = cur.getBottom();
			int num3 = cur.getLeft();
			int num4 = cur.getRight();
			bool flag = iconLike;
			if (flag)
			{
				num -= this.iconsSpace_;
				num2 += this.iconsSpace_;
				num3 -= this.iconsSpace_;
				num4 += this.iconsSpace_;
			}
			Lattice lattice = action.getLattice();
			int num5 = lattice.calculateRow(num);
			int num6 = lattice.calculateCol(num3);
			int num7 = lattice.calculateRow(num2);
			int num8 = lattice.calculateCol(num4);
			for (int i = num5; i <= num7; i++)
			{
				for (int j = num6; j <= num8; j++)
				{
					action.process(i, j);
					bool flag2 = !action.getContinueFlag();
					if (flag2)
					{
						return;
					}
				}
			}
		}
	}
}
