namespace com.tormera.modules.impl.nlayout.graph
{
	public abstract partial class EdgeImpl
	{
		/// <summary> Takes over a copy of the given edge's body and its labels. </summary>
		public override void scan(com.tormera.modules.nlayout.graph.GraphElement elementToScan)
		{
			com.tormera.modules.nlayout.graph.Edge edge = elementToScan as com.tormera.modules.nlayout.graph.Edge;
			if (edge == null)
				return;
			if (edge.getBody() != null)
				setBody(edge.getBody().getStructureCopy());
			scanLabels(edge.getLabelsInfos());
		}
	}
}
