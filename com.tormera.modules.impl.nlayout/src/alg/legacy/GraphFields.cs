/*
 * Holds the data fields of the legacy layout graph types, apart from their behaviour: per-vertex
 * layout state, the two ends of an edge, the vertex a link belongs to, icon position codes, and
 * the processed-state contract that vertices and icons share.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public partial class Vertex
	{
		public int level;
		public int absPos;
		public int index;
		public Bary myBary;
		public int myComponent;
		public int myVerticalComponent;
		public int myOneSpanComponent;
		public Link[] myLinks;
		public int myNumberOfLinks;
		public int leftExt;
		public int rightExt;
		public int topExt;
		public int bottomExt;
		public int rightMediumExt;
		public bool tempFlag;
		public int tempInt;
		public bool isDummy;
		public string myDebugName;
	}

	public partial class EdgeBase
	{
		/// <summary>
		/// vertex1 is the source end and vertex2 the target end; Layouter swaps them for reversed
		/// links and points them at outermost containers while nested vertices are packed.
		/// </summary>
		public Vertex vertex1;
		public Vertex vertex2;
	}

	public partial class Edge
	{
		public geometry.Point srcFantom;
		public geometry.Point dstFantom;
	}

	public sealed partial class Link
	{
		public Vertex myVertex;
	}

	public partial class Icon
	{
		/// <summary>
		/// Horizontal codes 1 to 3 are the ones IconsPlacer tests, and Layouter swaps 1 and 2 when
		/// it reverses a link.
		/// </summary>
		public const int ICON_HOR_LEFT = 1;
		public const int ICON_HOR_RIGHT = 2;
		public const int ICON_HOR_MEDIUM = 3;
		public const int NearSrcPos = ICON_HOR_LEFT;
		public const int NearDstPos = ICON_HOR_RIGHT;
		public const int MediumPos = ICON_HOR_MEDIUM;
		/// <summary>
		/// Vertical codes run from 10 to 15; the ICON_VERT names below reuse these values and add
		/// none of their own.
		/// </summary>
		public const int AboveLeftPos = 10;
		public const int UnderLeftPos = 11;
		public const int AboveRightPos = 12;
		public const int UnderRightPos = 13;
		public const int AsidePos = 14;
		public const int OnPos = 15;
		public const int ICON_VERT_UP = AboveRightPos;
		public const int ICON_VERT_UPCENTER = AboveLeftPos;
		public const int ICON_VERT_MEDIUMCENTER = OnPos;
		public const int ICON_VERT_DOWNCENTER = UnderLeftPos;
		public const int ICON_VERT_DOWN = UnderRightPos;

		public string myDebugName = "";
	}

	public interface Processible
	{
		void process();
		void unprocess();
		bool isProcessed();
	}
}
