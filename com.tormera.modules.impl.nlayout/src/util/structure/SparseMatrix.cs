/*
 * Provides building blocks for a layout module: a sparse matrix of objects, descriptors that rate
 * layout algorithms per diagram type, a keeper that loads those descriptors and picks one, a
 * wrapper that runs one layout, a vertex aligner, an edge builder and lazy access to helper
 * services. Most classes fill their fields on first use and keep them cached from then on. Control
 * runs from AlgorithmWrapper through the keeper to an AlgorithmInfo, whose getInstance supplies
 * the algorithm that performs the layout. That algorithm instance is dropped after each run.
 */
using System;
using System.Collections;

namespace com.tormera.modules.impl.nlayout.util.structure
{

	/// <summary>
	/// Stores objects by (row, column) as a sorted map of rows, each row a sorted map from column
	/// to value, so only cells that were set take space.
	/// </summary>
	public class SparseMatrix
	{
		public SparseMatrix()
		{
			// Row keys are boxed row indexes; each value is the row's own TreeMap of column to
			// object.
			lines = new java.util.TreeMap();
		}

		/// <summary>
		/// Returns null both when the row was never created and when the column is absent in that
		/// row, so a missing cell and a cell stored as null look the same.
		/// </summary>
		public virtual object get(int row, int colomn)
		{
			java.util.TreeMap k = (java.util.TreeMap)lines.get(new java.lang.Integer(row));
			object result;
			if (k == null)
			{
				result = null;
			}
			else
			{
				result = k.get(new java.lang.Integer(colomn));
			}
			return result;
		}

		/// <summary>
		/// Creates the row map on the first put into that row, then stores the value; a row once
		/// created is kept from then on.
		/// </summary>
		public virtual bool put(int row, int colomn, object userObject)
		{
			java.lang.Integer l = new java.lang.Integer(row);
			java.util.TreeMap k = (java.util.TreeMap)lines.get(l);
			if (k == null)
			{
				k = new java.util.TreeMap();
				lines.put(l, k);
			}
			int r;
			// TreeMap.put returns the previous value, so the result is true for a new cell and
			// false when a non-null value is replaced; replacing a stored null also yields true.
			if (k.put(new java.lang.Integer(colomn), userObject) != null)
			{
				r = 0;
			}
			else
			{
				r = 1;
			}
			bool ret = r != 0;
			return ret;
		}

		/// <summary>
		/// Scans the rows and stops at the first one that holds a cell, so a matrix with no rows,
		/// or only empty rows, counts as empty.
		/// </summary>
		public virtual bool isEmpty()
		{
			java.util.Iterator i = lines.keySet().iterator();
			while (i.hasNext())
			{
				if (((java.util.TreeMap)lines.get(i.next())).size() != 0)
				{
					return false;
				}
			}
			return true;
		}

		public override string ToString()
		{
			string result = "";
			return result;
		}

		private java.util.TreeMap lines;
	}

}
namespace com.tormera.modules.impl.nlayout
{
	public partial class AlgorithmInfoImpl : com.tormera.modules.nlayout.AlgorithmInfo
	{
		/// <summary>
		/// Only the service is kept; name and quality stay null until first asked for and are
		/// loaded lazily.
		/// </summary>
		public AlgorithmInfoImpl(com.tormera.modules.nlayout.LService service)
		{
			quality = null;
			name = null;
			service_Renamed_Field = null;
			service_Renamed_Field = service;
		}

		/// <summary>
		/// When there is no service the name stays null, so getName retries this on every call and
		/// returns null.
		/// </summary>
		private void  initData()
		{
			if (service_Renamed_Field != null)
			{
				name = service_Renamed_Field.getLocalisedPropertyValue("algname");
			}
		}

		/// <summary>
		/// Loads the quality table on first use and looks the diagram type up in it; a type with no
		/// entry yields -128, which AlgorithmsKeeperImpl.getBestAlgorithmInfo skips as meaning no
		/// rating.
		/// </summary>
		public virtual sbyte getQuality(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			AlgorithmInfoImpl thisAsLayoutAlgorithmInfo = this;
			if (quality == null)
			{
				thisAsLayoutAlgorithmInfo.initQualityData();
			}
			java.lang.Byte q = (java.lang.Byte)quality.get(diagramType);
			sbyte ret = (q != null)?q.byteValue():(sbyte) - 128;
			return ret;
		}

