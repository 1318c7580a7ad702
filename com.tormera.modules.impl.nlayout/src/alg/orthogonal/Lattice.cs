/*
 * Keeps two ordered lists of Element objects, one for rows and one for columns, and picks between
 * them with a boolean role where true means rows. Each element holds its index in its list, a size
 * and a position. Inserting elements shifts the later ones and renumbers them, so that each
 * element's number again equals its list index. setPositionsToElements turns the current sizes
 * into cumulative positions, and getWidth and getHeight sum the column and row sizes. Positions
 * are not refreshed on insert or resize, so sizes must be set before positions are computed. Pair
 * ties one row element to one column element to address a cell.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
	
	
	using ArrayList = java.util.ArrayList;
	public class Lattice {
		/// <summary>
		/// Two-dimentional array (rows and columns).
		/// </summary>
		private ArrayList myRows;
		/// <summary>
		/// Both lists hold only Lattice.Element objects; getElements returns myRows when role is
		/// true and myColomns otherwise.
		/// </summary>
		private ArrayList myColomns;
		public const int DISTANCE_BETWEEN_ELEMENTS = 30;
		/// <summary>
		/// Creates empty Lattice.
		/// </summary>
		public Lattice() : this(0, 0) {
		}
		/// <summary>
		/// Creates squareSize x squareSize Lattice.
		/// </summary>
		public Lattice(System.Int32 squareSize) : this(squareSize, squareSize) {
		}
		/// <summary>
		/// Creates rowsAmount x colomnsAmount Lattice.
		/// </summary>
		public Lattice(System.Int32 rowsAmount, System.Int32 colomnsAmount) {
			// Negative amounts are clamped to zero by Math.Max, so Lattice(-3, 2) yields 0 rows
			// and 2 columns, numbered 0 and 1.
			Lattice makePairs;
			makePairs = this;
			myRows = new ArrayList();
			myColomns = new ArrayList();
			makePairs.addNewElements(System.Math.Max(0, rowsAmount), true);
			makePairs.addNewElements(System.Math.Max(0, colomnsAmount), false);
		}
		/// <summary>
		/// Looks the element up by list index, not by its stored number; an index outside the list
		/// makes ArrayList.get throw.
		/// </summary>
		public virtual Lattice.Element getElement(System.Int32 no, bool role) {
			Lattice get;
			get = this;
			Lattice.Element element;
			element = (Lattice.Element)get.getElements(role).get(no);
			return element;
		}
		/// <summary>
		/// Appends elements numbered on from the current size, so that numbers match indices; with
		/// 3 elements present, adding 2 creates numbers 3 and 4.
		/// </summary>
		private void addNewElements(System.Int32 addAmount, bool role) {
			Lattice lattice;
			lattice = this;
			ArrayList elements;
			System.Int32 size;
			System.Int32 i;
			Lattice.Element element;
			elements = lattice.getElements(role);
			size = elements.size();
			for (i = size; i < size + addAmount; i += 1) {
				element = new Lattice.Element(role, i);
				elements.add(element);
			}
		}
		public virtual void insertElementBefore(Lattice.Element guidElement) {
			insertElementsBefore(guidElement, 1);
		}
		/// <summary>
		/// The guide element's number is used as the insertion index, so it must belong to this
		/// lattice and be current. Example: with 10 rows and a guide of number 3, inserting 5
		/// places the new rows at indices 3 to 7 and moves the old row 3 to index 8. Renumbering
		/// from 3 then sets numbers 3 to 14. The new rows start with number -1 until that
		/// renumbering runs.
		/// </summary>
		public virtual void insertElementsBefore(Lattice.Element guidElement, System.Int32 elementsToaddAmount) {
			Lattice insertNewElementsBefore;
			insertNewElementsBefore = this;
			if (elementsToaddAmount == 0) {
				return ;
			}
			bool role;
			System.Int32 no;
			ArrayList elementsOfTheRole;
			System.Int32 i;
			Lattice.Element element;
			role = guidElement.getRole();
			no = guidElement.getNo();
			elementsOfTheRole = insertNewElementsBefore.getElements(role);
			for (i = 0; i < elementsToaddAmount; i += 1) {
				element = new Lattice.Element(role);
				elementsOfTheRole.add(no, element);
			}
			insertNewElementsBefore.renumberElements(elementsOfTheRole, no);
		}
		private ArrayList getElements(bool role) {
			bool rowRole = true;
			ArrayList elements;
			elements = role==rowRole ? myRows : myColomns;
			return elements;
		}
		/// <summary>
		/// A start past the end does nothing, and a negative start is raised to 0; only elements
		/// from start onward get new numbers.
		/// </summary>
		private void renumberElements(ArrayList elements, System.Int32 start) {
			if (start > elements.size()) {
				return ;
			}
			System.Int32 i;
			Lattice.Element element;
			start = System.Math.Max(0, start);
			for (i = start; i < elements.size(); i += 1) {
				element = (Lattice.Element)elements.get(i);
				element.setNo(i);
			}
		}
		/// <summary>
		/// Each element's position is start plus the sizes of all elements before it; sizes 10, 20
		/// and 5 with start 100 give positions 100, 110 and 130.
		/// </summary>
		public virtual void setPositionsToElements(bool role, System.Int32 start) {
			Lattice setPositions;
			setPositions = this;
			ArrayList elements;
			System.Int32 position;
			System.Int32 i;
			Lattice.Element element;
			elements = setPositions.getElements(role);
			position = 0;
			for (i = 0; i < elements.size(); i += 1) {
				element = (Lattice.Element)elements.get(i);
				element.setPosition(start + position);
				position += element.getSize();
			}
		}
		/// <summary>
		/// Width is the sum of column sizes only; it ignores the start offset passed to
		/// setPositionsToElements.
		/// </summary>
		public virtual System.Int32 getWidth() {
			Lattice gW;
			gW = this;
			System.Int32 width;
			width = gW.getSummarySize(myColomns);
			return width;
		}
		public virtual System.Int32 getHeight() {
			Lattice gH;
			gH = this;
			System.Int32 height;
			height = gH.getSummarySize(myRows);
			return height;
		}
		private System.Int32 getSummarySize(ArrayList elements) {
			System.Int32 result;
			result = 0;
			System.Int32 i;
			for (i = 0; i < elements.size(); i += 1) {
				result += ((Lattice.Element)elements.get(i)).getSize();
			}
			System.Int32 summary;
			summary = result;
			return summary;
		}
		public override System.String ToString() {
			System.String s;
			s = "";
			return s;
		}
		/// <summary>
		/// Builds a 10 by 10 lattice, keeps rows 4 and 1, then inserts 5 rows before row 3.
		/// Afterwards the kept row 4 carries number 9, while row 1 keeps number 1 because it lies
		/// before the insertion point.
		/// </summary>
		static public void  main(System.String[] s) {
			Lattice m;
			m = new Lattice(10, 10);
			Lattice.Element a;
			Lattice.Element b;
			a = m.getElement(4, true);
			b = m.getElement(1, true);
			System.Console.Error.WriteLine(((System.Object)m));
			System.Console.Error.WriteLine("@#$@#$@#$@#$! " + a);
			System.Console.Error.WriteLine("@#$@#$@#$@#$! " + b);
			System.Console.Error.WriteLine("---------- INSERT------------");
			m.insertElementsBefore(m.getElement(3, true), 5);
			System.Console.Error.WriteLine(((System.Object)m));
			System.Console.Error.WriteLine("@#$@#$@#$@#$! " + a);
			System.Console.Error.WriteLine("@#$@#$@#$@#$! " + b);
		}
		public virtual System.Object MemberwiseClone() {
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			System.Object cloned = base.MemberwiseClone();
			return cloned;
		}
		/// <summary>
		/// A row or column of the lattice; size and position start at 0 and change only through
		/// their setters or the lattice.
		/// </summary>
		public class Element {
			private System.Int32 myNo;
			private System.Int32 mySize;
			private System.Int32 myPosition;
			private bool myRole;
			public const bool ROW = true;
			public const bool COLOMN = false;
			/// <summary>
			/// Number -1 marks an element that is not yet placed; insertElementsBefore renumbers it
			/// once it is in a list.
			/// </summary>
			public Element(bool role) : this(role, - 1) {
			}
			public Element(bool role, System.Int32 no) {
				mySize = 0;
				myPosition = 0;
				myRole = role;
				setNo(no);
			}
			public virtual System.Int32 getNo() {
				System.Int32 n;
				n = myNo;
				return n;
			}
			public virtual void setNo(System.Int32 no) {
				myNo = no;
			}
			public virtual System.Int32 getSize() {
				System.Int32 s;
				s = mySize;
				return s;
			}
			public virtual void setSize(System.Int32 size) {
				mySize = size;
			}
			public virtual System.Int32 getPosition() {
				System.Int32 p;
				p = myPosition;
				return p;
			}
			public virtual void setPosition(System.Int32 position) {
				myPosition = position;
			}
			public virtual bool getRole() {
				bool r;
				r = myRole;
				return r;
			}
			public override System.String ToString() {
				System.String s;
				s = "";
				return s;
			}
			/// <summary>
			/// Returns "row" for true and "col" for any other role value.
			/// </summary>
			static public System.String getRoleName(bool role) {
				bool rowRole = true;
				System.String name;
				name = role==rowRole ? "row" : "col";
				return name;
			}
			public virtual System.Object MemberwiseClone() {
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				System.Object cloned = base.MemberwiseClone();
				return cloned;
			}
		}
		/// <summary>
		/// Holds one row element and one column element; either may be null, as the default
		/// constructor leaves both unset.
		/// </summary>
		public class Pair {
			public Lattice.Element myRow;
			public Lattice.Element myColomn;
			public Pair() : this((Lattice.Element)null, (Lattice.Element)null) {
			}
			public Pair(Lattice.Element row, Lattice.Element colomn) {
				myColomn = colomn;
				myRow = row;
			}
			public virtual Lattice.Element getColomn() {
				Lattice.Element colomn;
				colomn = myColomn;
				return colomn;
			}
			public virtual void setColomn(Lattice.Element colomn) {
				myColomn = colomn;
			}
			public virtual Lattice.Element getRow() {
				Lattice.Element row;
				row = myRow;
				return row;
			}
			public virtual void setRow(Lattice.Element row) {
				myRow = row;
			}
			/// <summary>
			/// Uses the same role flag as the lattice: true stores the row, false stores the
			/// column.
			/// </summary>
			public virtual void setLatticeElement(Lattice.Element element, bool role) {
				bool rowRole = true;
				if (role==rowRole) {
					setRow(element);
				}
				 else {
					setColomn(element);
				}
			}
			public virtual Lattice.Element getLatticeElement(bool role) {
				bool rowRole = true;
				Lattice.Element element;
				element = role==rowRole ? getRow() : getColomn();
				return element;
			}
			public override System.String ToString() {
				System.String s;
				s = "";
				return s;
			}
			public virtual System.Object MemberwiseClone() {
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				System.Object cloned = base.MemberwiseClone();
				return cloned;
			}
		}
	}
}
