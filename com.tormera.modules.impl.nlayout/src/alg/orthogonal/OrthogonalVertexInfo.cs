/*
 * Extends a lattice row and column pair with four incidence lists, one per vertex side, selected
 * by a small numeric side code, and with two counters of added rows and columns. getIncidences and
 * setIncidence map the four known codes to the four fields; any other code reads as null and is
 * ignored on write. getIncidencesSize treats a missing list as empty. increaseLastElementSizes
 * changes the sizes of the paired lattice elements directly, so it needs both elements set.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
	
	
	using ArrayList = java.util.ArrayList;
	/// <summary> This class used for store an orthogonal vertex info in CE's user datas.
	/// 
	/// </summary>
	/// <version>$Id$
	/// </version>
	/// <seealso cref="com.tormera.modules.nlayout.graph.Vertex">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.nlayout.structures.Triple">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.nlayout.structures.Pair">
	/// </seealso>
	/// <seealso cref="Lattice">
	/// </seealso>
	public class OrthogonalVertexInfo:Lattice.Pair {
		/// <summary>
		/// Side codes of the vertex's incidences.
		/// </summary>
		private const System.SByte TOP_SIDE = 12;
		/// <summary>
		/// Only these four values are recognised by getIncidences and setIncidence; as the
		/// constants are private, callers must pass the same numbers.
		/// </summary>
		private const System.SByte RIGHT_SIDE = 14;
		private const System.SByte BOTTOM_SIDE = 16;
		private const System.SByte LEFT_SIDE = 18;
		/// <summary>
		/// The vertex's incidences.
		/// </summary>
		public ArrayList myLeftIns;
		/// <summary>
		/// All four lists stay null until setIncidence stores a list for their side.
		/// </summary>
		public ArrayList myRightIns;
		public ArrayList myTopOuts;
		public ArrayList myBottomOuts;
		/// <summary>
		/// System attributes.
		/// </summary>
		public System.Int32 myAddedRows;
		public System.Int32 myAddedColomns;
		/// <summary>
		/// Create orthogonalVertexInfo object.
		/// </summary>
		public OrthogonalVertexInfo():this((Lattice.Element) null, (Lattice.Element) null) {
		}
		//-----------------------------------
		/// <summary> Create orthogonalVertexInfo object.
		/// </summary>
		/// <param name="row">- a row Lattice.Element.
		/// </param>
		/// <param name="colomn">- a column Lattice.Element.
		/// </param>
		public OrthogonalVertexInfo(Lattice.Element row, Lattice.Element colomn):base(row, colomn) {
			// Starting every list as null means getIncidences can return null, which is why
			// getIncidencesSize checks for it.
			myLeftIns = null;
			myRightIns = null;
			myTopOuts = null;
			myBottomOuts = null;
			myAddedRows = 0;
			myAddedColomns = 0;
		}
		//-----------------------------------
		public virtual System.Int32 getAddedColomns() {
			System.Int32 addedColomns;
			addedColomns = myAddedColomns;
			return addedColomns;
		}
		//-----------------------------------
		public virtual void  setAddedColomns(System.Int32 addedColomns) {
			myAddedColomns = addedColomns;
		}
		//-----------------------------------
		public virtual System.Int32 getAddedRows() {
			System.Int32 addedRows;
			addedRows = myAddedRows;
			return addedRows;
		}
		//-----------------------------------
		public virtual void  setAddedRows(System.Int32 addedRows) {
			myAddedRows = addedRows;
		}
		//-----------------------------------
		public virtual ArrayList getIncidences(System.SByte side) {
			ArrayList incidences;
			switch (side) {
				
				case LEFT_SIDE: 
					incidences = myLeftIns;
					break;
				
				case TOP_SIDE: 
					incidences = myTopOuts;
					break;
				
				case RIGHT_SIDE: 
					incidences = myRightIns;
					break;
				
				case BOTTOM_SIDE: 
					incidences = myBottomOuts;
					break;
				
				default: 
					incidences = null;
					break;
				
			}
			return incidences;
		}
		//-----------------------------------
		public virtual System.Int32 getIncidencesSize(System.SByte side) {
			// A side whose list is unset, or an unknown code such as 13, reports 0 rather than
			// failing.
			ArrayList incidences = getIncidences(side);
			System.Int32 size;
			size = incidences != null?incidences.size():0;
			return size;
		}
		//-----------------------------------
		public virtual void  setIncidence(ArrayList incidences, System.SByte side) {
			// The list is stored by reference, so later changes made to it by the caller show
			// through getIncidences; unknown side codes leave every field unchanged.
			switch (side) {
				
				case LEFT_SIDE: 
					myLeftIns = incidences;
					break;
				
				case TOP_SIDE: 
					myTopOuts = incidences;
					break;
				
				case RIGHT_SIDE: 
					myRightIns = incidences;
					break;
				
				case BOTTOM_SIDE: 
					myBottomOuts = incidences;
					break;
				}
		}
		//-----------------------------------
		/// <summary>
		/// Makes layers thicker.
		/// </summary>
		public virtual void  increaseLastElementSizes(System.Int32 addToWidth, System.Int32 addToHeight) {
			// The row element's size grows by addToWidth and the column element's by addToHeight;
			// if either element is null this throws.
			myRow.setSize(myRow.getSize() + addToWidth);
			myColomn.setSize(myColomn.getSize() + addToHeight);
		}
		//-----------------------------------
		public override System.String ToString() {
			System.String s;
			s = "";
			return s;
		}
	}
}