		/// <summary>
		/// Applicability means only that the quality table has a key for the type, whatever its
		/// value.
		/// </summary>
		public virtual bool isApplicable(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			AlgorithmInfoImpl thisAsLayoutAlgorithmInfo = this;
			if (quality == null)
			{
				thisAsLayoutAlgorithmInfo.initQualityData();
			}
			bool ret = quality.containsKey(diagramType);
			return ret;
		}

		public virtual string getName()
		{
			AlgorithmInfoImpl thisAsLayoutAlgorithmInfo = this;
			if (name == null)
			{
				thisAsLayoutAlgorithmInfo.initData();
			}
			string result = name;
			return result;
		}

		/// <summary>
		/// Each call asks LServiceManager for an instance of the stored service; without a service
		/// it returns null.
		/// </summary>
		public virtual com.tormera.modules.nlayout.algorithm.Algorithm getInstance()
		{
			com.tormera.modules.nlayout.algorithm.Algorithm result = (service_Renamed_Field != null)?(com.tormera.modules.nlayout.algorithm.Algorithm)com.tormera.modules.nlayout.LServiceManager.getServiceInstance(service_Renamed_Field):null;
			return result;
		}

		public override string ToString()
		{
			string result = "";
			return result;
		}

		private java.util.HashMap quality;
		private string name;
		private com.tormera.modules.nlayout.LService service_Renamed_Field;
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Keeps one AlgorithmInfo per registered algorithm service, loaded on first use, and answers
	/// lookups by name or by diagram type from that list.
	/// </summary>
	public class AlgorithmsKeeperImpl : com.tormera.modules.nlayout.AlgorithmsKeeper
	{
		public AlgorithmsKeeperImpl()
		{
			// Both caches start null; every public method that needs infos calls initData first
			// when it is still null.
			infos = null;
			diagramTypeToItsAlgorithmNamesMap = null;
		}

		/// <summary>
		/// Asks the service manager for every service registered for the Algorithm type and wraps
		/// each in an AlgorithmInfo made by the current layout factory, in enumeration order.
		/// </summary>
		private void  initData()
		{
			infos = new java.util.ArrayList();
			java.util.Enumeration enumerator = com.tormera.modules.nlayout.LayoutAccess.getServiceManager().services(java.lang.Class.FromType(typeof(com.tormera.modules.nlayout.algorithm.Algorithm)));
			while (enumerator.hasMoreElements())
			{
				com.tormera.modules.nlayout.AlgorithmInfo it = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().createAlgorithmInfo((com.tormera.modules.nlayout.LService)enumerator.nextElement());
				infos.add(it);
			}
		}

		/// <summary>
		/// Chooses the algorithm with the highest quality for the type, in list order.
		/// </summary>
		public virtual com.tormera.modules.nlayout.AlgorithmInfo getBestAlgorithmInfo(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			AlgorithmsKeeperImpl thisAsLayoutAlgorithmsKeeper = this;
			// A null or wrong diagram type is replaced by the type that DiagramType.getDiagramType
			// returns for 4 before the search.
			if (diagramType == null || diagramType.isWrong())
			{
				diagramType = com.tormera.modules.nlayout.uml.DiagramType.getDiagramType(4);
			}
			if ((object)infos == null)
			{
				thisAsLayoutAlgorithmsKeeper.initData();
			}
			com.tormera.modules.nlayout.AlgorithmInfo info;
			com.tormera.modules.nlayout.AlgorithmInfo result = null;
			sbyte q;
			// Starting at 0 means an algorithm wins only with a strictly positive quality. If none
			// has one, the first algorithm applicable to the type is returned.
			sbyte mq = 0;
			int i;
			// Example: A rated 3, B rated 7, C not applicable (-128): result becomes A as the
			// first applicable, stays A with mq 3, then becomes B with mq 7; C is skipped. Since
			// the test is strictly greater, the earliest of equally rated algorithms wins.
			for (i = 0; i < infos.size(); i++)
			{
				info = (com.tormera.modules.nlayout.AlgorithmInfo)infos.get(i);
				if (result == null && info.isApplicable(diagramType))
				{
					result = info;
				}
				q = info.getQuality(diagramType);
				if (q == (sbyte) - 128)
				{
					continue;
				}
				if (q > mq)
				{
					mq = q;
					result = info;
				}
			}
			com.tormera.modules.nlayout.AlgorithmInfo retResult = result;
			return retResult;
		}

