namespace com.tormera.modules.impl.nlayout.graph
{
	public partial class VertexImpl
	{
		/// <summary> Takes over the position and size of the given vertex. </summary>
		public override void scan(com.tormera.modules.nlayout.graph.GraphElement elementToScan)
		{
			com.tormera.modules.nlayout.graph.Vertex vertex = elementToScan as com.tormera.modules.nlayout.graph.Vertex;
			if (vertex == null)
				return;
			setPosition(vertex.getX(), vertex.getY());
			setSize(vertex.getWidth(), vertex.getHeight());
		}
	}
}
