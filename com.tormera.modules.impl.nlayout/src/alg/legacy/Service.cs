/*
 * Static helpers used around the layout: they shift or transponate whole sets of vertices, edges,
 * points and icons, form EdgesGroup objects from a vertex's links, feed elements into a
 * LinesManager, sort paired arrays, compute a squared distance and write a text dump. The methods
 * keep no state of their own. createEdgesGroups writes myGroup on edges and outputDump writes
 * tempInt on vertices, so callers that rely on those fields will see them change.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	
	
	public class Service
	{
		/// <summary>
		/// Bit flags combined in the flags argument of outputDump: print coordinates, print
		/// selected state, print reshaped state, and leave out icon lines.
		/// </summary>
		public const int OutputCoords = 1;
		public const int OutputSelected = 2;
		public const int OutputReshaped = 4;
		public const int SkipIcons = 8;
		
		
		/// <summary>
		/// Points and icons are shifted apart from their edge, so every stored coordinate of the
		/// edge moves by the same offset.
		/// </summary>
		public static void  shift(Vertex[] vertices, Edge[] edges, int shiftx, int shifty)
		{
			for (int ind = 0; ind < vertices.Length; ind++)
			{
				vertices[ind].shift(shiftx, shifty);
			}
			for (int pind = 0; pind < edges.Length; pind++)
			{
				Edge edge = edges[pind];
				for (int ind = 0; ind < edge.getPointCount(); ind++)
				{
					edge.getPointAt(ind).shift(shiftx, shifty);
				}
				for (int ind = 0; ind < edge.getIconCount(); ind++)
				{
					edge.getIconAt(ind).shift(shiftx, shifty);
				}
			}
		}
		
		/// <summary>
		/// Calls transponate on each vertex, edge point and icon, visiting them in the same order
		/// as shift.
		/// </summary>
		public static void  transponate(Vertex[] vertices, Edge[] edges)
		{
			for (int ind = 0; ind < vertices.Length; ind++)
			{
				vertices[ind].transponate();
			}
			for (int pind = 0; pind < edges.Length; pind++)
			{
				Edge edge = edges[pind];
				for (int ind = 0; ind < edge.getPointCount(); ind++)
				{
					edge.getPointAt(ind).transponate();
				}
				for (int ind = 0; ind < edge.getIconCount(); ind++)
				{
					edge.getIconAt(ind).transponate();
				}
			}
		}
		
		
		/// <summary>
		/// Makes repeated passes over v's links with iDirected &lt; 0. Each pass takes the first
		/// groupable, still ungrouped edge after the previous pass's start whose dstInject matches
		/// inject (any dstInject if inject is -1), then collects every later candidate with the
		/// same group id. The start index moves forward on every pass, so the loop ends after a
		/// pass finds no candidate.
		/// </summary>
		public static void  createEdgesGroups(Vertex v, int inject)
		{
			int startInd = - 1;
			System.Collections.ArrayList v1;
			do 
			{
				int groupId = 0;
				v1 = null;
				Link[] links = v.myLinks;
				for (int ind = startInd + 1; ind < links.Length; ind++)
				{
					Link link = links[ind];
					if (link.iDirected < 0)
					{
						Edge edge = link.myEdge;
						if (edge.isGroupable() && edge.myGroup == null)
						{
							if (edge.dstInject == inject || inject == - 1)
							{
								if (groupId == 0)
								{
									groupId = edge.getGroupId();
									startInd = ind;
									v1 = new System.Collections.ArrayList();
								}
								if (edge.getGroupId() == groupId)
								{
									v1.Add(edge);
								}
							}
						}
					}
				}
				// Two or more matching edges form a group, while a lone edge stays ungrouped;
				// setting myGroup keeps members out of later passes.
				if (v1 != null && v1.Count > 1)
				{
					EdgesGroup group = new EdgesGroup();
					Edge[] edges = new Edge[v1.Count];
					for (int k = 0; k < v1.Count; k++)
					{
						Edge edge = (Edge) v1[k];
						edges[k] = edge;
						edge.myGroup = group;
					}
					group.dstInject = inject;
					group.myEdges = edges;
					group.id = groupId;
					group.vertex2 = edges[0].vertex2;
				}
			}
			while (v1 != null);
		}
		
		
		/// <summary>
		/// Adds each vertex, then each edge's segments as Line objects tagged with the edge, and
		/// optionally its icons; null arrays are skipped.
		/// </summary>
		public static void  addToLinesManager(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager, Vertex[] vertices, Edge[] edges, bool addIcons)
		{
			if (vertices != null)
			{
				for (int i = 0; i < vertices.Length; i++)
				{
					Vertex v = vertices[i];
					linesManager.add(v);
				}
			}
			if (edges != null)
			{
				for (int i = 0; i < edges.Length; i++)
				{
					Edge e = edges[i];
					int n = e.getPointCount();
					for (int j = 0; j < n - 1; j++)
					{
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = e.getPointAt(j);
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = e.getPointAt(j + 1);
						// Only points between two segments are added, so an edge's first and last
						// points never are.
						if (j != 0)
						{
							linesManager.add(p1);
						}
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(p1.x, p1.y, p2.x, p2.y, e);
						linesManager.add(l);
					}
					if (addIcons)
					{
						for (int j = 0; j < e.getIconCount(); j++)
						{
							Icon i1 = e.getIconAt(j);
							linesManager.add(i1);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Bubble sort ascending by keyArray that repeats every swap in followArray, so paired
		/// values stay aligned and equal keys keep their order. followArray must be at least as
		/// long as keyArray; for example, keys {3,1} with follow {30,10} become {1,3} and {10,30}.
		/// </summary>
		public static void  sortBiIntArray(int[] keyArray, int[] followArray)
		{
			for (int i = keyArray.Length - 1; i >= 1; i -= 1)
			{
				for (int j = 0; j < i; j++)
				{
					if (keyArray[j]>keyArray[j + 1])
					{
						int k = keyArray[j];
						keyArray[j] = keyArray[j + 1];
						keyArray[j + 1] = k;
						k = followArray[j];
						followArray[j] = followArray[j + 1];
						followArray[j + 1] = k;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Squared Euclidean distance, enough for comparing distances without a square root; large
		/// coordinate differences overflow int.
		/// </summary>
		public static int dist2(int x1, int y1, int x2, int y2)
		{
			int _r = (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
			return _r;
		}
		
		
		/// <summary>
		/// Writes one line per vertex, one per edge and, unless SkipIcons is set, one indented line
		/// per icon; nothing is written if reporter.open fails.
		/// </summary>
		public static void  outputDump(System.Collections.ArrayList verticesArray, System.Collections.ArrayList edgesArray, System.String fileName, int flags)
		{
			Reporter reporter = new Reporter();
			if (!reporter.open(fileName))
				return ;
			if (verticesArray != null)
			{
				for (int i = 0; i < verticesArray.Count; i++)
				{
					Vertex v = (Vertex) verticesArray[i];
					System.String s = "node " + i + " : w = " + v.getWidth() + " h = " + v.getHeight();
					if ((flags & OutputSelected) != 0)
					{
						s = s + " selected = " + v.isSelected();
					}
					if ((flags & OutputReshaped) != 0)
					{
						s = s + " reshaped = " + v.isReshaped();
					}
					if ((flags & OutputCoords) != 0)
					{
						s = s + " x = " + v.getLeft() + " y = " + v.getTop();
					}
					if (v.getContainingNode() != null)
					{
						s = s + " (inner)";
					}
					reporter.outputString(s);
					// The edge lines below name their end vertices by this number, so vertices
					// must be dumped before edges.
					v.tempInt = i;
				}
			}
			if (edgesArray != null)
			{
				for (int i = 0; i < edgesArray.Count; i++)
				{
					Edge e = (Edge) edgesArray[i];
					int fr = e.vertex1.tempInt;
					int to_Renamed = e.vertex2.tempInt;
					System.String s = "link " + i + " : from " + fr + " to " + to_Renamed + " vertical = " + e.isVertical();
					if ((flags & OutputSelected) != 0)
					{
						s = s + " selected = " + e.isSelected();
					}
					if ((flags & OutputCoords) != 0)
					{
						for (int j = 0; j < e.getPointCount(); j++)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p = e.getPointAt(j);
							s = s + " " + p.x + " " + p.y;
						}
					}
					reporter.outputString(s);
					if ((flags & SkipIcons) == 0)
					{
						for (int j = 0; j < e.getIconCount(); j++)
						{
							Icon icon = e.getIconAt(j);
							System.String horPosName;
							// An icon position outside the listed constants throws, after the
							// earlier lines have already been written.
							switch (icon.getHorPos())
							{
								
								case Icon.NearSrcPos: 
									horPosName = "NearSrcPos";
									break;
								
								case Icon.NearDstPos: 
									horPosName = "NearDstPos";
									break;
								
								case Icon.MediumPos: 
									horPosName = "MediumPos";
									break;
								
								default: 
									throw new System.SystemException("SERV001");
								
							}
							System.String vertPosName;
							switch (icon.getVertPos())
							{
								
								case Icon.AboveLeftPos: 
									vertPosName = "AboveLeftPos";
									break;
								
								case Icon.AboveRightPos: 
									vertPosName = "AboveRightPos";
									break;
								
								case Icon.UnderLeftPos: 
									vertPosName = "UnderLeftPos";
									break;
								
								case Icon.UnderRightPos: 
									vertPosName = "UnderRightPos";
									break;
								
								case Icon.AsidePos: 
									vertPosName = "Aside";
									break;
								
								case Icon.OnPos: 
									vertPosName = "OnPos";
									break;
								
								default: 
									throw new System.SystemException("SERV002");
								
							}
							s = "         icon " + j + " : w = " + icon.getWidth() + " h = " + icon.getHeight() + " directed = " + icon.isDirected() + " horPos = " + horPosName + " vertPos = " + vertPosName;
							if ((flags & OutputSelected) != 0)
							{
								s = s + " selected = " + icon.isSelected();
							}
							if ((flags & OutputCoords) != 0)
							{
								s = s + " x = " + icon.getX() + " y = " + icon.getY() + " sin = " + icon.getSin() + " cos = " + icon.getCos();
							}
							reporter.outputString(s);
						}
					}
				}
			}
			reporter.close();
		}
		/// <summary>
		/// Service holds only constants and static methods, so the copy carries no state.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public new virtual System.Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
		
		[System.Diagnostics.DebuggerStepThrough()]
		public override System.String ToString()
		{
			System.String r = this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
			return r;
		}
	}
}