		/// <summary>
		/// Returns the first info whose name equals algorithmName, or null if none does.
		/// </summary>
		public virtual com.tormera.modules.nlayout.AlgorithmInfo getAlgorithmInfo(string algorithmName)
		{
			com.tormera.modules.nlayout.AlgorithmInfo info = null;
			if ((object)infos == null)
			{
				initData();
			}
			int i;
			for (i = 0; i < infos.size(); i++)
			{
				info = (com.tormera.modules.nlayout.AlgorithmInfo)infos.get(i);
				if (info.getName().Equals(algorithmName))
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// The iterator runs over the live list kept by this keeper.
		/// </summary>
		public virtual java.util.Iterator getAlgorithmInfosIterator()
		{
			AlgorithmsKeeperImpl thisAsLayoutAlgorithmsKeeper = this;
			if ((object)infos == null)
			{
				thisAsLayoutAlgorithmsKeeper.initData();
			}
			java.util.Iterator result = infos.iterator();
			return result;
		}

		/// <summary>
		/// Counts the infos loaded from the services, applicable or not to any diagram type.
		/// </summary>
		public virtual int getAlgorithmsAmount()
		{
			AlgorithmsKeeperImpl thisAsLayoutAlgorithmsKeeper = this;
			if ((object)infos == null)
			{
				thisAsLayoutAlgorithmsKeeper.initData();
			}
			int result = infos.size();
			return result;
		}

		public override string ToString()
		{
			string result = "";
			return result;
		}

		/// <summary>
		/// Returns the names of all algorithms applicable to the diagram type, in list order.
		/// </summary>
		public virtual java.util.List getAllAlgorithmsNames(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			AlgorithmsKeeperImpl thisAsLayoutAlgorithmsKeeper = this;
			int i;
			com.tormera.modules.nlayout.AlgorithmInfo info;
			// The name list is built once per diagram type and returned unchanged afterwards, so
			// callers that modify it change the cached copy.
			if ((object)diagramTypeToItsAlgorithmNamesMap == null)
			{
				// The cache map is created on first call; the per-type lists are filled lazily
				// below.
				diagramTypeToItsAlgorithmNamesMap = new java.util.HashMap();
			}
			java.util.List names = (java.util.List)diagramTypeToItsAlgorithmNamesMap.get(diagramType);
			if ((object)names == null)
			{
				names = new java.util.ArrayList();
				if ((object)infos == null)
				{
					thisAsLayoutAlgorithmsKeeper.initData();
				}
				for (i = 0; i < infos.size(); i++)
				{
					info = (com.tormera.modules.nlayout.AlgorithmInfo)infos.get(i);
					if (info.isApplicable(diagramType))
					{
						names.add(info.getName());
					}
				}
				// The list is cached even when empty, so an unknown type is also computed only
				// once.
				diagramTypeToItsAlgorithmNamesMap.put(diagramType, names);
			}
			java.util.List ret = names;
			return ret;
		}

		/// <summary>
		/// Same search as getAlgorithmInfo, but a null name returns null at once without loading
		/// the infos.
		/// </summary>
		public virtual com.tormera.modules.nlayout.AlgorithmInfo getAlgorithmInfoForName(string name)
		{
			AlgorithmsKeeperImpl thisAsLayoutAlgorithmsKeeper = this;
			int i;
			com.tormera.modules.nlayout.AlgorithmInfo info;
			if (name == null)
			{
				return null;
			}
			if ((object)infos == null)
			{
				thisAsLayoutAlgorithmsKeeper.initData();
			}
			for (i = 0; i < infos.size(); i++)
			{
				info = (com.tormera.modules.nlayout.AlgorithmInfo)infos.get(i);
				if (info.getName().Equals(name))
				{
					return info;
				}
			}
			return null;
		}

		private java.util.List infos;
		private java.util.HashMap diagramTypeToItsAlgorithmNamesMap;
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// create algorithm, call to do layout
	/// </summary>
	public class AlgorithmWrapper
	{
		/// <summary>
		/// The diagram type is kept to choose a fallback algorithm when no name, or an unknown one,
		/// is given.
		/// </summary>
		public AlgorithmWrapper(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			algorithm = null;
			this.diagramType = diagramType;
		}

		/// <summary>
		/// Looks up the algorithm by name first and, when the name is null or matches no info,
		/// falls back to the best algorithm for the wrapper's diagram type. Returns true only if an
		/// instance was obtained.
		/// </summary>
		public virtual bool createAlgorithmItself(string algorithmName)
		{
			com.tormera.modules.nlayout.AlgorithmInfo info = null;
			if (algorithmName != null)
			{
				info = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAlgorithmInfoForName(algorithmName);
			}
			if (info == null || algorithmName == null)
			{
				info = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getBestAlgorithmInfo(diagramType);
			}
			// A null info, or an info whose getInstance returns null, leaves algorithm null and
			// makes the result false.
			algorithm = ((info == null)?null:info.getInstance());
			int r;
			if (algorithm == null)
			{
				r = 0;
			}
			else
			{
				r = 1;
			}
			bool ret = r != 0;
			return ret;
		}

		/// <summary>
		/// Runs one layout; an algorithm already created by createAlgorithmItself is used as it is,
		/// so algorithmName is then ignored.
		/// </summary>
		public virtual bool doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response, string algorithmName)
		{
			if (algorithm == null && !createAlgorithmItself(algorithmName))
			{
				return false;
			}
			bool ret = false;
			try
			{
				ret = algorithm.doLayout(request, response);
			}
			finally
			{
				// Cleared in finally, even when doLayout throws, so every later call creates a
				// fresh algorithm instance.
				algorithm = null;
			}
			bool result = ret;
			return result;
		}

		public override string ToString()
		{
			string result = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return result;
		}

		private com.tormera.modules.nlayout.uml.DiagramType diagramType;
		private com.tormera.modules.nlayout.algorithm.Algorithm algorithm;
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary> This class should be used to implement every AlignVertices in some bridge</summary>
	public class AlignVerticesUtil
	{
		/// <summary>
		/// The four side codes compared against alignSide below; BoxInfo checks whether a code is a
		/// valid side and whether it is vertical.
		/// </summary>
		private const sbyte SIDE_TOP = 12;
		private const sbyte SIDE_RIGHT = 14;
		private const sbyte SIDE_BOTTOM = 16;
		private const sbyte SIDE_LEFT = 18;

		public AlignVerticesUtil()
		{
		}

		/// <summary>
		/// Moves every listed vertex so that its chosen side lines up with the farthest such side
		/// among them, and returns the vertices and edges that were changed. Returns null for a
		/// null iterator, a null graph or an invalid side.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.GraphSubset doAlign(java.util.Iterator vertIds, sbyte alignSide, com.tormera.modules.impl.nlayout.graph.GraphImpl parentGraph)
		{
			AlignVerticesUtil thisAsAlygnVerticesUtil = this;

			if (vertIds == null || parentGraph == null || !com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(alignSide))
			{
				return null;
			}
			com.tormera.modules.nlayout.graph.GraphSubset affectedElements = new com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl();
			java.util.HashMap vertIdsToVertices = new java.util.HashMap();
			int result = System.Int32.MinValue;
			java.awt.Point pt = new java.awt.Point(0, 0);
			java.awt.Dimension dim = new java.awt.Dimension(0, 0);
            com.tormera.modules.nlayout.identification.GraphElementId vertexId;
			com.tormera.modules.nlayout.graph.Vertex currentVertex;
			// First pass: resolves ids and finds the common coordinate; the second pass moves the
			// vertices.
			while (vertIds.hasNext())
			{
				vertexId = (com.tormera.modules.nlayout.identification.GraphElementId)vertIds.next();
				if (vertexId == null)
				{
					// Null ids and ids not found in the graph are removed from the caller's own
					// collection through the iterator.
					vertIds.remove();
                    continue;
				}
				currentVertex = parentGraph.getVertex(vertexId);
				if (currentVertex == null)
				{
					vertIds.remove();
					continue;
				}
				// pt and dim are passed in as targets and replaced by the values returned, so one
				// pair serves the whole loop.
				pt = currentVertex.getPositionTo(pt);
				dim = currentVertex.getSizeTo(dim);
				// Keyed by id, so an id listed twice is aligned once.
				vertIdsToVertices.put(vertexId, currentVertex);
				// Int32.MinValue marks that no vertex has been measured yet; with no valid
				// vertices the result keeps that value, no vertex is moved, and an empty subset is
				// returned.
				result = thisAsAlygnVerticesUtil.calculateMostFar(result, System.Int32.MinValue, pt, dim, alignSide);
			}
			java.util.Iterator it = vertIdsToVertices.keySet().iterator();
			while (it.hasNext())
			{
				vertexId = (com.tormera.modules.nlayout.identification.GraphElementId)it.next();
				currentVertex = (com.tormera.modules.nlayout.graph.Vertex)vertIdsToVertices.get(vertexId);
				thisAsAlygnVerticesUtil.moveVertex(currentVertex, parentGraph, alignSide, result, affectedElements);
			}
			return affectedElements;
		}

		/// <summary>
		/// Folds one vertex into the running target: the smallest x or y for left or top, the
		/// largest right or bottom edge otherwise. The first vertex, seen while result equals
		/// startValue, sets the target directly.
		/// </summary>
		private int calculateMostFar(int result, int startValue, java.awt.Point position, java.awt.Dimension dimension, sbyte alignSide)
		{
			int nextCoord;
			if (alignSide == SIDE_LEFT || alignSide == SIDE_TOP)
			{
				nextCoord = ((alignSide != SIDE_TOP)?position.x:position.y);
				if (result == startValue)
				{
					return nextCoord;
				}
				else
				{
					return java.lang.Math.min(nextCoord, result);
				}
			}
			else
			{
				// Any side other than left, top or bottom, including right, uses x plus width.
				nextCoord = ((alignSide != SIDE_BOTTOM)?position.x + dimension.width:position.y + dimension.height);
				if (result == startValue)
				{
					return nextCoord;
				}
				else
				{
					return java.lang.Math.max(nextCoord, result);
				}
			}
		}

		/// <summary>
		/// Places the vertex's aligned side on resultValue. Example for right: right edges 30 (x
		/// 10, width 20) and 60 (x 50, width 10) give 60, so the first vertex gets x 40 and the
		/// second keeps x 50.
		/// </summary>
		private void moveVertex(com.tormera.modules.nlayout.graph.Vertex vertex, com.tormera.modules.impl.nlayout.graph.GraphImpl parentGraph, sbyte alignSide, int resultValue, com.tormera.modules.nlayout.graph.GraphSubset affected)
		{
			int neValue = resultValue;
			// For vertical sides the X coordinate is set; otherwise Y.
			if (com.tormera.modules.nlayout.geometry.BoxInfo.sideIsVertical(alignSide))
			{
				if (alignSide == SIDE_RIGHT)
				{
					neValue -= vertex.getWidth();
				}
				vertex.setX(neValue);
			}
			else
			{
				if (alignSide == SIDE_BOTTOM)
				{
					neValue -= vertex.getHeight();
				}
				vertex.setY(neValue);
			}
			// The edges returned by CascadeUpdater for the moved vertex, and the vertex itself,
			// are added to the affected subset.
			affected.replenish(com.tormera.modules.impl.nlayout.graph.CascadeUpdater.cascadeEdgeUpdate(parentGraph, vertex));
			affected.addTo(vertex, (sbyte) 1);
		}
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Default vertex size and a flag stating that vertices may be resized, shared as constants.
	/// </summary>
	public abstract class CommonLayoutOptions
	{
		public const int DEFAULT_VERTEX_WIDTH = 20;
		public const int DEFAULT_VERTEX_HEIGHT = 30;
		public const bool VERTEX_RESIZE_AVAILABLE = true;
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Compile-time flags that select which areas write trace output, plus helpers for building
	/// separator text.
	/// </summary>
	public class Debug
	{
		public const bool LOG_ERROR = false;
		public const bool LOG_ONE_STRING = false;
		public const bool LOG_LM_SELECTED_REQUEST = false;
		public const bool LOG_LM_SELECTED_RESPONSE = false;
		public const bool LOG_LM_SELECTED_SHOWGRAPH = false;
		public const bool LOG_LM_SELECTED_ERRORS = false;
		public const bool LOG_LM_SELECTED_UPDATE = false;
		public const bool LOG_LM_UPDATE_REQUEST_COMPOSER = false;
		public const bool LOG_LM_LAYOUT = false;
		public const bool LOG_LM_LAYOUT_INNER = false;
		public const bool LOG_LM_LAYOUT_THE_REST = true;
		public const bool LOG_LM_LAYOUT_ARRANGE_VERTICES = false;
		public const bool LOG_LM_PARTIAL_LAYOUT = false;
		public const bool LOG_LM_LAYOUT_TIME_STAMPS = false;
		public const bool LOG_LM_LABELS = false;
		public const bool LOG_LM_VERTEX_SCANNING = false;
		public const bool LOG_LM_CALLS = false;
		public const bool LOG_GRAPH_CASCADE_UPDATE = false;
		public const bool LOG_ORTHOGONAL_E_R_U = false;
		public const bool LOG_LINEAR_E_R_U = false;
		public const bool LOG_LINEAR_E_R_U_BEND = false;
		public const bool LOG_SIMPLE_EDGE_IMPL = false;
		public const bool LOG_MOVE_VERTEX = false;
		public const bool LOG_VERTEX_RESHAPE = false;
		public const bool LOG_GRAPH_CORRECTSHAPE = false;
		public const bool LOG_GRAPHSUBSET = false;
		public const bool LOG_EDGE_CREATION = false;
		public const bool LOG_SEMI_EDGE_CREATION = false;
		public const bool LOG_SEMI_EDGE_PROGERSS = false;
		public const bool LOG_EDGE_BODY_PROGRESS = false;
		public const bool LOG_DEFAULT_EDGE_BODY_CALCULATION = false;
		public const bool LOG_BODY_PREDICTION_UTIL = false;
		public const bool LOG_ROTATED_BOX = false;
		public const bool LOG_ITERATION_ORDER = false;
		public const bool LOG_EDGE_ATTACHER = false;
		public const bool LOG_ADD_EDGES_TO_GRAPH_UTIL = false;
		public const bool LOG_EDGE_HELPER = false;
		public const bool LOG_LSM = false;
		public const bool PRINT_TRACE = true;
		public const string SUPER_SEPARATOR = "*************************************************************";
		public static void  logMe(string info, bool toLogOrNotToLogThatIsTheQuestion)
		{
		}

		/// <summary>
		/// Repeats atom amount times, e.g. ("*", 3) gives "***"; an amount of zero or less gives an
		/// empty string.
		/// </summary>
		public static string getSeparator(string atom, int amount)
		{
			if (amount <= 0)
			{
				return "";
			}
			// The buffer already holds one atom, hence the loop adds amount - 1 more.
			java.lang.StringBuffer sb = new java.lang.StringBuffer(atom);
			int i;
			for (i = 0; i < amount - 1; i++)
			{
				sb.append(atom);
			}
			return sb.ToString();
		}
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Builds edges from EdgeInfo objects against a graph and brings the body of an edge in line
	/// with new info.
	/// </summary>
	public class EdgeHelperImpl : com.tormera.modules.nlayout.EdgeHelper
	{
		/// <summary>
		/// Returns null when the info, the graph or the info's id is null, or when an end cannot be
		/// resolved.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.Edge createEdgeFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo)
		{
			EdgeHelperImpl thisAsEdgeHelper = this;
            com.tormera.modules.nlayout.identification.GraphElementId elSubId;
			bool hasSemiEdgeAsStartElement, hasSemiEdgeAsEndElement;
			com.tormera.modules.nlayout.graph.Edge edge;
			com.tormera.modules.nlayout.graph.Edge result;
			if (edgeInfo == null || parentGraph == null)
			{
				result = null;
			}
			else
			{
				elSubId = edgeInfo.getId();
				if (elSubId == null)
				{
					result = null;
				}
				else
				{
					// If either end id names a simple edge in the graph, the new edge attaches to
					// that edge, so a semi-edge is built; otherwise both ends must be vertices.
					hasSemiEdgeAsStartElement = parentGraph.containsSimpleEdge(edgeInfo.getStartElementId());
					hasSemiEdgeAsEndElement = parentGraph.containsSimpleEdge(edgeInfo.getEndElementId());
					edge = null;
					if (hasSemiEdgeAsStartElement || hasSemiEdgeAsEndElement)
					{
						edge = thisAsEdgeHelper.createSemiEdgeFromInfo(parentGraph, edgeInfo, hasSemiEdgeAsStartElement, hasSemiEdgeAsEndElement);
					}
					else
					{
						edge = thisAsEdgeHelper.createSimpleEdgeFromInfo(parentGraph, edgeInfo);
					}
					if (edge == null)
					{
						result = null;
					}
					else
					{
						// The parent is set only while the body is worked out and cleared before
						// returning, so the returned edge is not attached to the graph.
						edge.setParent(parentGraph);
						// An empty or invalid body is replaced by a default one.
						if (edge.bodyIsEmpty() || !edge.bodyIsValid())
						{
							Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n\t#^^^#\t new body has jast been calculated. \t  (bodyIsEmpty = ").append(edge.bodyIsEmpty()).ToString()).append(" , bodyIsValid = ").ToString()).append(edge.bodyIsValid()).ToString()).append(")").ToString(), false);
							edge.calculateDefaultBody();
						}
						else if (!edge.bodyIsValidLogically())
						{
							Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n\t#^^^#\t ends updated and adornments positioned. \t  (bodyIsValidLogically = ").append(edge.bodyIsValidLogically()).ToString()).append(")").ToString(), false);
							edge.setParent(parentGraph);
							edge.updateEnds();
							edge.setParent(null);
							edge.positionAdornments();
						}
						else
						{
							// A body that passes all checks only has adornments and labels placed.
							Debug.logMe("\n\t#^^^#\t just adornments positioned. \t  (ok case)", false);
							edge.positionAdornments();
							edge.positionLabels();
						}
						edge.setParent(null);
						result = edge;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Resolves each end as an edge or a vertex according to the flags and returns null if
		/// either end is not found in the graph.
		/// </summary>
		private com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl createSemiEdgeFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo, bool hasSemiEdgeAsStartElement, bool hasSemiEdgeAsEndElement)
		{
			com.tormera.modules.nlayout.graph.GraphElement checkStartElement = null;
			com.tormera.modules.nlayout.graph.GraphElement checkEndElement = null;
			if (hasSemiEdgeAsStartElement)
			{
				checkStartElement = parentGraph.getEdge(edgeInfo.getStartElementId());
			}
			else
			{
				checkStartElement = parentGraph.getVertex(edgeInfo.getStartElementId());
			}
			if (hasSemiEdgeAsEndElement)
			{
				checkEndElement = parentGraph.getEdge(edgeInfo.getEndElementId());
			}
			else
			{
				checkEndElement = parentGraph.getVertex(edgeInfo.getEndElementId());
			}
			com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl semiEdge;
			com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl result;
			if (checkStartElement == null || checkEndElement == null)
			{
				result = null;
			}
			else
			{
				// The new semi-edge takes the id and body from the info, and scanInfo then reads
				// the same info into it.
				semiEdge = new com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl(edgeInfo.getId(), checkStartElement, checkEndElement, edgeInfo.getBody());
				((com.tormera.modules.impl.nlayout.graph.EdgeImpl)semiEdge).scanInfo(edgeInfo);
				Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n\tsemi edge creation result: \n").append(semiEdge).ToString()).append("\n").ToString(), false);
				result = semiEdge;
			}
			return result;
		}

		/// <summary>
		/// Both ends must resolve to vertices of the graph; otherwise null is returned.
		/// </summary>
		private com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl createSimpleEdgeFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo)
		{
			com.tormera.modules.nlayout.graph.Vertex fromVert = parentGraph.getVertex(edgeInfo.getStartElementId());
			com.tormera.modules.nlayout.graph.Vertex toVert = parentGraph.getVertex(edgeInfo.getEndElementId());
			com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl simpleEdge, result;
			if (fromVert == null || toVert == null)
			{
				result = null;
			}
			else
			{
				simpleEdge = new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(edgeInfo.getId(), fromVert, toVert, edgeInfo.getBody());
				simpleEdge.scanInfo(edgeInfo);
				result = simpleEdge;
			}
			return result;
		}

		/// <summary>
		/// Updates an edge that is already in the graph from the info's body rather than creating a
		/// new one; returns null for null info or an id the graph does not know.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.Edge scanEdgeLocationParametersFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo, bool correctInvalidData)
		{
			com.tormera.modules.nlayout.identification.GraphElementId edgeId;
			com.tormera.modules.nlayout.graph.Edge edge;
			java.util.ArrayList edgeBody;
			com.tormera.modules.nlayout.graph.Edge result;
			if (edgeInfo == null)
			{
				result = null;
			}
			else
			{
				edgeId = edgeInfo.getId();
				edge = parentGraph.getEdge(edgeId);
				if (edge == null)
				{
					result = null;
				}
				else
				{
					Debug.logMe(new java.lang.StringBuffer().append("\n\t #$^^^^^^# scan: \n incoming info = ").append(edgeInfo).ToString(), false);
					Debug.logMe(new java.lang.StringBuffer().append("\n\t #$^^^^^^# scan: \n edge geted from graph = ").append(edge).ToString(), false);
					edgeBody = edgeInfo.getBody();
					// Only when correctInvalidData is set does a null or empty body lead to a
					// default body; otherwise the incoming body goes to updateBody as given.
					if ((edgeBody == null || edgeBody.size() == 0) && correctInvalidData)
					{
						Debug.logMe("\n\t #$^^^^^^# scan: \ndefault body has been calculated ", false);
						edge.calculateDefaultBody();
					}
					else
					{
						Debug.logMe("\n\t #$^^^^^^# scan: \n incoming body has been scanned ", false);
						edge.updateBody(edgeBody);
						edge.positionAdornments();
					}
					Debug.logMe(new java.lang.StringBuffer().append("\n\t #$^^^^^^# scan: \n edge after scanning = ").append(edge).ToString(), false);
					result = edge;
				}
			}
			return result;
		}
	}

}
namespace com.tormera.modules.impl.nlayout
{
	/// <summary> Just useful service</summary>
	public abstract partial class HelperService
	{
		/// <summary>
		/// Each helper is held statically and created on first request by its getter.
		/// </summary>
		private static com.tormera.modules.nlayout.EdgeHelper edgeHelper;
		private static com.tormera.modules.nlayout.VertexHelper vertexHelper;
		private static com.tormera.modules.nlayout.LabelHelper labelHelper;
		private static java.lang.Class theEdgeHelperClass;
		private static java.lang.Class theVertexHelperClass;
		private static java.lang.Class theLabelHelperClass;

		public static com.tormera.modules.nlayout.EdgeHelper getEdgeHelper()
		{
			if (edgeHelper == null)
			{
				HelperService.initEdgeHelper();
			}
			com.tormera.modules.nlayout.EdgeHelper result = edgeHelper;
			return result;
		}

		public static com.tormera.modules.nlayout.VertexHelper getVertexHelper()
		{
			if (vertexHelper == null)
			{
				HelperService.initVertexHelper();
			}
			com.tormera.modules.nlayout.VertexHelper result = vertexHelper;
			return result;
		}

		public static com.tormera.modules.nlayout.LabelHelper getLabelHelper()
		{
			if (labelHelper == null)
			{
				HelperService.initLabelHelper();
			}
			com.tormera.modules.nlayout.LabelHelper result = labelHelper;
			return result;
		}

		/// <summary>
		/// Creates a new object of the helper class for sType 0 (vertex helper), 1 (edge helper) or
		/// 2 (label helper); any other code, a null holder, or a failed instantiation yields null.
		/// </summary>
		private static object instantiateService(com.tormera.modules.nlayout.LService sHolder, sbyte sType)
		{
			if (sHolder == null)
			{
				return null;
			}
			object result = null;
			java.lang.Class clazz = sHolder.getServiceClass();
			try
			{
				if (sType == 0)
				{
					// The first class seen for a helper type is remembered; later calls create
					// instances of that class even when sHolder names another.
					if ((object)theVertexHelperClass == null)
					{
						theVertexHelperClass = clazz;
					}
					result = theVertexHelperClass.newInstance();
				}
				else if (sType == 1)
				{
					if ((object)theEdgeHelperClass == null)
					{
						theEdgeHelperClass = clazz;
					}
					result = theEdgeHelperClass.newInstance();
				}
				else if (sType == 2)
				{
					if ((object)theLabelHelperClass == null)
					{
						theLabelHelperClass = clazz;
					}
					result = theLabelHelperClass.newInstance();
				}
			}
			catch (java.lang.InstantiationException)
			{
			}
			catch (java.lang.IllegalAccessException)
			{
			}
			return result;
		}

	}

}
