/*
 * Reads a small text description of a graph, lays it out with the layout engine and prints where
 * each vertex went and the route of each edge. Main reads the file lines twice: the first pass
 * only picks the diagram type, taken from the last two-field diagram line, and the second creates
 * vertices and edges in file order and hands each one to the layout manager. Ids come from the
 * generator that the manager was given, and after doLayout the results are matched back to the
 * file's names through the string form of those ids. The exit code is 0 on success, 1 when the
 * layout returns no vertices, and 2 for bad arguments, an unknown type or an unknown algorithm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;

namespace LayoutExample
{
	/// <summary>
	/// Lays out a graph read from a text file and prints where everything went.
	/// File lines: "diagram TYPE" (CLASS, ACTIVITY, STATE, ...; CLASS when absent), "vertex NAME WIDTH HEIGHT"
	/// and "edge FROM TO [LINK]"; a Generalization or Implementation link is a parent-child edge, as the
	/// platform's diagram layout hands it to the engine. '#' starts a comment.
	/// Usage: LayoutExample FILE [ALGORITHM]   (no algorithm: the best one for the diagram type)
	/// </summary>
	public static class Program
	{
		/// <summary>The diagram types an algorithm of the engine lays out.</summary>
		private const string Known = "ACTIVITY CLASS COLLABORATION COMPONENT DEPLOYMENT STATE USECASE";

		public static int Main(string[] args)
		{
			// A missing file argument or a path that does not exist ends the run with code 2
			// before anything is installed.
			if (args.Length < 1 || !File.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: LayoutExample FILE [ALGORITHM]");
				return 2;
			}
			// The module's service manager is installed before the factory manager is fetched;
			// install keeps a manager that is already set.
			com.tormera.modules.impl.nlayout.LServiceManagerImpl.install();
			LayoutFactoryManager factories = LayoutAccess.getLayoutFactoryManager();
			string[] lines = File.ReadAllLines(args[0]);
			string typeName = DiagramType.CLASS_NAME;
			foreach (string raw in lines)
			{
				// Text after the first '#' is dropped, and splitting on a null separator array
				// splits on whitespace, so "diagram  STATE # x" gives two fields.
				string[] f = raw.Split('#')[0].Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 2 && f[0] == "diagram")
					typeName = f[1];
			}
			sbyte type = DiagramType.getTypeForName(typeName);
			// A name that getTypeForName does not map to a valid type stops the run here, before
			// any manager is made.
			if (!DiagramType.typeIsValid(type))
			{
				Console.Error.WriteLine("unknown diagram type " + typeName + "; known: " + Known);
				return 2;
			}
			LayoutManager manager = factories.getLayoutFactory().createLayoutManager(DiagramType.getDiagramType(type), null);
			string algorithm = args.Length > 1 ? args[1] : null;
			// An empty algorithm list and a name that is not in the list both end the run with
			// code 2; a null name goes on to the request unchanged.
			java.util.List algorithms = manager.getAlgorithmsNames();
			if (algorithms.isEmpty())
			{
				Console.Error.WriteLine("no layout algorithm for diagram type " + typeName + "; known: " + Known);
				return 2;
			}
			if (algorithm != null && !algorithms.contains(algorithm))
			{
				Console.Error.WriteLine("unknown algorithm " + algorithm + "; known: " + algorithms);
				return 2;
			}
			IdGenerator ids = factories.getIdentificationFactory().createIdGenerator();
			manager.setIdGenerator(ids);
			GraphElementFactory elements = factories.getGraphElementFactory();

			var vertexIds = new Dictionary<string, GraphElementId>();
			var names = new Dictionary<string, string>();
			var edgeNames = new List<KeyValuePair<GraphElementId, string>>();
			foreach (string raw in lines)
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
					continue;
				string[] f = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
				if (f[0] == "diagram" && f.Length == 2)
					continue;
				if (f[0] == "vertex" && f.Length == 4)
				{
					GraphElementId id = ids.getWhiteId();
					VertexInfo info = elements.createVertexInfo(id);
					// Every vertex starts at 0,0 and only its size comes from the file; a width or
					// height that is not a number makes int.Parse throw.
					info.setPosition(0, 0);
					info.setSize(int.Parse(f[2]), int.Parse(f[3]));
					manager.vertexCreated(info, false);
					// A repeated vertex name still creates a second vertex, but edges that come
					// after it refer to the newest vertex under that name.
					vertexIds[f[1]] = id;
					names[id.ToString()] = f[1];
				}
				else if (f[0] == "edge" && (f.Length == 3 || f.Length == 4) && vertexIds.ContainsKey(f[1]) && vertexIds.ContainsKey(f[2]))
				{
					GraphElementId id = ids.getWhiteId();
					EdgeInfo info = elements.createEdgeInfo(id);
					info.setStartElementId(vertexIds[f[1]]);
					info.setEndElementId(vertexIds[f[2]]);
					info.setHierarchical(f.Length == 4 && (f[3] == "Generalization" || f[3] == "Implementation"));
					manager.edgeCreated(info, true);
					edgeNames.Add(new KeyValuePair<GraphElementId, string>(id, f[1] + " -> " + f[2]));
				}
				else
				{
					Console.Error.WriteLine("skipped: " + raw);
				}
			}

			LayoutRequest request = factories.getEventFactory().createLayoutRequest();
			request.setAlgorithmName(algorithm);
			LayoutResponse response = manager.doLayout(request);
			if (response == null || response.getVerticesInfos() == null)
			{
				Console.Error.WriteLine("layout failed");
				return 1;
			}
			java.util.Iterator vertices = response.getVerticesInfos();
			while (vertices.hasNext())
			{
				VertexInfo v = (VertexInfo) vertices.next();
				string name;
				// Vertices in the response whose id was not created from the file are not printed.
				if (names.TryGetValue(v.getId().ToString(), out name))
					Console.WriteLine("vertex {0} at {1},{2} size {3}x{4}", name, v.getX(), v.getY(), v.getWidth(), v.getHeight());
			}
			// Edge results are keyed by id string so that each file edge can look up its own
			// route, and the edges print in file order.
			var edgeBodies = new Dictionary<string, EdgeInfo>();
			java.util.Iterator edges = response.getEdgesInfos();
			while (edges.hasNext())
			{
				EdgeInfo e = (EdgeInfo) edges.next();
				edgeBodies[e.getId().ToString()] = e;
			}
			foreach (var edge in edgeNames)
			{
				EdgeInfo e;
				// An edge that is missing from the response, or whose body is null or empty, is
				// printed as having no route.
				if (!edgeBodies.TryGetValue(edge.Key.ToString(), out e) || e.getBody() == null || e.getBody().size() == 0)
				{
					Console.WriteLine("edge {0}: no route", edge.Value);
					continue;
				}
				java.util.ArrayList body = e.getBody();
				var points = new List<string>();
				// The route is the first segment's out point followed by the in point of every
				// segment, so two segments give three points.
				java.awt.Point start = ((EdgeSegmentLine) body.get(0)).getOutPoint();
				points.Add(start.x + "," + start.y);
				for (int i = 0; i < body.size(); i++)
				{
					java.awt.Point p = ((EdgeSegmentLine) body.get(i)).getInPoint();
					points.Add(p.x + "," + p.y);
				}
				Console.WriteLine("edge {0}: {1}", edge.Value, string.Join(" ", points));
			}
			return 0;
		}
	}
}
