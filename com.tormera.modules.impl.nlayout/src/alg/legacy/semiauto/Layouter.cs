/*
 * Drives one semi-automatic layout pass over a set of vertices and edges, in which only selected
 * items and what they touch are handed to the sub-layouters. doLayout rejects edges with a missing
 * end, widens some containers, then spreads selection: bad injection sides, unexpected point
 * counts and selected end vertices select an edge, and a selected edge selects its icons. arrange
 * then numbers the affected vertices and builds their link lists. Unselected items are registered
 * in one LinesManager shared by the vertex, link and icon sub-layouters, which run in that order.
 * When a single edge carries a selected point, only that edge is rerouted and the point is checked
 * to be unchanged.
 */
using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.tormera.modules.impl.nlayout.alg.legacy.semiauto;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public sealed class Layouter : AbstractLayouter
	{
		private Optioner myOptioner = null;
		/// <summary>
		/// Shared by reference with all three sub-layouters, so whatever doLayout registers here is
		/// seen by each of them.
		/// </summary>
		private LinesManager myLinesManager = null;
		private java.util.Vector myVertices = null;
		private java.util.Vector myEdges = null;
		/// <summary>
		/// Filled by arrange; both arrays stay null when nothing is selected, and doLayout then
		/// skips the vertex and link sub-layouters.
		/// </summary>
		private Vertex[] myArrangedVertices = null;
		private Edge[] myArrangedEdges = null;
		
		private VerticesLayouter myVerticesLayouter = null;
		private LinksLayouter myLinksLayouter = null;
		private IconsLayouter myIconsLayouter = null;
		
		/// <summary>
		/// True for every orientation value except 1 and 2; when set, coordinates are transposed
		/// around the sub-layouter calls.
		/// </summary>
		private bool myTransponateFlag;
		
		public Layouter(Optioner optioner)
		{
			this.myVertices = null;
			this.myEdges = null;
			this.myArrangedVertices = null;
			this.myArrangedEdges = null;
			
			this.myOptioner = optioner;
			
			this.myLinesManager = new LinesManager(myOptioner);
			this.myLinesManager.setConflictIgnorerBefore(new StandardIgnorer());
			
			this.myTransponateFlag =
				
				(this.myOptioner.orientation == 2 || this.myOptioner.orientation == 1) ?
				
					false
				:
					true
				;
			
			this.myVerticesLayouter = new VerticesLayouter(this.myOptioner, this.myLinesManager);
			
			// The links sub-layouter is chosen once here, so changing bOrthogonalMode later has no
			// effect on this instance.
			if (myOptioner.bOrthogonalMode)
			{
				this.myLinksLayouter = new OrthogonalLinksLayouter(this.myOptioner, this.myLinesManager, this.myTransponateFlag);
			}
			else
			{
				this.myLinksLayouter = new StraightLinksLayouter(this.myOptioner, this.myLinesManager, this.myTransponateFlag);
			}
			
			this.myIconsLayouter = new IconsLayouter(this.myOptioner, this.myLinesManager, this.myTransponateFlag);
		}
		
		
		public override void  doLayout(java.util.Vector verticesArray, java.util.Vector edgesArray)
		{
			
			// The vectors are kept by reference; the vertices, edges, points and icons in them are
			// changed in place.
			myVertices = verticesArray;
			myEdges = edgesArray;
			
			// An edge with a missing end stops the whole layout before anything is changed.
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				if (edge.vertex1 == null || edge.vertex2 == null)
				{
					return ;
				}
			}
			
			makeStraitLinesAbovePartitionalLines();
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				Vertex vertex1 = edge.vertex1;
				Vertex vertex2 = edge.vertex2;
				
				int nPoints = edge.getPointCount();
				
				if ((vertex1 != null) && (vertex2 != null))
				{
					if (nPoints >= 2)
					{
						// A side of -1 at either end selects the edge and marks that end vertex as
						// reshaped; edges with fewer than two points skip this check.
						int srcInjectionSide = InjectionsAssigner.getInjectionSide(edge, true);
						int dstInjectionSide = InjectionsAssigner.getInjectionSide(edge, false);
						
						if (srcInjectionSide == - 1)
						{
							edge.setSelected(true);
							vertex1.setReshaped(true);
						}
						if (dstInjectionSide == - 1)
						{
							edge.setSelected(true);
							vertex2.setReshaped(true);
						}
					}
					
					if (!edge.isYLink())
					{
						if (nPoints == 0)
						{
							edge.setSelected(true);
						}
						else if (nPoints == 1)
						{
							// A non-Y link with a single point loses it, so it is laid out from
							// scratch.
							edge.resetPoints();
							edge.setSelected(true);
						}
					}
					else
					{
						// A Y link is kept only with exactly 2 points between different vertices,
						// or 4 points on a self connection; any other count selects it.
						if (edge.vertex1 != edge.vertex2)
						{
							if (nPoints != 2)
							{
								edge.setSelected(true);
							}
						}
						else
						{
							if (nPoints != 4)
							{
								edge.setSelected(true);
							}
						}
						
						if (edge.isSelected() && nPoints > 0)
						{
							Point point1 = edge.getPointAt(0);
							
							if (nPoints == 1)
							{
								// With one point, a copy is appended so that point2 below exists;
								// the edge then ends with two equal points.
								edge.addPoint((LayoutPoint) point1.MemberwiseClone());
								nPoints = 2;
							}
							
							Point point2 = edge.getPointAt(nPoints - 1);
							
							// Both ends were read before the reset, so a selected Y link keeps
							// only its first and last points.
							edge.resetPoints();
							
							edge.addPoint(point1);
							edge.addPoint(point2);
						}
					}
					
					if (vertex1.isSelected() || vertex2.isSelected())
					{
						edge.setSelected(true);
					}
					
					if (vertex1.isSelected())
						vertex1.setReshaped(true);
					
					if (vertex2.isSelected())
						vertex2.setReshaped(true);
					
					// Propagating to icons here makes them skip registration as unselected items
					// later.
					if (edge.isSelected())
					{
						for (int j = 0; j < edge.getIconCount(); j++)
						{
							edge.getIconAt(j).setSelected(true);
						}
					}
				}
				else
				{
					return ;
				}
			}
			
			arrange();
			
			// Cleared on every run so that registrations from a previous call do not remain.
			myLinesManager.clear();
			
			Point selectedPoint = null;
			Edge editedEdge = null;
			
			int nSelectedEdges = 0;
			
			if (myArrangedEdges != null)
			{
				for (int i = 0; i < myArrangedEdges.Length; i++)
				{
					Edge edge = myArrangedEdges[i];
					
					if (edge.isSelected())
					{
						nSelectedEdges++;
						
						// At most one selected point may exist across all arranged selected edges;
						// a second one throws SLAYTR001.
						if (edge.getSelectedPoint() != null)
						{
							if (selectedPoint == null)
							{
								selectedPoint = (Point) edge.getSelectedPoint();
								editedEdge = edge;
							}
							else
							{
								throw new java.lang.RuntimeException("SLAYTR001");
							}
						}
					}
				}
			}
			
			if (selectedPoint != null)
			{
				// A selected point on one of several selected edges returns without any layout;
				// this branch also never transposes.
				if (nSelectedEdges != 1)
				{
					return ;
				}
				
				// Saved so that after rerouting the point's identity, membership in the edge and
				// coordinates can all be checked (SLAYTR002 to SLAYTR004).
				int selectedPointOldX = selectedPoint.x;
				int selectedPointOldY = selectedPoint.y;
				
				myLinksLayouter.layoutEdgeWithSelectedPoint(
					
					editedEdge,
					
					myArrangedVertices,
					myArrangedEdges
					);
				
				if (editedEdge.getSelectedPoint() != selectedPoint)
				{
					throw new java.lang.RuntimeException("SLAYTR002");
				}
				
				int kk = editedEdge.getPointCount();
				int i;
				for (i = 0; i < kk; i++)
				{
					if (editedEdge.getPointAt(i) == selectedPoint)
					{
						break;
					}
				}
				
				if (i == kk)
				{
					throw new java.lang.RuntimeException("SLAYTR003");
				}
				
				if (selectedPoint.x != selectedPointOldX || selectedPoint.y != selectedPointOldY)
				{
					throw new java.lang.RuntimeException("SLAYTR004");
				}
			}
			else
			{
				if (myTransponateFlag)
				{
					// The matching call after the sub-layouters swaps everything back, so callers
					// see their own frame.
					transponate();
				}
				
				for (int i = 0; i < myVertices.size(); i++)
				{
					Vertex vertex = (Vertex) myVertices.elementAt(i);
					
					// Only unselected vertices with no containing node are registered; nested or
					// selected ones are marked unprocessed.
					if ((!vertex.isSelected()) && vertex.getContainingNode() == null)
					{
						myLinesManager.add(vertex);
						vertex.process();
					}
					else
					{
						vertex.unprocess();
					}
				}
				
				for (int i = 0; i < myEdges.size(); i++)
				{
					Edge edge = (Edge) myEdges.elementAt(i);
					
					if (!edge.isSelected())
					{
						edge.addToLinesManager(myLinesManager);
						edge.process();
					}
					else
					{
						edge.unprocess();
					}
					
					for (int j = 0; j < edge.getIconCount(); j++)
					{
						Icon icon = edge.getIconAt(j);
						
						if (!icon.isSelected())
						{
							// An unselected icon whose sine and cosine are both zero is treated as
							// selected, so it is not registered and is marked unprocessed.
							if (
								
								(((GRectangle) icon).getSin() == 0) &&
								(((GRectangle) icon).getCos() == 0)
								)
							{
								icon.setSelected(true);
							}
						}
						
						if (!icon.isSelected())
						{
							myLinesManager.add((GRectangle) icon);
							icon.process();
						}
						else
						{
							icon.unprocess();
						}
					}
				}
				
				if (myArrangedVertices != null)
				{
					myVerticesLayouter.doLayout(
						
						myArrangedVertices,
						myArrangedEdges
						);
				}
				
				if (myArrangedEdges != null)
				{
					myLinksLayouter.doLayout(
						
						myArrangedVertices,
						myArrangedEdges
						);
				}
				
				// Unlike the other two, the icons sub-layouter gets the full edge vector and runs
				// even when nothing was arranged.
				myIconsLayouter.doLayout(myEdges);
				
				if (myTransponateFlag)
				{
					transponate();
				}
			}
		}
		
		
		/// <summary> 
		/// Arranges the array of vertices and edges to calculate layout.
		/// Enumerates the vertices and edges that should be taken into
		/// consideration during layout calculation, and arranges myArrangedVertices
		/// and myArrangedEdges arrays. These arrays contain only those vertices and edges
		/// that should be arranged.
		/// Arranges neighbours for every vertex (aggregates all edges incident to the vertex,
		/// set an inversion flag for each neighbour if required).
		/// </summary>
		
		private void  arrange()
		{
			// Reset first so that a run with nothing to arrange leaves both arrays null instead of
			// those of the previous run.
			myArrangedVertices = null;
			myArrangedEdges = null;
			
			int nVertices = 0;
			int nEdges = 0;
			
			//--- Reset Vertices indecies
			
			for (int i = 0; i < myVertices.size(); i++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(i);
				
				// Every vertex is reset, so indices, counts and links from an earlier run cannot
				// leak in.
				vertex.index = - 1;
				vertex.myNumberOfLinks = 0;
				vertex.myLinks = null;
			}
			
			//--- Assign index for those Vertices that are parts of edges
			
			for (int i = 0; i < myVertices.size(); i++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(i);
				
				if (vertex.isSelected())
				{
					// Index order is: selected vertices in vector order, then unindexed ends of
					// selected edges, then neighbours found below.
					vertex.index = nVertices++;
				}
			}
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				if (edge.isSelected())
				{
					Vertex v1 = edge.vertex1;
					Vertex v2 = edge.vertex2;
					
					if (v1.index == - 1)
					{
						v1.index = nVertices++;
					}
					
					if (v2.index == - 1)
					{
						v2.index = nVertices++;
					}
				}
			}
			
			if (nVertices == 0)
			{
				return ;
			}
			
			//--- For self connect edges that are only two which should be arranged
			//--- Link with only one End or with two Ends that are yet unarranged that should be arranged
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				Vertex v1 = edge.vertex1;
				Vertex v2 = edge.vertex2;
				
				// One pass in edge order: an edge whose end gets an index only from a later edge
				// is not revisited, though it still becomes arranged below through that end.
				if (v1.index != - 1)
				{
					if (v2.index == - 1)
					{
						v2.index = nVertices++;
					}
				}
				else
				{
					if (v2.index != - 1)
					{
						v1.index = nVertices++;
					}
				}
			}
			
			//--- Count links of every vertex
			
			myArrangedVertices = new Vertex[nVertices];
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				Vertex v1 = edge.vertex1;
				Vertex v2 = edge.vertex2;
				
				// Counts every incident edge of every vertex, arranged or not; a self connection
				// counts once.
				v1.myNumberOfLinks++;
				
				if (v2 != v1)
				{
					v2.myNumberOfLinks++;
				}
			}
			
			//--- Sort vertices: fill in myVertices in
			//--- accordance with their indices to fill in myArrangedVertices
			
			for (int i = 0; i < myVertices.size(); i++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(i);
				
				int vertexIndex = vertex.index;
				
				if (vertexIndex != - 1)
				{
					myArrangedVertices[vertexIndex] = vertex;
					// Sized by all incident edges; every edge touching an indexed vertex is
					// arranged below, so each slot is filled, with tempInt as the fill cursor.
					vertex.myLinks = new Link[vertex.myNumberOfLinks];
					vertex.tempInt = 0;
				}
			}
			
			//--- Arrange edges
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				// Same condition as the fill loop below, so myArrangedEdges is sized exactly.
				if (edge.vertex1.index != - 1 || edge.vertex2.index != - 1)
				{
					nEdges++;
				}
			}
			
			myArrangedEdges = new Edge[nEdges];
			
			nEdges = 0;
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				Vertex v1 = edge.vertex1;
				Vertex v2 = edge.vertex2;
				
				int v1index = v1.index;
				int v2index = v2.index;
				
				//--- if srcVertex or dstVertex of Edge are selected then put this edge to arrangedArray
				
				if (v1index != - 1 || v2index != - 1)
				{
					myArrangedEdges[nEdges++] = edge;
					
					if (v1index != - 1)
					{
						Link link = new Link();
						v1.myLinks[v1.tempInt++] = link;
						link.myVertex = v2;
						link.myEdge = edge;
						// For an edge a to b with both ends indexed, a gets a link to b with 1 and
						// b gets a link to a with -1; a self connection gets one link with 0.
						link.iDirected = (v2 == v1)?0:1;
					}
					
					if (v2index != - 1 && v2 != v1)
					{
						Link link = new Link();
						v2.myLinks[v2.tempInt++] = link;
						link.myVertex = v1;
						link.myEdge = edge;
						link.iDirected = - 1;
					}
				}
			}
		}
		
		/// <summary> 
		/// Transforms vertex coordinates while transponating diagram:
		/// for each vertex exchanges x and y coordinates and width
		/// and height parameters.
		/// </summary>
		/// 
		
		private void  transponate()
		{
			for (int i = 0; i < myVertices.size(); i++)
			{
				Vertex v = (Vertex) myVertices.elementAt(i);
				
				v.transponate();
			}
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				// Edge points and icons are transposed too, so the whole diagram changes frame
				// together.
				for (int j = 0; j < edge.getPointCount(); j++)
				{
					Point point = edge.getPointAt(j);
					
					point.transponate();
				}
				
				for (int j = 0; j < edge.getIconCount(); j++)
				{
					Icon icon = edge.getIconAt(j);
					
					icon.transponate();
				}
			}
		}
		
		private void  makeStraitLinesAbovePartitionalLines()
		{
			
			Vertex vertex1;
			Vertex vertex2;
			
			for (int i = 0; i < myEdges.size(); i++)
			{
				Edge edge = (Edge) myEdges.elementAt(i);
				
				// Only single-point edges between a vertex and its direct containing vertex are
				// handled; the contained vertex is passed first.
				if (edge.getPointCount() == 1)
				{
					vertex1 = edge.vertex1;
					vertex2 = edge.vertex2;
					
					if (vertex1 != null && vertex2 != null)
					{
						if (vertex1.myContainingVertex == vertex2)
						{
							makeStraitLinesAbovePartitionalLines(vertex1, vertex2);
						}
						else if (vertex2.myContainingVertex == vertex1)
						{
							makeStraitLinesAbovePartitionalLines(vertex2, vertex1);
						}
					}
				}
			}
		}
		
		private void  makeStraitLinesAbovePartitionalLines(Vertex v1, Vertex v2)
		{
			int oversize = 0;
			
			int MIN_OVERSIZE = 20;
			
			int[] shifts;
			int compartmentSize;
			
			shifts = new int[4];
			
			shifts[0] = java.lang.Math.abs(v2.getLeft() - v1.getLeft());
			shifts[1] = java.lang.Math.abs(v2.getRight() - v1.getRight());
			shifts[2] = java.lang.Math.abs(v2.getTop() - v1.getTop());
			shifts[3] = java.lang.Math.abs(v2.getBottom() - v1.getBottom());
			
			compartmentSize = shifts[1];
			
			// Compares right edges: contained right 100, container right 108 gives 8, below 20, so
			// the container width grows by |20 - 8| = 12; a container right of 92 gives 8 as well
			// but grows by |20 + 8| = 28.
			if (compartmentSize < MIN_OVERSIZE)
			{
				oversize = java.lang.Math.abs(MIN_OVERSIZE - (v2.getRight() - v1.getRight()));
				
				int v2width = v2.getWidth();
				int newv2width = v2width + oversize;
				
				v2.setWidth(newv2width);
				
				// Flags the container as resized in addition to its new width.
				v2.setShouldBeResized(true);
			}
		}
		
		/// <summary>
		/// Hides the inherited method with a public one; base.MemberwiseClone gives a shallow copy
		/// that shares the vectors, arrays, lines manager and sub-layouters.
		/// </summary>
		public new System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			System.String str;
			str = ObjectImpl.jloToString(this);
			return str;
		}
	}
}
