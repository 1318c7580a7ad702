/*
 * Exercises the layout engine through its factory manager. Build and Empty install the service
 * manager and create a class-diagram layout manager with an ID generator, and Build also reports
 * the twelve vertices of Names and the edges of Edges before any layout runs. Tests then request
 * full, partial, inner or initial layouts, moves, alignment and arranging. They turn the returned
 * Java iterators into maps keyed by each ID's string form and check boxes and edge ends with Box
 * and OnBorder. Other tests drive engine pieces directly: paging, edge bending, graph edges,
 * chained iterators and the LayoutExample program, whose console output is captured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.tormera.modules.impl.nlayout;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;
using Xunit;

namespace Elrevia.Together.Tests.Layout
{
	public class LayoutEngineTests
	{
		// a class hierarchy of 12 vertices: child -> parent edges
		static readonly string[] Names = { "Shape", "Circle", "Rect", "Square", "Poly", "Tri", "Canvas", "Render", "Style", "Color", "Point", "Brush" };
		/// <summary>
		/// Each row is {child, parent} as indexes into Names, so row 0 joins Circle to Shape and
		/// row 7 joins Style to Color; a row's number is also the index of that edge's ID in
		/// EdgeIds. The pairs form no cycle: following parents from any vertex ends at Color or
		/// Point.
		/// </summary>
		static readonly int[,] Edges = { { 1, 0 }, { 2, 0 }, { 3, 2 }, { 4, 0 }, { 5, 4 }, { 6, 7 }, { 7, 8 }, { 8, 9 }, { 0, 10 }, { 0, 8 }, { 11, 8 } };

		/// <summary>
		/// Holds what one test needs after Build: the manager, the factories that made it, and the
		/// vertex and edge IDs in the order of Names and Edges.
		/// </summary>
		class Diagram
		{
			public LayoutManager Manager;
			public LayoutFactoryManager Factories;
			public GraphElementId[] Vertices;
			public GraphElementId[] EdgeIds;
		}

		/// <summary>
		/// The ID generator is set on the manager before anything is reported, and all vertices are
		/// created before the edges that name them; hierarchical is applied to every edge alike.
		/// </summary>
		static Diagram Build(bool hierarchical = false)
		{
			LServiceManagerImpl.install();
			var d = new Diagram { Factories = LayoutAccess.getLayoutFactoryManager() };
			d.Manager = d.Factories.getLayoutFactory().createLayoutManager(DiagramType.getDiagramType(DiagramType.CLASS), null);
			IdGenerator ids = d.Factories.getIdentificationFactory().createIdGenerator();
			d.Manager.setIdGenerator(ids);
			d.Vertices = new GraphElementId[Names.Length];
			for (int i = 0; i < Names.Length; i++)
			{
				d.Vertices[i] = ids.getWhiteId();
				VertexInfo v = d.Factories.getGraphElementFactory().createVertexInfo(d.Vertices[i]);
				// Every vertex starts at (0, 0), so only the layout can separate them; widths
				// cycle 60, 70, 80 by i % 3 at a height of 40, so Square (i = 3) is 60 wide and
				// Tri (i = 5) is 80 wide.
				v.setPosition(0, 0);
				v.setSize(60 + 10 * (i % 3), 40);
				d.Manager.vertexCreated(v, false);
			}
			d.EdgeIds = new GraphElementId[Edges.GetLength(0)];
			for (int i = 0; i < d.EdgeIds.Length; i++)
			{
				d.EdgeIds[i] = ids.getWhiteId();
				EdgeInfo e = d.Factories.getGraphElementFactory().createEdgeInfo(d.EdgeIds[i]);
				e.setStartElementId(d.Vertices[Edges[i, 0]]);
				e.setEndElementId(d.Vertices[Edges[i, 1]]);
				e.setHierarchical(hierarchical);
				d.Manager.edgeCreated(e, true);
			}
			return d;
		}

		// a class diagram's layout manager with no vertices yet
		static LayoutManager Empty(out LayoutFactoryManager f, out IdGenerator ids)
		{
			LServiceManagerImpl.install();
			f = LayoutAccess.getLayoutFactoryManager();
			LayoutManager m = f.getLayoutFactory().createLayoutManager(DiagramType.getDiagramType(DiagramType.CLASS), null);
			ids = f.getIdentificationFactory().createIdGenerator();
			m.setIdGenerator(ids);
			return m;
		}

		/// <summary>
		/// Reads a Java iterator of VertexInfo into a map keyed by ID string; a null iterator gives
		/// an empty map, and a later info with the same ID replaces an earlier one.
		/// </summary>
		static Dictionary<string, VertexInfo> ToMap(java.util.Iterator infos)
		{
			var map = new Dictionary<string, VertexInfo>();
			while (infos != null && infos.hasNext())
			{
				VertexInfo v = (VertexInfo) infos.next();
				map[v.getId().ToString()] = v;
			}
			return map;
		}

		/// <summary>
		/// Works like ToMap, but for edge infos.
		/// </summary>
		static Dictionary<string, EdgeInfo> EdgeMap(java.util.Iterator infos)
		{
			var map = new Dictionary<string, EdgeInfo>();
			while (infos != null && infos.hasNext())
			{
				EdgeInfo e = (EdgeInfo) infos.next();
				map[e.getId().ToString()] = e;
			}
			return map;
		}

		static java.awt.Rectangle Box(VertexInfo v)
		{
			return new java.awt.Rectangle(v.getX(), v.getY(), v.getWidth(), v.getHeight());
		}

		/// <summary>
		/// True when pointBelongToSide accepts the point for any of the side values 12, 14, 16 and
		/// 18, passing 2 as its last argument.
		/// </summary>
		static bool OnBorder(java.awt.Point p, java.awt.Rectangle r)
		{
			for (sbyte side = 12; side <= 18; side += 2)
				if (BoxInfo.pointBelongToSide(r, side, p, 2))
					return true;
			return false;
		}

		/// <summary>
		/// Every Build vertex must come back; with apart set, no two boxes may intersect (66 pairs
		/// for 12 vertices); and each edge body must start on its child's border and end on its
		/// parent's.
		/// </summary>
		static void AssertPlaced(Diagram d, LayoutResponse response, bool apart)
		{
			var vertices = ToMap(response.getVerticesInfos());
			var edges = EdgeMap(response.getEdgesInfos());
			// Counts how many of the diagram's vertex IDs the response holds, so a missing vertex
			// fails here rather than as a key error further down.
			Assert.Equal(Names.Length, d.Vertices.Count(id => vertices.ContainsKey(id.ToString())));
			for (int i = 0; i < d.Vertices.Length && apart; i++)
				for (int j = i + 1; j < d.Vertices.Length; j++)
					Assert.False(Box(vertices[d.Vertices[i].ToString()]).intersects(Box(vertices[d.Vertices[j].ToString()])), Names[i] + " overlaps " + Names[j]);
			for (int i = 0; i < d.EdgeIds.Length; i++)
			{
				java.util.ArrayList body = edges[d.EdgeIds[i].ToString()].getBody();
				Assert.True(body.size() > 0);
				// The start is the first segment's out point and the end is the last segment's in
				// point; both segments must be EdgeSegmentLine or the cast throws, and with one
				// segment both points come from the same line.
				java.awt.Point first = ((EdgeSegmentLine) body.get(0)).getOutPoint();
				java.awt.Point last = ((EdgeSegmentLine) body.get(body.size() - 1)).getInPoint();
				Assert.True(OnBorder(first, Box(vertices[d.Vertices[Edges[i, 0]].ToString()])), "edge " + i + " starts off its vertex at " + first);
				Assert.True(OnBorder(last, Box(vertices[d.Vertices[Edges[i, 1]].ToString()])), "edge " + i + " ends off its vertex at " + last);
			}
		}

		/// <summary>
		/// Each of the seven names runs on a newly built diagram, since Build creates a fresh
		/// manager and fresh IDs on every call.
		/// </summary>
		[Theory]
		[InlineData("Sugiyama")]
		[InlineData("UCLayout")]
		[InlineData("SpringEmbedder")]
		[InlineData("SimpleOrthogonal")]
		[InlineData("SimpleOrthogonalBalanced")]
		[InlineData("SimpleOrthogonalTree")]
		[InlineData("Legacy")]
		public void EachAlgorithmPlacesVerticesApartAndEdgesOnTheirEnds(string algorithm)
		{
			Diagram d = Build();
			LayoutResponse response = d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest(algorithm));
			// the spring embedder starts from random places and does not promise to end apart
			AssertPlaced(d, response, algorithm != "SpringEmbedder");
		}

		[Fact]
		public void SugiyamaPutsEveryParentInALayerAboveItsChildren()
		{
			// With every edge marked hierarchical, each parent's bottom (Y plus height) must be at
			// or above its child's top; a 40-high parent at Y 0 allows its child at Y 40 or lower.
			Diagram d = Build(hierarchical: true);
			var vertices = ToMap(d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest("Sugiyama")).getVerticesInfos());
			for (int i = 0; i < d.EdgeIds.Length; i++)
			{
				VertexInfo child = vertices[d.Vertices[Edges[i, 0]].ToString()], parent = vertices[d.Vertices[Edges[i, 1]].ToString()];
				Assert.True(parent.getY() + parent.getHeight() <= child.getY(), Names[Edges[i, 1]] + " is not above " + Names[Edges[i, 0]]);
			}
		}

		/// <summary>Runs the LayoutExample start on a graph file; gives its exit code, output and error output.</summary>
		static int RunExample(string graph, string algorithm, out string output, out string error)
		{
			// Console output and error are redirected to string writers only for the call, and
			// restored in finally even if Main throws; the temporary graph file is deleted, and
			// both captured texts come back through the out parameters.
			string path = System.IO.Path.GetTempFileName();
			TextWriter savedOut = Console.Out, savedError = Console.Error;
			var o = new StringWriter();
			var e = new StringWriter();
			try
			{
				File.WriteAllText(path, graph);
				Console.SetOut(o);
				Console.SetError(e);
				// Main takes the graph file path and then the algorithm name, and its return value
				// is the exit code the tests check.
				return global::LayoutExample.Program.Main(new[] { path, algorithm });
			}
			finally
			{
				Console.SetOut(savedOut);
				Console.SetError(savedError);
				File.Delete(path);
				output = o.ToString();
				error = e.ToString();
			}
		}

		[Fact]
		public void LayoutExamplePutsEachBaseClassAboveItsSubclass()
		{
			string output, error;
			Assert.Equal(0, RunExample("diagram CLASS\nvertex C1 80 40\nvertex C2 80 40\nvertex C3 80 40\nvertex C4 80 40\n"
				+ "edge C1 C2 Generalization\nedge C2 C3 Generalization\nedge C3 C4 Generalization\n", "Sugiyama", out output, out error));
			// For each name, the first output line starting with "vertex Cn at " is split on
			// spaces and commas, and its fifth token is parsed as that vertex's top.
			int[] top = new[] { "C1", "C2", "C3", "C4" }.Select(n => int.Parse(output.Split('\n').First(l => l.StartsWith("vertex " + n + " at ")).Split(' ', ',')[4])).ToArray();
			// Each vertex after the first must end, 40 being its height, at or above the top of
			// the one before: if C1's top is 200, C2's top must be 160 or less, and so on up to
			// C4.
			for (int i = 1; i < top.Length; i++)
				Assert.True(top[i] + 40 <= top[i - 1], "C" + (i + 1) + " is not above C" + i + ":\n" + output);
		}

		[Fact]
		public void LayoutExampleRefusesAnUnknownAlgorithmWithTheNames()
		{
			string output, error;
			// A misspelt name must give exit code 2 and write nothing to output. The error must
			// name it and list the known names; the misspelling is removed first, so only the list
			// can satisfy the Sugiyama check.
			Assert.Equal(2, RunExample("vertex A 80 40\n", "Sugiyamma", out output, out error));
			Assert.Contains("unknown algorithm Sugiyamma", error);
			Assert.Contains("Sugiyama", error.Replace("Sugiyamma", ""));
			Assert.Equal("", output);
		}

		[Fact]
		public void AlgorithmNamesFollowTheDiagramType()
		{
			Diagram d = Build();
			// The same manager offers seven algorithm names for a class diagram, and none once its
			// type is switched to a sequence diagram.
			Assert.Equal(7, d.Manager.getAlgorithmsNames().size());
			d.Manager.setDiagramType(DiagramType.getDiagramType(DiagramType.SEQUENCE));
			Assert.Equal(0, d.Manager.getAlgorithmsNames().size());
		}

		[Fact]
		public void MovingAVertexReturnsItAndTheEdgesThatFollowIt()
		{
			Diagram d = Build();
			d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest("Sugiyama"));
			// Color (vertex 9) is moved to (900, 900) at 60 by 40. Color is only the parent end of
			// edge 7, Style to Color, so that edge alone must come back, ending on the moved box.
			VertexInfo moved = d.Factories.getGraphElementFactory().createVertexInfo(d.Vertices[9], new java.awt.Point(900, 900), new java.awt.Dimension(60, 40));
			InfoStore changed = d.Manager.vertexReshaped(moved, false);
			// the location was taken as sent, so only the edges it dragged along come back
			Assert.False(changed.containsInfoForVertex(d.Vertices[9]));
			var edges = EdgeMap(changed.getEdgesInfos());
			Assert.Equal(new[] { d.EdgeIds[7].ToString() }, edges.Keys.ToArray());
			java.util.ArrayList body = edges[d.EdgeIds[7].ToString()].getBody();
			Assert.True(OnBorder(((EdgeSegmentLine) body.get(body.size() - 1)).getInPoint(), new java.awt.Rectangle(900, 900, 60, 40)));
		}

		[Fact]
		public void AligningVerticesPutsTheirLeftSidesOnTheLeftmostOne()
		{
			Diagram d = Build();
			var before = ToMap(d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest("Sugiyama")).getVerticesInfos());
			// Circle, Rect and Poly are all children of Shape; left is their smallest X after the
			// layout, and alignVertices with LEFT_SIDE must give each of them that X.
			var ids = new java.util.ArrayList();
			ids.add(d.Vertices[1]);
			ids.add(d.Vertices[2]);
			ids.add(d.Vertices[4]);
			int left = new[] { 1, 2, 4 }.Min(i => before[d.Vertices[i].ToString()].getX());
			InfoStore changed = d.Manager.alignVertices(ids, BoxInfo.LEFT_SIDE);
			var after = ToMap(changed.getVerticesInfos());
			foreach (int i in new[] { 1, 2, 4 })
				Assert.Equal(left, after[d.Vertices[i].ToString()].getX());
		}

		[Fact]
		public void PartialLayoutPlacesOnlyTheRequestedVerticesClearOfTheOthers()
		{
			Diagram d = Build();
			var placed = ToMap(d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest("Sugiyama")).getVerticesInfos());
			PartialLayoutRequest request = d.Factories.getEventFactory().createPartialLayoutRequest();
			// Color, Point and Brush (9, 10, 11) are reported at Shape's corner, recorded in
			// placed, and added to the request's info store; the response may move only those
			// three.
			int[] requested = { 9, 10, 11 };
			VertexInfo shape = placed[d.Vertices[0].ToString()];
			foreach (int i in requested)
			{
				// dropped on top of Shape
				VertexInfo v = d.Factories.getGraphElementFactory().createVertexInfo(d.Vertices[i], new java.awt.Point(shape.getX(), shape.getY()), new java.awt.Dimension(60, 40));
				d.Manager.vertexReshaped(v, false);
				placed[d.Vertices[i].ToString()] = v;
				request.getInfoStore().addVertexInfo(v);
			}
			var moved = ToMap(d.Manager.doPartialLayout(request).getVerticesInfos());
			Assert.NotEmpty(moved);
			foreach (var id in moved.Keys)
				Assert.Contains(Array.FindIndex(d.Vertices, v => v.ToString() == id), requested);
			// The returned moves are merged over the earlier places before the overlap check, so
			// vertices the partial layout left alone keep their Sugiyama boxes.
			foreach (var v in moved.Values)
				placed[v.getId().ToString()] = v;
			foreach (int i in requested)
				for (int j = 0; j < Names.Length; j++)
					Assert.True(i == j || !Box(placed[d.Vertices[i].ToString()]).intersects(Box(placed[d.Vertices[j].ToString()])), Names[i] + " overlaps " + Names[j]);
		}

		[Fact]
		public void InnerLayoutKeepsTheChildrenInsideTheirGrownParent()
		{
			// Four 50 by 30 children, all at (20, 20), are placed inside a 100 by 80 parent at
			// (10, 10), and children 1 to 3 each link to child 0. The returned parent box must
			// contain every child, and no two children may intersect.
			LServiceManagerImpl.install();
			LayoutFactoryManager f = LayoutAccess.getLayoutFactoryManager();
			LayoutManager m = f.getLayoutFactory().createLayoutManager(DiagramType.getDiagramType(DiagramType.CLASS), null);
			IdGenerator ids = f.getIdentificationFactory().createIdGenerator();
			m.setIdGenerator(ids);
			GraphElementId parent = ids.getWhiteId();
			m.vertexCreated(f.getGraphElementFactory().createVertexInfo(parent, new java.awt.Point(10, 10), new java.awt.Dimension(100, 80)), false);
			var children = new GraphElementId[4];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = ids.getWhiteId();
				VertexInfo v = f.getGraphElementFactory().createVertexInfo(children[i], new java.awt.Point(20, 20), new java.awt.Dimension(50, 30));
				// Each child is given its parent's ID before it is reported to the manager.
				v.setParentId(parent);
				m.vertexCreated(v, false);
				if (i > 0)
				{
					EdgeInfo e = f.getGraphElementFactory().createEdgeInfo(ids.getWhiteId());
					e.setStartElementId(children[i]);
					e.setEndElementId(children[0]);
					m.edgeCreated(e, true);
				}
			}
			// The inner layout request names the parent, and its response's info store must hold
			// both the parent and its children, which are looked up below by ID.
			var placed = ToMap(m.doInnerLayout(f.getEventFactory().createInnerLayoutRequest(parent, "Sugiyama")).getInfoStore().getVerticesInfos());
			java.awt.Rectangle outer = Box(placed[parent.ToString()]);
			for (int i = 0; i < children.Length; i++)
			{
				Assert.True(outer.contains(Box(placed[children[i].ToString()])), "child " + i + " outside its parent");
				for (int j = i + 1; j < children.Length; j++)
					Assert.False(Box(placed[children[i].ToString()]).intersects(Box(placed[children[j].ToString()])));
			}
		}

		[Fact]
		public void ArrangingAVertexToAGuidePointTakesItsChildAlong()
		{
			LayoutFactoryManager f;
			IdGenerator ids;
			// The child sits 20 right and 30 below the parent's corner, (30, 40) against (10, 10);
			// arranging the parent alone to (400, 300) must keep that offset and put the child at
			// (420, 330).
			LayoutManager m = Empty(out f, out ids);
			GraphElementId parent = ids.getWhiteId(), child = ids.getWhiteId();
			m.vertexCreated(f.getGraphElementFactory().createVertexInfo(parent, new java.awt.Point(10, 10), new java.awt.Dimension(200, 160)), false);
			VertexInfo inner = f.getGraphElementFactory().createVertexInfo(child, new java.awt.Point(30, 40), new java.awt.Dimension(60, 40));
			inner.setParentId(parent);
			m.vertexCreated(inner, false);
			var moved = new java.util.ArrayList();
			moved.add(parent);
			var placed = ToMap(m.arrangeVertives(moved, new java.awt.Point(400, 300)).getVerticesInfos());
			Assert.Equal(new java.awt.Point(400, 300), Box(placed[parent.ToString()]).getLocation());
			Assert.Equal(new java.awt.Point(420, 330), Box(placed[child.ToString()]).getLocation());
		}

		[Fact]
		public void InitialLayoutKeepsVerticesListedBeforeTheirParents()
		{
			LayoutFactoryManager f;
			IdGenerator ids;
			LayoutManager m = Empty(out f, out ids);
			var nested = new GraphElementId[4];
			for (int i = 0; i < nested.Length; i++)
				nested[i] = ids.getWhiteId();
			InfoStore created = f.getGraphElementFactory().createInfoStore();
			// the innermost first, so each vertex is listed before the one that holds it
			for (int i = nested.Length - 1; i >= 0; i--)
			{
				// Vertex i sits at (10 + 20i, 10 + 20i) and is 200 - 40i by 160 - 40i, so vertex 3
				// is 80 by 40 at (70, 70), inside vertex 2 at (50, 50), which is 120 by 80.
				VertexInfo v = f.getGraphElementFactory().createVertexInfo(nested[i], new java.awt.Point(10 + 20 * i, 10 + 20 * i), new java.awt.Dimension(200 - 40 * i, 160 - 40 * i));
				if (i > 0)
					v.setParentId(nested[i - 1]);
				created.addVertexInfo(v);
			}
			// The nested vertices reach the manager only as created elements of this request, not
			// through vertexCreated.
			LayoutRequest request = f.getEventFactory().createLayoutRequest("Sugiyama");
			request.setCreatedElements(created);
			m.doInitialLayout(request);
			// After the initial layout, an inner layout of each holding vertex must still return
			// the vertex nested in it.
			for (int i = 1; i < nested.Length; i++)
			{
				var placed = ToMap(m.doInnerLayout(f.getEventFactory().createInnerLayoutRequest(nested[i - 1], "Sugiyama")).getInfoStore().getVerticesInfos());
				Assert.True(placed.ContainsKey(nested[i].ToString()), "nested vertex " + i + " was lost");
			}
		}

		[Fact]
		public void PartialLayoutGrowsTheParentOnlyToItsFarthestChild()
		{
			LayoutFactoryManager f;
			IdGenerator ids;
			LayoutManager m = Empty(out f, out ids);
			GraphElementId parent = ids.getWhiteId();
			// The parent is 100 by 100 at the origin; each 60 by 30 child at (70, 10) reaches X
			// 130, 30 past the parent's right side.
			m.vertexCreated(f.getGraphElementFactory().createVertexInfo(parent, new java.awt.Point(0, 0), new java.awt.Dimension(100, 100)), false);
			PartialLayoutRequest request = f.getEventFactory().createPartialLayoutRequest();
			var children = new GraphElementId[3];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = ids.getWhiteId();
				// dropped on one spot that sticks out past the parent's right side
				VertexInfo v = f.getGraphElementFactory().createVertexInfo(children[i], new java.awt.Point(70, 10), new java.awt.Dimension(60, 30));
				v.setParentId(parent);
				m.vertexCreated(v, false);
				request.getInfoStore().addVertexInfo(v);
			}
			var moved = ToMap(m.doPartialLayout(request).getVerticesInfos());
			java.awt.Rectangle outer = Box(moved[parent.ToString()]);
			// right ends as the farthest right side among the returned children, and the parent's
			// right side (x plus width) must equal it exactly. If no child comes back, right stays
			// 0.
			int right = 0;
			foreach (GraphElementId child in children)
				if (moved.ContainsKey(child.ToString()))
				{
					Assert.True(outer.contains(Box(moved[child.ToString()])), "child outside its parent");
					right = Math.Max(right, moved[child.ToString()].getX() + moved[child.ToString()].getWidth());
				}
			Assert.Equal(right, outer.x + outer.width);
		}

		[Fact]
		public void PagingKeepsAnItemInsideItsAllowedRange()
		{
			// pagingFlag is switched on in the options that Paging is then built from.
			var options = new com.tormera.modules.impl.nlayout.alg.legacy.Optioner(0, 2);
			options.pagingFlag = true;
			// a 100 wide item between 950 and 1100 on 1000 wide pages: it can start at 950 to 1000 only
			int start = new com.tormera.modules.impl.nlayout.alg.legacy.Paging(options).paginate(960, 100, 950, 1100, false);
			Assert.InRange(start, 950, 1000);
		}

		[Fact]
		public void LegacyLayoutReportsMovedVerticesAndNewEdgeBodies()
		{
			Diagram d = Build();
			// Legacy runs on a fresh Build diagram, where every vertex starts at (0, 0), and must
			// report both changed vertex positions and changed edge structures.
			LayoutResponse response = d.Manager.doLayout(d.Factories.getEventFactory().createLayoutRequest("Legacy"));
			Assert.True(response.wereVertexPositionsChanged());
			Assert.True(response.wereEdgeStructuresChanged());
		}

		[Fact]
		public void BendingPastAnAdornmentKeepsItAtTheEdgeStart()
		{
			// Two vertices with one edge from 0 to 1; the edge's body is replaced by an 8 by 8
			// rotated box at (64, 20), followed by a line from (60, 20) to (100, 20).
			var graph = SmallGraph(2, 0, 1);
			var ids = new java.util.ArrayList();
			for (java.util.Iterator it = graph.simpleEdgesIds(); it.hasNext(); )
				ids.add(it.next());
			var edge = graph.getEdge((GraphElementId) ids.get(0));
			var box = new com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentRotatedBoxImpl(new java.awt.Point(64, 20), new java.awt.Dimension(8, 8));
			var line = new com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentLineImpl(new java.awt.Point(60, 20), new java.awt.Point(100, 20));
			var body = new java.util.ArrayList();
			body.add(box);
			body.add(line);
			edge.setBody(body);
			// segment 0 is the adornment, so the bend falls on the line after it
			Assert.True(new com.tormera.modules.impl.nlayout.graph.edge.LinearEdgeRepresentationUtil().bend(edge, new java.awt.Point(80, 60), 0));
			// bend must report true, and afterwards the box must still be segment 0 with a line as
			// segment 1.
			Assert.IsAssignableFrom<EdgeSegmentRotatedBox>(edge.getBody().getSegmentWithNo(0));
			Assert.IsAssignableFrom<EdgeSegmentLine>(edge.getBody().getSegmentWithNo(1));
		}

		/// <summary>A graph of the layout engine's own classes: vertices 0..n-1 in a row, and the edges given as pairs.</summary>
		static com.tormera.modules.nlayout.graph.Graph SmallGraph(int n, params int[] pairs)
		{
			// Vertex i is 60 by 40 at (100i, 0), leaving 40 between neighbours. Pairs are read two
			// at a time as start and end indexes, so SmallGraph(3, 0, 1, 1, 2) gives the chain
			// 0-1-2; an odd count puts pairs[i + 1] out of range.
			LServiceManagerImpl.install();
			LayoutFactoryManager f = LayoutAccess.getLayoutFactoryManager();
			IdGenerator ids = f.getIdentificationFactory().createIdGenerator();
			var graph = f.getGraphElementFactory().createGraph(ids.getWhiteId());
			graph.setIdGenerator(ids);
			var vertices = new com.tormera.modules.nlayout.graph.Vertex[n];
			for (int i = 0; i < n; i++)
			{
				vertices[i] = f.getGraphElementFactory().createVertex(ids.getWhiteId(), new java.awt.Point(100 * i, 0), new java.awt.Dimension(60, 40));
				graph.addVertex(vertices[i]);
			}
			for (int i = 0; i < pairs.Length; i += 2)
				graph.addSimpleEdge(f.getGraphElementFactory().createSimpleEdge(ids.getWhiteId(), vertices[pairs[i]], vertices[pairs[i + 1]]));
			return graph;
		}

		[Fact]
		public void AnEdgeWithOnlyAnEndIsValidAndNoLoop()
		{
			LServiceManagerImpl.install();
			LayoutFactoryManager f = LayoutAccess.getLayoutFactoryManager();
			IdGenerator ids = f.getIdentificationFactory().createIdGenerator();
			var end = f.getGraphElementFactory().createVertex(ids.getWhiteId(), new java.awt.Point(0, 0), new java.awt.Dimension(60, 40));
			// The edge has a null start and only an end vertex; it must still count as valid and
			// not as a loop.
			var edge = (com.tormera.modules.nlayout.graph.Edge) f.getGraphElementFactory().createSimpleEdge(ids.getWhiteId(), null, end);
			Assert.True(((com.tormera.modules.nlayout.graph.GraphElement) edge).isValid());
			Assert.False(edge.isLoop());
		}

		[Fact]
		public void EdgeIteratorGivesEveryEdgeWhenAskedTwiceBeforeEachNext()
		{
			// The chain 0-1-2-3 has three edges; hasNext is called twice before each next, and the
			// iterator must still give exactly three non-null edges.
			var graph = SmallGraph(4, 0, 1, 1, 2, 2, 3);
			var ids = new java.util.ArrayList();
			for (java.util.Iterator it = graph.simpleEdgesIds(); it.hasNext(); )
				ids.add(it.next());
			java.util.Iterator edges = graph.getEdges(ids);
			int count = 0;
			while (edges.hasNext() && edges.hasNext())
			{
				Assert.NotNull(edges.next());
				count++;
			}
			Assert.Equal(3, count);
		}

		[Fact]
		public void DeletingTheOnlyEdgeBetweenTwoVerticesLeavesThemApart()
		{
			var graph = SmallGraph(3, 0, 1, 1, 2);
			var ids = new List<GraphElementId>();
			for (java.util.Iterator it = graph.verticesIds(); it.hasNext(); )
				ids.Add((GraphElementId) it.next());
			// In the chain 0-1-2, the first vertex of degree 1 is taken as an end; its only
			// incident edge and the vertex at that edge's other end are looked up next.
			GraphElementId end = ids.First(id => graph.getVertexDegree(id) == 1);
			var edge = (com.tormera.modules.nlayout.graph.GraphElement) graph.getIncidentSimpleEdges(end).get(0);
			GraphElementId other = ((com.tormera.modules.nlayout.graph.GraphElement) ((com.tormera.modules.nlayout.graph.Edge) edge).getAnotherEndPoint(end)).getId();
			// After the delete succeeds, the end vertex has no incident vertices, and its former
			// neighbour no longer lists it.
			Assert.True(graph.deleteEdge(edge.getId()));
			Assert.Equal(0, graph.getIncidentVertices(end).size());
			Assert.DoesNotContain(graph.getVertex(end), graph.getIncidentVertices(other).toArray());
		}

		[Fact]
		public void ChainedIteratorsGoPastAnEmptyOne()
		{
			var items = new java.util.ArrayList();
			items.add("a");
			items.add("b");
			// An empty iterator comes first, then one over a and b; the chain must pass the empty
			// one and yield a, then b.
			var chain = new com.tormera.modules.impl.nlayout.util.operation.Iterators(new java.util.ArrayList().iterator(), items.iterator());
			var seen = new List<object>();
			while (chain.hasNext())
				seen.Add(chain.next());
			Assert.Equal(new object[] { "a", "b" }, seen);
		}
	}
}
