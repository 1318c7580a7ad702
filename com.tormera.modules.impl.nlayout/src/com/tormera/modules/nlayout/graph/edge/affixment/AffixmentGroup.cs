namespace com.tormera.modules.nlayout.graph.edge.affixment
{
	/// <summary> The groups a label can be affixed to: the edge's first end or its second. </summary>
	public abstract class AffixmentGroup
	{
		public const sbyte FIRST = com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgFrom;
		public const sbyte SECOND = com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgTo;
	}
}
