/*
 * Places selected top-level vertices one by one near the user focus point. doLayout orders them
 * greedily with greaterLess, and layoutVertex searches square rings around the focus with
 * spiralLayout. calcMineSizesForVertexPosition moves the vertex to each candidate spot and scores
 * it against the shared lines manager. Placed vertices are added to that manager so later ones
 * avoid them, and nested vertices follow their node.
 */
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto {
	using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

	public sealed partial class VerticesLayouter {
		private Optioner myOptioner;
		private LinesManager myLinesManager;

		public VerticesLayouter(Optioner optioner, LinesManager linesManager) {
			myVerticesToLayout = null;
			myOptioner = optioner;
			myLinesManager = linesManager;
		}

		public void doLayout(Vertex[] vertices, Edge[] edges) {
			myVerticesToLayout = vertices;
			int toLayoutCount = 0;
			int i;
			for (i = 0; i < myVerticesToLayout.Length; i++) {
				Vertex v = myVerticesToLayout[i];
				if (v.isSelected() && v.getContainingNode() == null) {
					toLayoutCount++;
				}
			}
			if (toLayoutCount == 0) {
				return;
			}
			Vertex[] toLayout = new Vertex[toLayoutCount];
			int toLayoutI = 0;
			for (i = 0; i < myVerticesToLayout.Length; i++) {
				Vertex v = myVerticesToLayout[i];
				if (v.isSelected() && v.getContainingNode() == null) {
					toLayout[toLayoutI++] = v;
				}
			}
			// A selection pass moves the vertex greaterLess prefers among the remaining ones into
			// position i before it is placed. The order therefore reflects which neighbours have
			// been processed so far.
			for (i = 0; i < toLayout.Length; i++) {
				for (int j = i + 1; j < toLayout.Length; j++) {
					Vertex v1 = toLayout[i];
					Vertex v2 = toLayout[j];
					if (this.greaterLess(v2, v1)) {
						toLayout[i] = v2;
						toLayout[j] = v1;
					}
				}
				Vertex ltpv = toLayout[i];
				int oldX = ltpv.getX();
				int oldY = ltpv.getY();
				this.layoutVertex(ltpv);
				ltpv.process();
				int deltaX = ltpv.getX() - oldX;
				int deltaY = ltpv.getY() - oldY;
				for (int vi = 0; vi < myVerticesToLayout.Length; vi++) {
					Vertex v = myVerticesToLayout[vi];
					if (v.getContainingNode() == ltpv) {
						v.shift(deltaX, deltaY);
					}
				}
			}
			for (i = 0; i < myVerticesToLayout.Length; i++) {
				Vertex v = myVerticesToLayout[i];
				if (v.getContainingNode() != null) {
					myLinesManager.add(v);
					v.process();
				}
			}
		}

		/// <summary>
		/// Returns true when ltp1 should be placed before ltp2. A vertex with no links never goes
		/// first; otherwise the one with more unprocessed neighbours wins, and a tie goes to the
		/// one with more links.
		/// </summary>
		private bool greaterLess(Vertex ltp1, Vertex ltp2) {
			int linksCount1 = ltp1.myLinks.Length;
			int linksCount2 = ltp2.myLinks.Length;
			if (linksCount1 == 0) {
				return false;
			}
			if (linksCount2 == 0) {
				return true;
			}
			Link[] links1 = ltp1.myLinks;
			int linksPrededentCount1 = 0;
			int i;
			for (i = 0; i < links1.Length; i++) {
				if (!links1[i].myVertex.isProcessed()) {
					linksPrededentCount1++;
				}
			}
			Link[] links2 = ltp2.myLinks;
			int linksPrededentCount2 = 0;
			for (i = 0; i < links2.Length; i++) {
				if (!links2[i].myVertex.isProcessed()) {
					linksPrededentCount2++;
				}
			}
			if (linksPrededentCount1 > linksPrededentCount2) {
				return true;
			}
			if (linksPrededentCount2 > linksPrededentCount1) {
				return false;
			}
			return linksCount1 > linksCount2;
		}

		private void layoutVertex(Vertex v_ltp) {
			int focusX = myOptioner.userFocusX;
			int focusY = myOptioner.userFocusY;
			int step = myOptioner.semiautoNodeLayoutStep;
			int minLinkedDistance = myOptioner.semiautoNodeLayoutMinLinkedDistance;
			Link[] links = v_ltp.myLinks;
			int i;
			// Each processed neighbour gets a rectangle, grown by minLinkedDistance on every side,
			// added to the lines manager, so candidate spots that close are blocked. tempFlag
			// stops a neighbour reached by several links from being added twice. These rectangles
			// are removed after placement.
			for (i = 0; i < links.Length; i++) {
				links[i].myVertex.tempFlag = false;
			}
			for (i = 0; i < links.Length; i++) {
				Vertex ltp = links[i].myVertex;
				if (ltp.isProcessed() && !ltp.tempFlag) {
					Rectangle r = new Rectangle(ltp.getLeft() - minLinkedDistance, ltp.getTop() - minLinkedDistance, ltp.getWidth() + 2 * minLinkedDistance, ltp.getHeight() + 2 * minLinkedDistance, ltp);
					myLinesManager.add(r);
					ltp.tempFlag = true;
				}
			}
			int minVal = int.MaxValue;
			int minY = int.MaxValue;
			int minX = 0;
			// The ring half-size grows by step from 0. The first ring with a usable spot caps the
			// search ten steps further: with step 10 and a first hit at 30, minY becomes 130 and
			// rings 30 to 120 are tried. The lowest penalty wins, and on ties the earliest ring.
			for (int i1 = 0; i1 < minY; i1 += step) {
				int curVal = this.spiralLayout(v_ltp, focusX, focusY, i1);
				if (curVal == int.MaxValue) {
					continue;
				}
				if (minY == int.MaxValue) {
					minY = i1 + 10 * step;
				}
				if (curVal < minVal) {
					minVal = curVal;
					minX = i1;
				}
			}
			// The best ring is searched again because each trial moved the vertex.
			this.spiralLayout(v_ltp, focusX, focusY, minX);
			myLinesManager.add(v_ltp);
			for (i = 0; i < links.Length; i++) {
				Vertex ltp = links[i].myVertex;
				if (ltp.isProcessed() && ltp.tempFlag) {
					Rectangle r = new Rectangle(ltp.getLeft() - minLinkedDistance, ltp.getTop() - minLinkedDistance, ltp.getWidth() + 2 * minLinkedDistance, ltp.getHeight() + 2 * minLinkedDistance, ltp);
					myLinesManager.remove(r);
					ltp.tempFlag = false;
				}
			}
		}

		/// <summary>
		/// Tries the top and bottom rows and the left and right columns of the square of half-size
		/// size around the focus; at size 0 every try is the focus itself. A zero penalty returns
		/// at once and leaves the vertex there. Otherwise the vertex is moved to the lowest-penalty
		/// spot.
		/// </summary>
		private int spiralLayout(Vertex v_ltp, int focusX, int focusY, int size) {
			int step = myOptioner.semiautoNodeLayoutStep;
			int bestx = 0;
			int besty = 0;
			int bestVal = int.MaxValue;
			int y = focusY - size;
			for (int x = focusX - size; x <= focusX + size; x += step) {
				int curVal = this.calcMineSizesForVertexPosition(v_ltp, x, y);
				if (curVal == 0) {
					return 0;
				}
				if (bestVal > curVal) {
					bestVal = curVal;
					bestx = x;
					besty = y;
				}
			}
			y = focusY + size;
			for (int x = focusX - size; x <= focusX + size; x += step) {
				int curVal = this.calcMineSizesForVertexPosition(v_ltp, x, y);
				if (curVal == 0) {
					return 0;
				}
				if (bestVal > curVal) {
					bestVal = curVal;
					bestx = x;
					besty = y;
				}
			}
			int sideX = focusX - size;
			y = focusY - size;
			while (y <= focusY + size) {
				int curVal = this.calcMineSizesForVertexPosition(v_ltp, sideX, y);
				if (curVal == 0) {
					return 0;
				}
				if (bestVal > curVal) {
					bestVal = curVal;
					bestx = sideX;
					besty = y;
				}
				y += step;
			}
			sideX = focusX + size;
			y = focusY - size;
			while (y <= focusY + size) {
				int curVal = this.calcMineSizesForVertexPosition(v_ltp, sideX, y);
				if (curVal == 0) {
					return 0;
				}
				if (bestVal > curVal) {
					bestVal = curVal;
					bestx = sideX;
					besty = y;
				}
				y += step;
			}
			if (bestVal != int.MaxValue) {
				this.calcMineSizesForVertexPosition(v_ltp, bestx, besty);
			}
			return bestVal;
		}

		/// <summary>
		/// x and y give the vertex centre: width 40 and height 20 at (30, 15) give top-left (10,
		/// 5). A negative top-left scores int.MaxValue without moving the vertex. Otherwise a clash
		/// is scored by its reason: a Rectangle blocks, a Line costs 100, a GRectangle 50 and
		/// anything else 0.
		/// </summary>
		private int calcMineSizesForVertexPosition(Vertex v_ltp, int x, int y) {
			int saveX0 = x - v_ltp.getWidth() / 2;
			if (saveX0 < 0) {
				return int.MaxValue;
			}
			int saveY0 = y - v_ltp.getHeight() / 2;
			if (saveY0 < 0) {
				return int.MaxValue;
			}
			v_ltp.setX(saveX0);
			v_ltp.setY(saveY0);
			if (!myLinesManager.isCorrect(v_ltp)) {
				Element elm = myLinesManager.getReason();
				if (elm is Rectangle) {
					return int.MaxValue;
				}
				if (elm is Line) {
					return 100;
				}
				if (elm is GRectangle) {
					return 50;
				}
			}
			return 0;
		}
	}
}
