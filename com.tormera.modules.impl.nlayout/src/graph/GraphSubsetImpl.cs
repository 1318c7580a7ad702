namespace com.tormera.modules.impl.nlayout.graph
{
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.impl.nlayout.util.operation;
	using System;
	
	/// <summary> This class represents the 3 subsets of a graph:
	/// 
	/// vertices, SimpleEdges, and SemiEdges
	/// 
	/// </summary>
	/// <version>  AllClasses-alpha, 24/07/2001 12-17-14
	/// 
	/// </version>
	/// <deprecated> Use GraphElementCollector, GraphElementCustomSet,
	/// GraphElementSortedSet but not this.
	/// 
	/// </deprecated>
	public class GraphSubsetImpl:GraphSubset
	{
		/// <summary>
		/// Each map is keyed by the element's id, so adding a second element with an equal id
		/// replaces the first. A map stays null until its case is first set or added to, which is
		/// what isInane reports.
		/// </summary>
		private java.util.HashMap vertices;
		private java.util.HashMap simpleEdges;
		private java.util.HashMap semiEdges;
		
		/// <summary> Constructor GraphSubsetImpl. Creates empty subset.</summary>
		public GraphSubsetImpl()
		{
		}
		
		/// <summary> Constructor GraphSubsetImpl. This class is used to specify
		/// different object subsets in the graph.
		/// 
		/// </summary>
		/// <param name="vertices"> the vertices of the subset, or null
		/// 
		/// </param>
		/// <param name="simpleEdges"> the simple edges of the subset, or null
		/// 
		/// </param>
		/// <param name="semiEdges"> the semi edges of the subset, or null
		/// 
		/// </param>
		public GraphSubsetImpl(java.util.ArrayList vertices, java.util.ArrayList simpleEdges, java.util.ArrayList semiEdges)
		{
			
			set(vertices, VERTEX_CASE);
			set(simpleEdges, SIMPLE_EDGE_CASE);
			set(semiEdges, SEMI_EDGE_CASE);
		}
		
		/// <returns> whether the subset for this case is null
		/// 
		/// </returns>
		/// <param name="someCase">  the object class to test
		/// 
		/// </param>
		public override bool isInane(sbyte someCase)
		{
			// True for an unknown case as well as for a known case that was never initialized; an
			// initialized but empty map returns false.
			return getMap(someCase) == null;
		}
		public override bool isEmpty()
		{
			// Null maps count as empty here, so a subset built with the no-argument constructor is
			// empty.
			return CollectionUtil.mapIsEmpty(vertices) && CollectionUtil.mapIsEmpty(simpleEdges) && CollectionUtil.mapIsEmpty(semiEdges);
		}
		
		/// <summary> Method set. Used to change the entire subset
		/// 
		/// </summary>
		/// <param name="initArray"> Initializes this case
		/// 
		/// </param>
		/// <param name="someCase"> Shows what to add
		/// 
		/// </param>
		/// <boolean name="If"> someCase is not any of the declared constants,
		/// or initArray is null, then the call does nothing.
		/// 
		/// </boolean>
		public override void  set(java.util.ArrayList initArray, sbyte someCase)
		{
			
			// The map for a valid case is created here even when initArray is null, so afterwards
			// isInane for that case returns false.
			if (!initCasesessHashtable(someCase) || initArray == null)
			{
				return ;
			}
			
			// Despite the name, existing entries are kept: the array's elements are merged in,
			// overwriting only equal ids.
			initSubsethessHashtable(initArray, getMap(someCase));
		}
		
		/// <summary> Method initSubsethash which is used for restoring arrays</summary>
		private void  initSubsethessHashtable(java.util.ArrayList initArray, java.util.HashMap subsetHashtable)
		{
			GraphElement element;
			
			for (int i = 0; i < initArray.size(); i++)
			{
				// Null entries are skipped, but a non-GraphElement entry makes the cast throw.
				element = (GraphElement) initArray.get(i);
				if (element != null)
				{
					subsetHashtable.put(element.getId(), element);
				}
			}
		}
		
		/// <param name="someCase"> one of constants, like VERTEX_CASE
		/// 
		/// </param>
		/// <returns> the map corresponding to this case
		/// 
		/// </returns>
		public virtual java.util.HashMap getMap(sbyte someCase)
		{
			switch (someCase)
			{
			
				case VERTEX_CASE: 
					return this.vertices;
				
				case SIMPLE_EDGE_CASE: 
					return this.simpleEdges;
				
				case SEMI_EDGE_CASE: 
					return this.semiEdges;
				
				default: 
					return null;
				
			}
		}
		
		/// <returns> an Iterator for the desired subset
		/// 
		/// </returns>
		/// <param name="someCase"> see someCase in method add()
		/// 
		/// </param>
		public override java.util.Iterator get(sbyte someCase)
		{
			java.util.HashMap subsetHash = getMap(someCase);
			// Null, not an empty iterator, for an unknown or uninitialized case; callers must
			// check before iterating.
			return (subsetHash == null)?null:subsetHash.values().iterator();
		}
		
		/// <returns> the element, or null
		/// 
		/// </returns>
		/// <param name="elementId"> the element's identifier
		/// 
		/// </param>
		/// <param name="someCase"> shows in what subset to search
		/// 
		/// </param>
		public override GraphElement get(GraphElementId elementId, sbyte someCase)
		{
			java.util.HashMap subsetHash = getMap(someCase);
			// Null both when the case has no map and when the id is absent, so the two cannot be
			// told apart here.
			return ((GraphElement) (subsetHash == null?null:subsetHash.get(elementId)));
		}
		
		/// <returns> whether the subset contains such an element
		/// 
		/// </returns>
		/// <param name="elementId"> the element's identifier
		/// 
		/// </param>
		/// <param name="someCase"> shows in what subset to search
		/// 
		/// </param>
		public override bool contains(GraphElementId elementId, sbyte someCase)
		{
			java.util.HashMap subsetHash = getMap(someCase);
			return ((subsetHash == null)?false:subsetHash.containsKey(elementId));
		}
		
		/// <returns> the map size
		/// 
		/// </returns>
		public override int getSize(sbyte someCase)
		{
			java.util.HashMap subsetHash = getMap(someCase);
			return ((subsetHash == null)?0:subsetHash.size());
		}
		
		/// <summary> Method initCasesessHash.
		/// 
		/// </summary>
		/// <returns> false if someCase is not one of the declared cases
		/// 
		/// </returns>
		/// <param name="someCase"> the hash class to test
		/// 
		/// </param>
		private bool initCasesessHashtable(sbyte someCase)
		{
			// Lazily creates the map for a known case and reports whether the case is known;
			// existing maps are left as they are.
			switch (someCase)
			{
				
				case VERTEX_CASE: 
					if (this.vertices == null)
						this.vertices = new java.util.HashMap();
					return true;
				
				case SIMPLE_EDGE_CASE: 
					if (this.simpleEdges == null)
						this.simpleEdges = new java.util.HashMap();
					return true;
				
				case SEMI_EDGE_CASE: 
					if (this.semiEdges == null)
						this.semiEdges = new java.util.HashMap();
					return true;
				
				default: 
					return false;
				
			}
		}
		
		
		/// <summary> Adds specified element to specified case.
		/// 
		/// </summary>
		/// <param name="element">  the element to add
		/// 
		/// </param>
		/// <param name="someCase"> the case to add to
		/// 
		/// </param>
		/// <boolean name="If"> someCase is not whether VERTEX_CASE, SIMPLE_EDGE_CASE, or
		/// SEMI_EDGE_CASE, or element is null, then the method does nothing
		/// 
		/// </boolean>
		public override void  addTo(GraphElement element, sbyte someCase)
		{
			// The map is created only when element is non-null, so a null element never turns an
			// inane case into an empty one.
			if (element != null && initCasesessHashtable(someCase))
			{
				getMap(someCase).put(element.getId(), element);
			}
		}
		
		/// <summary> Adds specified element to explicit case.
		/// 
		/// </summary>
		/// <param name="element"> The element to add
		/// 
		/// </param>
		/// <boolean name="If"> element is null, then method does nothing.
		/// 
		/// </boolean>
		public override void  addTo(GraphElement element)
		{
			if (element == null)
				return ;
			
			// Vertex is tested first, so an element that is both a Vertex and an edge type goes to
			// vertices only; an element of none of the three kinds is ignored.
			if (element is Vertex)
			{
				addTo(element, VERTEX_CASE);
			}
			else if (element is SimpleEdge)
			{
				addTo(element, SIMPLE_EDGE_CASE);
			}
			else if (element is SemiEdge)
			{
				addTo(element, SEMI_EDGE_CASE);
			}
		}
		
		/// <summary> Method addAllTo.
		/// 
		/// </summary>
		/// <param name="elements">  collection of appropriate elements
		/// 
		/// </param>
		/// <param name="someCase">  for what case to add
		/// 
		/// </param>
		public override void  addAllTo(java.util.ArrayList elements, sbyte someCase)
		{
			// Same merge as set, but here a null list leaves the case's map uninitialized.
			if (elements == null || !initCasesessHashtable(someCase))
			{
				return ;
			}
			
			initSubsethessHashtable(elements, getMap(someCase));
		}
		
		/// <summary> Removes specified element from specified case.
		/// 
		/// </summary>
		/// <param name="element">  the element to remove
		/// 
		/// </param>
		/// <param name="someCase"> the case to remove from
		/// 
		/// </param>
		public override void  removeFrom(GraphElement element, sbyte someCase)
		{
			
			// Removal is by id, so any element with the same id as the stored one removes it.
			GraphElementId elementId = GraphUtil.getElementId(element);
			
			if (elementId == null)
			{
				return ;
			}
			
			java.util.HashMap subsetHash = getMap(someCase);
			
			// No map is created for removal; removing from an inane case does nothing.
			if (subsetHash != null)
			{
				subsetHash.remove(elementId);
			}
		}
		
		/// <summary> Replenish this with the elements from specified subset.
		/// 
		/// </summary>
		/// <param name="replenisher"> subset to replenish from
		/// 
		/// </param>
		/// <boolean name="If"> replenisher is null, does nothing
		/// 
		/// </boolean>
		public override void  replenish(GraphSubset replenisher)
		{
			
			if (replenisher == null)
				return ;
			
			java.util.ArrayList allCases = cases();
			sbyte curCase;
			java.util.HashMap replenisherSubhash, subset;
			
			for (int i = 0; i < allCases.size(); i++)
			{
				curCase = ((java.lang.Byte) allCases.get(i)).byteValue();
				
				// The replenisher must be a GraphSubsetImpl, otherwise the cast throws.
				replenisherSubhash = ((GraphSubsetImpl) replenisher).getMap(curCase);
				if (replenisherSubhash == null)
				{
					// A null source map leaves this case untouched, so an inane case stays inane.
					continue;
				}
				
				subset = getMap(curCase);
				if (subset == null)
				{
					initCasesessHashtable(curCase);
					subset = getMap(curCase);
				}
				
				// On equal ids the replenisher's elements replace this subset's.
				subset.putAll(replenisherSubhash);
			}
		}
		
		/// <returns> all possible cases
		/// 
		/// </returns>
		public static java.util.ArrayList cases()
		{
			// A new list on every call, in the order vertex, simple edge, semi edge; callers may
			// modify it.
			java.util.ArrayList result = new java.util.ArrayList();
			result.add(new java.lang.Byte(VERTEX_CASE));
			result.add(new java.lang.Byte(SIMPLE_EDGE_CASE));
			result.add(new java.lang.Byte(SEMI_EDGE_CASE));
			return result;
		}
		
		/// <returns> the name of the given elemnt
		/// 
		/// </returns>
		public static System.String getCaseName(sbyte someCase)
		{
			if (someCase == VERTEX_CASE)
				return "vertex";
			if (someCase == SIMPLE_EDGE_CASE)
				return "simple edge";
			if (someCase == SEMI_EDGE_CASE)
				return "semi edge";
			return "unknown";
		}
		
		public override System.String ToString()
		{
			return "";
		}
		
		/// <returns> the map's elements separated by "\n"
		/// 
		/// </returns>
		/// <param name="map"> map to scan
		/// 
		/// </param>
		private java.lang.StringBuffer buildMapStr(java.util.Map map)
		{
			if (map == null)
				return null;
			
			java.lang.StringBuffer builder;
			System.String separator;
			java.util.Iterator it;
			
			builder = new java.lang.StringBuffer();
			separator = "\n";
			it = map.keySet().iterator();
			
			// The output begins and ends with a blank separator; an empty map yields two
			// separators.
			builder.append(separator);
			
			while (it.hasNext())
			{
				builder.append(map.get(it.next()));
				builder.append(separator);
			}
			
			builder.append(separator);
			
			return builder;
		}
	}
}
