/*
 * Lays out one graph component in levels. doLayout assigns levels, has DummyVerticesManager split
 * edges that span several levels into chains through dummy vertices, and orders vertices within
 * their levels before layout() takes over. layout() picks link injection sides, builds edge groups
 * in orthogonal mode and sizes each vertex's side extents from links and icons. placeAndRoute then
 * repeats y, x and injection assignment until icon extents stop growing, routes links, merges the
 * dummies away, prunes points, optionally optimizes bends, places icons and shifts the drawing
 * when icons reach negative coordinates. All passes share the vertex, edge, level and bound
 * fields, which doLayout or doLayoutForIncrement must set first.
 */
#region Java to C# Import Directives
using System;

using com.tormera.modules.impl.nlayout.alg.legacy;

using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#endregion

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
public sealed partial class ComponentLayouter : AbstractComponentLayouter
{
	private Optioner myOptioner;
	
	private LevelsAssigner levelsAssigner;
	
	private DummyVerticesManager dummyManager;
	
	private AbsPosAssigner absPosAssigner;
	
	private XCoordsAssigner xCoordsAssigner;
	
	private YCoordsAssigner yCoordsAssigner;
	
	private InjectionsAssigner injectionsAssigner;
	
	private LinksRouter linksRouter;
	
	private IconsPlacer iconsPlacer;
	
	private BendsOptimizer bendsOptimizer;
	
	private LinesManager linesManager;
	
	/// <summary>
	/// Created only by the single-argument constructor, and only when incrementAfterAuto is set;
	/// doLayout hands it the final vertices and edges after the automatic pass.
	/// </summary>
	private com.tormera.modules.impl.nlayout.alg.legacy.increment.ComponentLayouter incrementLayouter;
	
	/// <summary>
	/// Holds the dummy manager's extended array during placement and routing, then the caller's
	/// original array again once removeDummyVertices has run.
	/// </summary>
	private Edge[] allEdges;
	
	private RightBound rightBound;
	
	private int topY;
	
	/// <summary>
	/// shiftX and shiftY total the offsets applied to rightBound and topY by paging reruns; each
	/// nested placeAndRoute undoes its own offset, so layout expects both back at zero.
	/// </summary>
	private int shiftX;
	
	private int shiftY;
   
