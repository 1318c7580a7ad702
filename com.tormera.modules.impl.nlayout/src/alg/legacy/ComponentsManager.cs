/*
 * Splits a graph into connected components and processes one component at a time. start stores the
 * full vertex and edge vectors, and countAdjacentLinks followed by selectComponents gives each
 * vertex a dense component number. chooseComponent then copies one component into the arrays that
 * the link, bounding, shifting and checking methods read. Vertices and the shared Optioner are
 * changed in place.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy {
	using System;
	using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

	public sealed partial class ComponentsManager {
		private Optioner myOptioner;
		private java.util.Vector myVerticesArray;
		private java.util.Vector myEdgesArray;
		private Edge[] myComponentEdgesArray;
		private int myNumComponents;

		public ComponentsManager(Optioner optioner) {
			myVerticesArray = null;
			myEdgesArray = null;
			myComponentVerticesArray = null;
			myComponentEdgesArray = null;
			myOptioner = optioner;
		}

		public void start(java.util.Vector verticesArray, java.util.Vector edgesArray) {
			myVerticesArray = verticesArray;
			myEdgesArray = edgesArray;
		}

		/// <summary>
		/// A self-loop adds one to its vertex, not two, which matches the single Link that
		/// buildLinksList makes for it. selectComponents and buildLinksList both read these counts,
		/// so this must run first.
		/// </summary>
		public void countAdjacentLinks() {
			for (int i = 0; i < myVerticesArray.size(); i++) {
				Vertex v = (Vertex) myVerticesArray.elementAt(i);
				v.myNumberOfLinks = 0;
			}
			for (int i = 0; i < myEdgesArray.size(); i++) {
				Edge leEdge = (Edge) myEdgesArray.elementAt(i);
				leEdge.vertex1.myNumberOfLinks = leEdge.vertex1.myNumberOfLinks + 1;
				if (leEdge.vertex1 != leEdge.vertex2) {
					leEdge.vertex2.myNumberOfLinks = leEdge.vertex2.myNumberOfLinks + 1;
				}
			}
		}

		public void selectComponents() {
			// Each vertex starts labelled with its own index. The passes below lower the larger
			// label of each edge's two ends until no edge changes a label, so every connected
			// vertex ends with the smallest index in its component.
			for (int i = 0; i < myVerticesArray.size(); i++) {
				Vertex leVertex = (Vertex) myVerticesArray.elementAt(i);
				leVertex.myComponent = i;
			}
			bool changed = true;
			while (changed) {
				changed = false;
				for (int i = 0; i < myEdgesArray.size(); i++) {
					Edge leEdge = (Edge) myEdgesArray.elementAt(i);
					Vertex v1 = leEdge.vertex1;
					Vertex v2 = leEdge.vertex2;
					int componentV1 = v1.myComponent;
					int componentV2 = v2.myComponent;
					if (componentV1 != componentV2) {
						if (componentV1 < componentV2) {
							v2.myComponent = componentV1;
						}
						else {
							v1.myComponent = componentV2;
						}
						changed = true;
					}
				}
			}
			// Labels are renumbered densely in order of first appearance, and vertices without
			// links get -1. Take vertices 0..4 with edges 1-3 and 3-4: labels settle to 0,1,2,1,1.
			// Vertices 0 and 2 become -1, and vertex 1 relabels 1 to 0 for itself, 3 and 4, giving
			// one component.
			this.myNumComponents = 0;
			for (int i = 0; i < myVerticesArray.size(); i++) {
				Vertex leVertex = (Vertex) myVerticesArray.elementAt(i);
				if (leVertex.myNumberOfLinks == 0) {
					leVertex.myComponent = - 1;
				}
				else {
					int oldN = leVertex.myComponent;
					// A label below the count has already been renumbered. A label equals its
					// component's smallest index, so the first vertex reaching here starts that
					// component, and relabelling from i onward is enough.
					if (oldN >= this.myNumComponents) {
						if (oldN > this.myNumComponents) {
							for (int jj = i; jj < myVerticesArray.size(); jj++) {
								Vertex leVertex1 = (Vertex) myVerticesArray.elementAt(jj);
								if (leVertex1.myComponent == oldN) {
									leVertex1.myComponent = this.myNumComponents;
								}
							}
						}
						this.myNumComponents++;
					}
				}
			}
		}

		public int getComponentCount() {
			return myNumComponents;
		}

		/// <summary>
		/// Edges are picked by vertex1's component alone, which works because selectComponents
		/// gives both ends of an edge the same label.
		/// </summary>
		public void chooseComponent(int i_Component) {
			int compSize = 0;
			for (int i = 0; i < myVerticesArray.size(); i++) {
				if (((Vertex) myVerticesArray.elementAt(i)).myComponent == i_Component) {
					compSize++;
				}
			}
			myComponentVerticesArray = new Vertex[compSize];
			int curSize = 0;
			for (int i = 0; i < myVerticesArray.size(); i++) {
				Vertex leVertex = (Vertex) myVerticesArray.elementAt(i);
				if (leVertex.myComponent == i_Component) {
					myComponentVerticesArray[curSize] = leVertex;
					leVertex.index = curSize;
					curSize++;
				}
			}
			compSize = 0;
			for (int i = 0; i < myEdgesArray.size(); i++) {
				if (((Edge) myEdgesArray.elementAt(i)).vertex1.myComponent == i_Component) {
					compSize++;
				}
			}
			myComponentEdgesArray = new Edge[compSize];
			curSize = 0;
			for (int i = 0; i < myEdgesArray.size(); i++) {
				Edge leEdge = (Edge) myEdgesArray.elementAt(i);
				if (leEdge.vertex1.myComponent == i_Component) {
					myComponentEdgesArray[curSize++] = leEdge;
				}
			}
		}

		public Vertex[] getVertices() {
			return myComponentVerticesArray;
		}

		public Edge[] getEdges() {
			return myComponentEdgesArray;
		}

		/// <summary>
		/// Run countAdjacentLinks and chooseComponent first. Each link array is sized from
		/// myNumberOfLinks and uses tempInt as its fill cursor, so the counts must match these
		/// edges exactly. An edge gives vertex1 a link with iDirected 1 and vertex2 one with -1; a
		/// self-loop gets a single link with 0.
		/// </summary>
		public void buildLinksList() {
			for (int i = 0; i < myComponentVerticesArray.Length; i++) {
				myComponentVerticesArray[i].myLinks = new Link[myComponentVerticesArray[i].myNumberOfLinks];
				myComponentVerticesArray[i].tempInt = 0;
			}
			for (int i = 0; i < myComponentEdgesArray.Length; i++) {
				Edge leEdge = myComponentEdgesArray[i];
				Vertex v1 = leEdge.vertex1;
				Vertex v2 = leEdge.vertex2;
				Link tmpLink = new Link();
				v1.myLinks[v1.tempInt++] = tmpLink;
				tmpLink.myVertex = v2;
				tmpLink.myEdge = leEdge;
				tmpLink.iDirected = (v1 == v2 ? 0 : 1);
				if (v1 != v2) {
					tmpLink = new Link();
					v2.myLinks[v2.tempInt++] = tmpLink;
					tmpLink.myVertex = v1;
					tmpLink.myEdge = leEdge;
					tmpLink.iDirected = - 1;
				}
			}
		}

		/// <summary>
		/// Spans the bounds of the component's vertices, every edge point and every icon. The
		/// minima start at int.MaxValue and the maxima at int.MinValue, so the first element sets
		/// each one.
		/// </summary>
		public Rectangle calculateComponentBoundingRect() {
			int maxLeft = int.MaxValue;
			int maxRight = int.MinValue;
			int maxTop = int.MaxValue;
			int maxBottom = int.MinValue;
			for (int i = 0; i < myComponentVerticesArray.Length; i++) {
				Vertex leVertex = myComponentVerticesArray[i];
				maxLeft = java.lang.Math.min(maxLeft, leVertex.getLeft());
				maxRight = java.lang.Math.max(maxRight, leVertex.getRight());
				maxTop = java.lang.Math.min(maxTop, leVertex.getTop());
				maxBottom = java.lang.Math.max(maxBottom, leVertex.getBottom());
			}
			for (int i = 0; i < myComponentEdgesArray.Length; i++) {
				Edge leEdge = myComponentEdgesArray[i];
				for (int j = 0; j < leEdge.getPointCount(); j++) {
					Point pt = leEdge.getPointAt(j);
					maxLeft = java.lang.Math.min(maxLeft, pt.x);
					maxRight = java.lang.Math.max(maxRight, pt.x);
					maxTop = java.lang.Math.min(maxTop, pt.y);
					maxBottom = java.lang.Math.max(maxBottom, pt.y);
				}
				for (int j = 0; j < leEdge.getIconCount(); j++) {
					Icon leIcon = leEdge.getIconAt(j);
					maxLeft = java.lang.Math.min(maxLeft, leIcon.getLeft());
					maxRight = java.lang.Math.max(maxRight, leIcon.getRight());
					maxTop = java.lang.Math.min(maxTop, leIcon.getTop());
					maxBottom = java.lang.Math.max(maxBottom, leIcon.getBottom());
				}
			}
			Rectangle r = new Rectangle(maxLeft, maxTop, maxRight - maxLeft, maxBottom - maxTop);
			return r;
		}

		public void calculateNewRightBound(RightBound old) {
			for (int i = 0; i < myComponentVerticesArray.Length; i++) {
				old.add(myComponentVerticesArray[i]);
			}
			for (int i = 0; i < myComponentEdgesArray.Length; i++) {
				Edge leEdge = myComponentEdgesArray[i];
				old.add(leEdge);
				for (int j = 0; j < leEdge.getIconCount(); j++) {
					old.add(leEdge.getIconAt(j));
				}
			}
		}

		/// <summary>
		/// Takes the largest shift RightBound reports for any element. With whereTo &gt; 0 a
		/// negative maximum is returned without moving anything, and likewise a positive one with
		/// whereTo &lt; 0. Otherwise, with paging on, it is rounded up to a multiple of pageWidth
		/// (130 with pageWidth 100 gives 200), then applied and returned.
		/// </summary>
		public int adjustComponent(RightBound startX, int whereTo) {
			int maxShift = int.MinValue;
			for (int i = 0; i < myComponentVerticesArray.Length; i++) {
				maxShift = java.lang.Math.max(maxShift, startX.calculateShift(myComponentVerticesArray[i]));
			}
			for (int i = 0; i < myComponentEdgesArray.Length; i++) {
				Edge leEdge = myComponentEdgesArray[i];
				maxShift = java.lang.Math.max(maxShift, startX.calculateShift(leEdge));
				for (int j = 0; j < leEdge.getIconCount(); j++) {
					maxShift = java.lang.Math.max(maxShift, startX.calculateShift(leEdge.getIconAt(j)));
				}
			}
			int needed_X_Shift;
			if (whereTo > 0 && maxShift < 0) {
				needed_X_Shift = maxShift;
			}
			else if (whereTo < 0 && maxShift > 0) {
				needed_X_Shift = maxShift;
			}
			else {
				if (myOptioner.pagingFlag) {
					maxShift = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.ceil((float) maxShift / myOptioner.pageWidth)) * myOptioner.pageWidth;
				}
				if (maxShift == 0) {
					needed_X_Shift = 0;
				}
				else {
					shiftComponent(maxShift, 0);
					needed_X_Shift = maxShift;
				}
			}
			return needed_X_Shift;
		}

		public void shiftComponent(int shiftx, int shifty) {
			Service.shift(myComponentVerticesArray, myComponentEdgesArray, shiftx, shifty);
		}

		/// <summary>
		/// Swaps page width and height, and startX and startY, in the Optioner shared with other
		/// users, so a second call restores them.
		/// </summary>
		public void transponateComponent() {
			Service.transponate(myComponentVerticesArray, myComponentEdgesArray);
			int tmpWidth = myOptioner.pageWidth;
			myOptioner.pageWidth = myOptioner.pageHeight;
			myOptioner.pageHeight = tmpWidth;
			int tmpInt = myOptioner.startX;
			myOptioner.startX = myOptioner.startY;
			myOptioner.startY = tmpInt;
		}

		/// <summary>
		/// Stops at the first element the lines manager rejects. Every segment of each edge is
		/// checked, but only its interior bend points, since the point test skips j = 0 and never
		/// reaches the last point. Icons are checked as GRectangle.
		/// </summary>
		public bool isCorrectWith(LinesManager linesManager) {
			for (int i = 0; i < myComponentVerticesArray.Length; i++) {
				Vertex v1 = myComponentVerticesArray[i];
				if (!linesManager.isCorrect(v1)) {
					return false;
				}
			}
			for (int i = 0; i < myComponentEdgesArray.Length; i++) {
				Edge leEdge = myComponentEdgesArray[i];
				int ptCount = leEdge.getPointCount();
				for (int j = 0; j < ptCount - 1; j++) {
					Point pt1 = leEdge.getPointAt(j);
					Point pt2 = leEdge.getPointAt(j + 1);
					if (j != 0 && !linesManager.isCorrect(pt1)) {
						return false;
					}
					Line line = new Line(pt1.x, pt1.y, pt2.x, pt2.y, leEdge);
					if (!linesManager.isCorrect(line)) {
						return false;
					}
				}
				for (int j = 0; j < leEdge.getIconCount(); j++) {
					Icon leIcon = leEdge.getIconAt(j);
					if (!linesManager.isCorrect((GRectangle) leIcon)) {
						return false;
					}
				}
			}
			return true;
		}
	}
}
