using System;
namespace com.tormera.modules.impl.nlayout.algorithm
{
	/// <summary>
	/// Reply from an algorithm. Each change flag and the result stay false unless the algorithm
	/// sets them.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/ManagerResponse;")]
	public class ManagerResponseImpl:com.tormera.modules.nlayout.algorithm.ManagerResponse
	{
		private com.tormera.modules.nlayout.graph.Graph myGraph;
		private bool myVertexPositionsChanged = false;
		private bool myVertexSizesChanged = false;
		private bool myEdgeStructuresChanged = false;
		private bool myResult = false;

		/*AP Constructor, all change flags and the result are reset*/
		public ManagerResponseImpl()
		{
			// These repeat the field initialisers. The flags are false already.
			myVertexPositionsChanged = false;
			myVertexSizesChanged = false;
			myEdgeStructuresChanged = false;
			myResult = false;
		}

		/*AP set graph
		* #see ManagerResponse#setGraph( Graph )*/
		public virtual void setGraph(com.tormera.modules.nlayout.graph.Graph graph)
		{
			myGraph = graph;
		}

		/*AP gets graph
		* #see ManagerResponse#getGraph()*/
		public virtual com.tormera.modules.nlayout.graph.Graph getGraph()
		{
			return myGraph;
		}

		/*AP shows Changes in Positions
		* #see ManagerResponse#wereVertexPositionsChanged()*/
		public virtual bool wereVertexPositionsChanged()
		{
			return myVertexPositionsChanged;
		}

		/*AP changes in Size
		* #see ManagerResponse#wereVertexSizesChanged()*/
		public virtual bool wereVertexSizesChanged()
		{
			return myVertexSizesChanged;
		}

		/*AP changes in structure
		* #see ManagerResponse#wereEdgeStructuresChanged()*/
		public virtual bool wereEdgeStructuresChanged()
		{
			return myEdgeStructuresChanged;
		}

		/*AP shows is vertex changed positions
		* @param vertex changed positions
		* #see ManagerResponse#setVertexPositionsChanged( boolean )*/
		public virtual void setVertexPositionsChanged(bool vertexPositionsChanged)
		{
			myVertexPositionsChanged = vertexPositionsChanged;
		}

		/// <summary>tells that vertex size is changed</summary>
		/// <param name="vertexSizesChanged">vertex size changed
		///
		/// #see com.tormera.modules.nlayout.algorithm.ManagerResponse#setVertexSizesChanged( boolean )
		/// </param>
		public virtual void setVertexSizesChanged(bool vertexSizesChanged)
		{
			myVertexSizesChanged = vertexSizesChanged;
		}

		/*AP tells that vertex structure was changed
		* @param vertex changed structure
		* #see ManagerResponse#setEdgeStructuresChanged( boolean )*/
		public virtual void setEdgeStructuresChanged(bool edgeStructuresChanged)
		{
			myEdgeStructuresChanged = edgeStructuresChanged;
		}

		/*AP shows is result of laying out
		* @return result*/
		public virtual bool isResult()
		{
			return this.myResult;
		}

		/*AP sets result of laying out
		* @param result
		* #see com.tormera.modules.nlayout.algorithm.ManagerResponse#setResult( boolean )*/
		public virtual void setResult(bool result)
		{
			myResult = result;
		}

		/*AP gets to String
		* @return String to be printed*/
		public override System.String ToString()
		{
			return "";
		}
	}
}
