using System;
namespace com.tormera.modules.impl.nlayout.algorithm
{
	/// <summary>
	/// Input handed from the layout manager to an algorithm.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/ManagerRequest;")]
	public class ManagerRequestImpl:com.tormera.modules.nlayout.algorithm.ManagerRequest
	{
		private com.tormera.modules.nlayout.graph.Graph myGraph = null;
		private com.tormera.modules.nlayout.@event.PrintOptions myPrintOptions = null;
		private com.tormera.modules.nlayout.adjustment.PropertyManager myPropertiesManager = null;
		private com.tormera.modules.nlayout.uml.DiagramType myDiagramType = null;
		/// <summary>
		/// Defaults to 1, the whole area, unless it is set.
		/// </summary>
		private double myVisibleAreaProportion = 1;
		// from ManagerRequest

		/*AP Request for getting request content
		* @param manager does managment
		* @see ManagerRequest#setPropertyManager( PropertyManager )*/
		public virtual void setPropertyManager(com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager)
		{
			myPropertiesManager = propertyManager;
		}

		/*AP obvious
		* @return propertyManager 
		* @see ManagerRequest#getPropertyManager()*/
		public virtual com.tormera.modules.nlayout.adjustment.PropertyManager getPropertyManager()
		{
			return myPropertiesManager;
		}
		/*AP Request for setting request content
		* @param graph does graph modifications
		* @see ManagerRequest#setGraph( Graph )*/

		public virtual void setGraph(com.tormera.modules.nlayout.graph.Graph graph)
		{
			myGraph = graph;
		}

		/*AP obvious
		* @return  Graph stored graph 
		* @see ManagerRequest#getGraph()*/
		public virtual com.tormera.modules.nlayout.graph.Graph getGraph()
		{
			return myGraph;
		}

		/*AP Request for setting parameters for printing
		* @param printOptions is printing option
		* @see ManagerRequest#setPrintOptions( PrintOptions )*/
		public virtual void setPrintOptions(com.tormera.modules.nlayout.@event.PrintOptions printOptions)
		{
			myPrintOptions = printOptions;
		}

		/*AP obvious
		* @return myPrintOptions 
		* @see ManagerRequest#getPrintOptions()*/
		public virtual com.tormera.modules.nlayout.@event.PrintOptions getPrintOptions()
		{
			return myPrintOptions;
		}

		/// <summary>obvious</summary>
		/// <returns> diagramType 
		/// </returns>
		/// <seealso cref="ManagerRequest#getDiagramType()">
		/// </seealso>
		public virtual com.tormera.modules.nlayout.uml.DiagramType getDiagramType()
		{
			return myDiagramType;
		}

		/*AP request to set layout diagram type
		* @param diagramType is a type of layout diagram. Algorithm defaults
		* #see AdvancedLayoutImpl#setDiagramType(int)
		* @see ManagerRequest#setDiagramType( DiagramType )
		* */
		public virtual void setDiagramType(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			myDiagramType = diagramType;
		}

		/*AP to request visble area
		* @return visible area proportion
		* #see ManagerRequest#getVisibleAreaProportion()
		*/
		public virtual double getVisibleAreaProportion()
		{
			return myVisibleAreaProportion;
		}

		/*AP to  request visible area 
		* @param visibleAreaProportion proportion of a visible area
		* #see ManagerRequest#setVisibleAreaProportion( double )
		*/
		public virtual void setVisibleAreaProportion(double visibleAreaProportion)
		{
			myVisibleAreaProportion = visibleAreaProportion;
		}

		/*AP Constructor*/

		public ManagerRequestImpl():this(null, null, null)
		{
		}

		/// <summary>Constructor to graph.</summary>
		/// <param name="graph">graph.
		/// </param>
		public ManagerRequestImpl(com.tormera.modules.nlayout.graph.Graph graph):this(graph, null, null)
		{
		}

		/// <summary>Constructor to graph and print options.</summary>
		/// <param name="graph">graph
		/// </param>
		/// <param name="printOptions">print options.
		/// </param>
		public ManagerRequestImpl(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.@event.PrintOptions printOptions):this(graph, printOptions, null)
		{
		}

		/// <summary>Constructor to graph, print options and diagram type.</summary>
		/// <param name="graph">graph
		/// </param>
		/// <param name="printOptions">print options.
		/// </param>
		/// <param name="diagramType">diagram type.
		/// </param>
		public ManagerRequestImpl(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.@event.PrintOptions printOptions, com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			myGraph = graph;
			myPrintOptions = printOptions;
			if (diagramType != null)
			{
				myDiagramType = diagramType;
			}
			else
			{
				// A null diagram type is replaced with the type from code 4, so getDiagramType is
				// not null after construction. setDiagramType(null) can still make it null.
				myDiagramType = com.tormera.modules.nlayout.uml.DiagramType.getDiagramType(4);
			}
		}

		/*AP obvious
		* @return String to be printed when println is called
		*/
		public override System.String ToString()
		{
			return "";
		}
	}
}
