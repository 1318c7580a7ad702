using System;
namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
	
	
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using GraphElementFactory = com.tormera.modules.nlayout.graph.GraphElementFactory;
	using LayoutAccess = com.tormera.modules.nlayout.LayoutAccess;
	using ArrayList = java.util.ArrayList;
	/// <summary> This class used for store an orthogonal edge info in CE's user datas.
	/// 
	/// </summary>
	/// <version>$Id$
	/// </version>
	/// <seealso cref="com.tormera.modules.nlayout.graph.Edge">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.nlayout.structures.Triple">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.nlayout.structures.Pair">
	/// </seealso>
	/// <seealso cref="Lattice">
	/// </seealso>
	public class OrthogonalEdgeInfo:Lattice.Pair {
		/// <summary>
		/// Create orthogonalEdgeInfo object.
		/// </summary>
		public OrthogonalEdgeInfo():base() {
		}
		//-----------------------------------
		/// <summary>
		/// Create orthogonalEdgeInfo object with predefined values.
		/// </summary>
		public OrthogonalEdgeInfo(Lattice.Element row, Lattice.Element colomn):base(row, colomn) {
		}
		//-----------------------------------
		/// <summary>
		/// Routes given edge as a line which has one bend in it:
		/// from (0, 0) to (colomn position, row position) and back to (0, 0).
		/// </summary>
		public virtual void  createBodyWithOneBend(Edge edge) {
			// The body is built in coordinates relative to (0, 0), and updateEnds is called after
			// setBody so the ends match the new body.
			GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
			
			// Row and column must be set and positioned first; a null element throws here.
			System.Int32 dx = getColomn().getPosition();
			System.Int32 dy = getRow().getPosition();
			
			ArrayList body = new ArrayList();
			// The body goes out to the column/row position and returns along the same line, so it
			// forms a loop with one bend.
			body.add(factory.createEdgeSegmentLine(new java.awt.Point(0, 0), new java.awt.Point(dx, dy)));
			body.add(factory.createEdgeSegmentLine(new java.awt.Point(dx, dy), new java.awt.Point(0, 0)));
			
			edge.setBody(body);
			edge.updateEnds();
		}
		//-----------------------------------
		public override System.String ToString() {
			System.String s;
			s = base.ToString();
			return s;
		}
	}
}