	public ComponentLayouter(Optioner optioner)
		{
incrementLayouter = null;
myVertices = null;
allEdges = null;
absLevels = null;
rightBound = null;
		myOptioner = optioner;
		dummyManager = new DummyVerticesManager();
		if (myOptioner.incrementAfterAuto)
			incrementLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.increment.ComponentLayouter(myOptioner);

		this.init();
		}
	/// <summary>
	/// Uses the caller's dummy manager and never creates the increment layouter, so doLayout on an
	/// instance built this way ends after the automatic pass.
	/// </summary>
	public  ComponentLayouter(Optioner optioner, DummyVerticesManager dummyVerticesManager)
		{
incrementLayouter = null;
myVertices = null;
allEdges = null;
absLevels = null;
rightBound = null;
		myOptioner = optioner;
		dummyManager = dummyVerticesManager;

		this.init();
		}
	private void  init()
		{
		levelsAssigner = new LevelsAssigner(myOptioner);
		absPosAssigner = new AbsPosAssigner(myOptioner);
		xCoordsAssigner = new XCoordsAssigner(myOptioner);
		yCoordsAssigner = new YCoordsAssigner(myOptioner);
		injectionsAssigner = new InjectionsAssigner(myOptioner);
		linksRouter = new LinksRouter(myOptioner, yCoordsAssigner);
		linesManager = new LinesManager(myOptioner);
		{
			
			linesManager.setConflictIgnorerBefore(new StandardIgnorer());
			linesManager.setFlags(0);
		}
		;
		// The bend optimizer and the icons placer are given the same linesManager, which
		// placeAndRoute clears and refills before either of them runs.
		if (myOptioner.bOrthogonalMode)
			bendsOptimizer = new OrthogonalBendsOptimizer(linesManager);
		else
			bendsOptimizer = new StraightBendsOptimizer(linesManager);

		this.iconsPlacer = new IconsPlacer(myOptioner,linesManager,( myOptioner.orientation == 2 || myOptioner.orientation == 1)?false:true);
	}
	public override void  doLayout(Vertex[] vertices, Edge[] edges, RightBound startX, int startY)
		{
		myVertices = vertices;
		allEdges = edges;
		rightBound = startX;
		topY = startY;

		// Levels must exist before dummy creation, because createDummyVertices reads each vertex's
		// level to find the edges that span more than one level.
		levelsAssigner.assignLevels(myVertices, allEdges);
		dummyManager.start(myVertices, allEdges);
		dummyManager.createDummyVertices();
		myVertices = dummyManager.getVertices();
		allEdges = dummyManager.getEdges();
		// Positions are assigned on the extended arrays, so dummy vertices also get slots in
		// absLevels.
		absPosAssigner.assignAbsPos(myVertices, allEdges, levelsAssigner.getLevelCount());
		absLevels = absPosAssigner.getLevels();
		this.layout();

		if (incrementLayouter != null)
		{
			incrementLayouter.doLayout(myVertices, allEdges, rightBound, topY);
		}
	}
	/// <summary>
	/// Skips level assignment and dummy creation: the caller supplies the vertices, edges and level
	/// table already built, and only the placement and routing stages run.
	/// </summary>
	public void  doLayoutForIncrement(Vertex[] vertices, Edge[] edges, Vertex[][] levels, RightBound startX, int startY)
		{
		myVertices = vertices;
		allEdges = edges;
		absLevels = levels;
		rightBound = startX;
		topY = startY;
		this.layout();
	}
	private void  layout()
		{
		injectionsAssigner.assignInjectionsSides(myVertices, allEdges, absLevels);
		if (myOptioner.bOrthogonalMode)
			this.createEdgesGroups();
		// Extents are computed after assignInjectionsSides because calculateExtent selects links
		// by their srcInject and dstInject sides.
		this.calculateExtents();

		shiftX = 0;
		shiftY = 0;
		this.placeAndRoute();
		// Every paging rerun undoes its offsets on return, so a nonzero total here means the
		// shifts did not balance.
		if (shiftX != 0 || shiftY != 0)
		{
                throw new java.lang.RuntimeException("CPLY001");
		}
	}
	private void  placeAndRoute()
		{
		// Coordinates are recomputed until adjustExtentsForIcons grows no vertex extent; each pass
		// sees the extents widened by the pass before it.
		do 
		{
			yCoordsAssigner.assignYCoords(myVertices, allEdges, absLevels, topY);
			xCoordsAssigner.assignXCoords(myVertices, allEdges, absLevels, rightBound);
			injectionsAssigner.assignInjections(myVertices, allEdges, absLevels);
		}
		while (this.adjustExtentsForIcons());

		int i;
		for (i = 0; i < myVertices.Length; i++)
		{
			myVertices[i].process();
		}
		int j;
		for (j = 0; j < allEdges.Length; j++)
		{
			Edge edge = allEdges[j];
			edge.unprocess();
			int k;
			for (k = 0; k < edge.getIconCount(); k++)
			{
				edge.getIconAt(k).unprocess();
			}
		}
		// Icon segments are found on the routed segment edges before the dummies are removed;
		// removeDummyVertices then rebases each index onto the merged edge.
		linksRouter.routeLinks(myVertices, allEdges, absLevels, topY);
		this.assignIconSegments();

		dummyManager.removeDummyVertices();
		myVertices = dummyManager.getVertices();
		allEdges = dummyManager.getEdges();
		bendsOptimizer.removeUselessPoints(myVertices, allEdges);
		linesManager.clear();
		// linesManager is filled only when a later step uses it: the bend optimizer, or the icons
		// placer when stupidIcons is off.
		if (myOptioner.optimizeBends || !myOptioner.stupidIcons)
			Service.addToLinesManager(linesManager, myVertices, allEdges, false);
		if (myOptioner.optimizeBends)
			bendsOptimizer.optimizeBends(myVertices, allEdges);
		iconsPlacer.placeIcons(allEdges);

		// Smallest icon left and top over all edges; with no icons both stay at Int32.MaxValue and
		// no shift happens.
		int minDx = System.Int32.MaxValue;
		int minDy = System.Int32.MaxValue;

		int i7;
		for (i7 = 0; i7 < allEdges.Length; i7++)
		{
			Edge edge = allEdges[i7];

			for (int j7 = 0; j7 < edge.getIconCount(); j7++)
			{
				Icon icon = edge.getIconAt(j7);

				minDx = System.Math.Min(minDx, icon.getLeft());
				minDy = System.Math.Min(minDy, icon.getTop());
			}
		}

		if (minDx < 0 || minDy < 0)
		{
			// Worked example: left bound 10, shiftX 0 and minDx -5 give t4 = 15; b4 is derived the
			// same way from topY, shiftY and minDy.
			int t4 = rightBound.getLeft() - shiftX - minDx;
			int b4 = topY - shiftY - minDy;

			if (	!myOptioner.pagingFlag)
			{
				Service.shift(myVertices, allEdges, t4, b4);

			}
			else
			{
				// In paging mode the start bound and top are moved instead, the whole placement
				// and routing is rerun, and the changes are then reversed so the shift counters
				// net to zero.
				rightBound.shift(t4);
				shiftX += t4;
				topY += b4;
				shiftY += b4;
				this.placeAndRoute();
				rightBound.shift(-t4);
				shiftX -= t4;
				topY -= b4;
				shiftY -= b4;
			}
		}
	}
	/// <summary>
	/// Clears every edge group, then rebuilds groups per vertex for side codes 3 and 4, the codes
	/// whose extents calculateExtents stores in topExt and bottomExt.
	/// </summary>
	private void  createEdgesGroups()
		{
		{
			int i;
			for (i = 0; i < allEdges.Length; i++)
				allEdges[i].myGroup = null;

		}
		{
			int i2;
			for (i2 = 0; i2 < myVertices.Length; i2++)
			{
				Vertex vertex = myVertices[i2];

				Service.createEdgesGroups(vertex, 3);
				Service.createEdgesGroups(vertex, 4);
			}
		}
		;
	}
	/// <summary>
	/// Extents here come only from links and icons; adjustExtentsForIcons may widen leftExt and
	/// rightExt later, and addMediumIconsSpace fills rightMediumExt after it is reset to zero.
	/// </summary>
	private void  calculateExtents()
		{
		{
			int i;
			for (i = 0; i < myVertices.Length; i++)
			{
				Vertex vertex = myVertices[i];
				vertex.topExt = this.calculateExtent(vertex, 3);
				vertex.bottomExt = this.calculateExtent(vertex, 4);
				vertex.leftExt = this.calculateExtent(vertex, 1);
				vertex.rightExt = this.calculateExtent(vertex, 2);
				vertex.rightMediumExt = 0;
			}
			}
		;
		this.addMediumIconsSpace();
	}
	/// <summary>
	/// A link counts on the given side when it leaves the vertex (iDirected &gt;= 0) with srcInject
	/// equal to the side, or enters it (iDirected &lt;= 0) with dstInject equal to it; an iDirected
	/// of 0 matches either. Links to other vertices set a maximum of noIconsExt and each near-end
	/// icon size plus nIconsSpace, while self-loops add up.
	/// </summary>
	private int  calculateExtent(Vertex vertex, int injection)
		{
		bool horizontal = injection == 3 || injection == 4;
		int ext = 0;

		{
			Link[] myLinks = vertex.myLinks;

			int i;
			for (i = 0; i < myLinks.Length; i++)
			{
				Link link = myLinks[i];
				Edge edge = link.myEdge;
				if ((link.iDirected >= 0 && edge.srcInject == injection || link.iDirected <= 0 && edge.dstInject == injection))
				{
					Vertex v = link.myVertex;
					if (!(vertex == v))
					{
						{
							ext = System.Math.Max(ext, myOptioner.noIconsExt);
						}
						;
						{
							for (int j = 0; j < edge.getIconCount(); j++)
							{
								Icon icon = edge.getIconAt(j);
								int horPos = icon.getHorPos();
								if ((link.iDirected > 0 && horPos == Icon.ICON_HOR_LEFT || link.iDirected < 0 && horPos == Icon.ICON_HOR_RIGHT))
								{
									int iconExt;
									if (icon.isDirected())
										iconExt = !myOptioner.bOrthogonalMode?icon.getWidth() + icon.getHeight():icon.getWidth();
									else
										iconExt = !horizontal?icon.getWidth():icon.getHeight();

									ext = System.Math.Max(ext, iconExt + myOptioner.nIconsSpace);
								}
							}
						}
						;
					}
					else
					{
						// Self-loop space accumulates per loop: height 40, width 60, 50 percent
						// and nRectanglesSpace 10 give 40*50/100+10 = 30 for each loop.
						ext += System.Math.Min(vertex.getHeight(), vertex.getWidth())*myOptioner.nOutermostSpacePercents/100 + myOptioner.nRectanglesSpace;
					}
				}
			}
		}
		;

		// For side codes other than 3 and 4, two nLinesSpace are added for every link on that
		// side, loops included.
		if (!horizontal)
		{
			{
				Link[] myLinks = vertex.myLinks;

				int i;
				for (i = 0; i < myLinks.Length; i++)
				{
					Link link = myLinks[i];
					Edge edge = link.myEdge;
					if ((link.iDirected >= 0 && edge.srcInject == injection || link.iDirected <= 0 && edge.dstInject == injection))
					{
						ext += myOptioner.nLinesSpace*2;
					}
				}
			}
			;
		}

		int _ret = (ext);
		return _ret;
	}
	/// <summary>
	/// For each edge joining two different vertices on one level that carries medium icons, checks
	/// whether the room between them reaches the icons' space plus mediumIconAdd, and if it does
	/// not, spreads the shortfall over the gaps between them.
	/// </summary>
	private void  addMediumIconsSpace()
		{
		for (int i = 0; i < allEdges.Length; i++)
		{
			Edge edge = allEdges[i];
			Vertex v1 = edge.vertex1;
			Vertex v2 = edge.vertex2;

			if (v1.level == v2.level && v1 != v2)
			{
				int mediumExt = IconSpacing.calculateMediumIconsSpace(edge);

				if (mediumExt == 0)
					continue;

				mediumExt += myOptioner.mediumIconAdd;

				int x1 = v1.absPos;
				int x2 = v2.absPos;

				if (x1 > x2)
				{
					// swap x1 and x2
					{
						int temp = x1;
						x1 = x2;
						x2 = temp;
					}
					;

					// swap v1 and v2
					{
						Vertex temp = v1;
						v1 = v2;
						v2 = temp;
					}
					;
				}

				int count = x2 - x1;
				Vertex[] level = this.absLevels[v1.level];
				// Starting negative cancels v1's width, which the first iteration adds, and
				// removes the two extents that face each other, so ext measures the room between
				// v1's right extent and v2's left extent.
				int ext = - v1.getWidth() - v1.rightExt - v2.leftExt;

				// Relies on absLevels[level][x] holding the vertex whose absPos is x; the loop
				// stops early once enough room is found.
				for (int x = x1; x < x2; x++)
				{
					Vertex v = level[x];

					ext += v.getWidth() + this.xCoordsAssigner.getNodesHSpace(v, level[x+1]);
					if (ext >= mediumExt)
						break;
				}

				if (ext < mediumExt)
				{
					// Ceiling division: a shortfall of 30 over count 3 gives (30+2)/3 = 10 per
					// vertex and 31 gives 11, so the added room is never less than the shortfall.
					int moreExt = (mediumExt - ext + count-1)/count;

					for (int x = x1; x < x2; x++)
					{
						Vertex v = level[x];
						v.rightMediumExt += moreExt;
					}
				}
			}
		}
	}
	/// <summary>
	/// Only edges between different levels are checked. Each icon asks for room at both end
	/// vertices on the sides its position calls for: left (-1), right (1) or both (0). A true
	/// result makes placeAndRoute recompute coordinates with the wider extents.
	/// </summary>
	private bool  adjustExtentsForIcons()
		{
		bool needReroute = false;

		int i;
		for (i = 0; i < allEdges.Length; i++)
		{
			Edge edge = allEdges[i];
			if (edge.vertex1.level != edge.vertex2.level)
			{
				{
					int i2;
					for (i2 = 0; i2 < edge.getIconCount(); i2++)
					{
						Icon icon = edge.getIconAt(i2);
						int horPos = icon.getHorPos();
						int vertPos = icon.getVertPos();
						bool directed = icon.isDirected();
						// A directed icon needs its width plus its height.
						int iconWidth = !directed?icon.getWidth():icon.getWidth() + icon.getHeight();
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_UP || vertPos == Icon.ICON_VERT_UPCENTER)
						{
							if (this.enlargeExtent(edge, true, iconWidth, -1))
							{
								needReroute = true;
							}
						}
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_DOWNCENTER || vertPos == Icon.ICON_VERT_DOWN)
						{
							if (this.enlargeExtent(edge, true, iconWidth, 1))
							{
								needReroute = true;
							}
						}
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_UP || vertPos == Icon.ICON_VERT_UPCENTER)
						{
							if (this.enlargeExtent(edge, false, iconWidth, -1))
							{
								needReroute = true;
							}
						}
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_DOWNCENTER || vertPos == Icon.ICON_VERT_DOWN)
						{
							if (this.enlargeExtent(edge, false, iconWidth, 1))
							{
								needReroute = true;
							}
						}
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_MEDIUMCENTER || vertPos == Icon.ICON_VERT_MEDIUMCENTER)
						{
							if (this.enlargeExtent(edge, true, iconWidth, 0))
							{
								needReroute = true;
							}
						}
						if (horPos == Icon.ICON_HOR_MEDIUM || vertPos == Icon.ICON_VERT_MEDIUMCENTER || vertPos == Icon.ICON_VERT_MEDIUMCENTER)
						{
							if (this.enlargeExtent(edge, false, iconWidth, 0))
							{
								needReroute = true;
							}
						}
					}
				}
				;
			}
		}

		return needReroute;
	}
	/// <summary>
	/// The icon is measured out from the edge's attachment offset on the vertex. Example: width 40,
	/// offset 10 and iconWidth 30 need 30-10 = 20 on the left and 30-(40-10) = 0 on the right.
	/// Extents are only raised here, never lowered.
	/// </summary>
	private bool  enlargeExtent(Edge edge, bool src, int iconWidth, int pos)
		{
		int offset = src?edge.srcOffset:edge.dstOffset;
		Vertex v = src?edge.vertex1:edge.vertex2;
		bool grown = false;
		if (pos <= 0)
		{
			int leftWidth = iconWidth - offset;
			if (leftWidth > v.leftExt)
			{
				v.leftExt = leftWidth;
				grown = true;
			}
		}
		if (pos >= 0)
		{
			int rightWidth = iconWidth - (v.getWidth() - offset);
			if (rightWidth > v.rightExt)
			{
				v.rightExt = rightWidth;
				grown = true;
			}
		}
		return grown;
	}
	/// <summary>
	/// Runs while the dummy segments are still in place, so each index is relative to the segment
	/// edge that holds the icon.
	/// </summary>
	private void  assignIconSegments()
		{
		int i;
		for (i = 0; i < allEdges.Length; i++)
		{
			Edge edge = allEdges[i];
			int j;
			for (j = 0; j < edge.getIconCount(); j++)
			{
				Icon icon = edge.getIconAt(j);
				icon.setSegment(this.findIconSegment(icon));
			}
		}
	}
	/// <summary>
	/// Only medium icons get a segment; every other icon, self-loops, and cross-level edges outside
	/// orthogonal mode get -1.
	/// </summary>
	private int  findIconSegment(Icon icon)
		{
		Edge edge = icon.getParent();
		int nPnt = edge.getPointCount();

		int _ret;
		if (icon.getHorPos() == Icon.ICON_HOR_MEDIUM)
		{
			Vertex v1 = edge.vertex1;
			Vertex v2 = edge.vertex2;
			if (v1 == v2)
			{
				_ret = - 1;
				return _ret;
			}
			if (!myOptioner.bOrthogonalMode && v1.level != v2.level)
			{
				_ret = - 1;
				return _ret;
			}
			if (nPnt < 2)
				throw new java.lang.RuntimeException("CPLY002");

			if (nPnt == 2)
			{
				_ret = 0;
				return _ret;
			}

			if (v1.level != v2.level)
			{
				// find last vertical line
				int i;
				// Example: points (0,0),(0,10),(5,10),(5,20) stop at i = 1, the first segment
				// whose x changes.
				for (i = 0; i < nPnt - 1; i++)
				{
					if (edge.getPointAt(i).x != edge.getPointAt(i + 1).x)
						break;
				}
				if (i == nPnt - 1)
					throw new java.lang.RuntimeException("CPLY003");

				_ret = i;
				return _ret;
			}

			// For a same-level edge with 3 to 6 points, the first horizontal segment among the
			// ones checked for that count is returned; if none matches, the result is -1.
			if (nPnt == 3)
			{
				Point p1 = edge.getPointAt(0);
				Point p2 = edge.getPointAt(1);
				Point p3 = edge.getPointAt(2);
				if (p1.y == p2.y)
				{
					_ret = 0;
					return _ret;
				}
				if (p2.y == p3.y)
				{
					_ret = 1;
					return _ret;
				}
			}
			else if (nPnt == 4)
			{
				Point p2 = edge.getPointAt(1);
				Point p3 = edge.getPointAt(2);
				if (p2.y == p3.y)
				{
					_ret = 1;
					return _ret;
				}
			}
			else if (nPnt == 5)
			{
				Point p2 = edge.getPointAt(1);
				Point p3 = edge.getPointAt(2);
				Point p4 = edge.getPointAt(3);
				if (p2.y == p3.y)
				{
					_ret = 1;
					return _ret;
				}
				if (p3.y == p4.y)
				{
					_ret = 2;
					return _ret;
				}
			}
			else if (nPnt == 6)
			{
				Point p3 = edge.getPointAt(2);
				Point p4 = edge.getPointAt(3);
				if (p3.y == p4.y)
				{
					_ret = 2;
					return _ret;
				}
			}
			else
				throw new java.lang.RuntimeException("CPLY004");
		}

		_ret = - 1;
		return _ret;
	}
/// <summary>
/// base.MemberwiseClone makes a shallow copy, so the copy shares the same pass objects and arrays
/// as this layouter.
/// </summary>
public System.Object MemberwiseClone()
{
	com.ms.vjsharp.lang.ObjectImpl.clone(this);

	System.Object tempObject;
	tempObject = base.MemberwiseClone();
	return tempObject;
}
	
	public override System.String ToString()
	{
		System.String tempString;
		tempString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		return tempString;
	}
}
}
