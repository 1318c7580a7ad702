using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class EdgesGroup
	///
	///  An EdgesGroup contains all edges with same source vertex and injection point.
	///
	/// 	@see	Edge
	/// </summary>
	public sealed class EdgesGroup:EdgeBase
	{
		/// <summary>
		/// The edges here share one source vertex and one injection side, so the group carries a
		/// single shared end.
		/// </summary>
		public int id;
		public Edge[] myEdges = null;
		public int mostLeft;
		public int mostRight;
	}
}
