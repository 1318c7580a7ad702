/*
 * Lays out a graph one connected component at a time, moving a shared right-bound cursor so each
 * component is placed after the ones before it. doLayout has the components manager split and mark
 * components, then preSortSelected renumbers components by the average horizontal centre of their
 * unselected linked vertices and reorders the unlinked vertices by position. Components holding
 * selected vertices go to one of two component layouters, possibly in a transposed frame, while
 * fully unselected components are only adjusted when they do not fit the lines already recorded.
 * Each component's lines are then added to the lines manager before the unlinked vertices are
 * placed last.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.increment
{
	public sealed partial class Layouter : AbstractLayouter
	{
		public Layouter( Optioner optioner )
		{
			_vertices = null;
			_edges = null;
			_myVertices = null;
			_myEdges = null;
			_opt = optioner;
			_cManager = new ComponentsManager( _opt );
			_malManager = new LonelyVerticesLayouter( optioner );
			_malLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.auto.ComponentLayouter( _opt );
			_compLayouter = new ComponentLayouter( _opt );
			_lManager = new LinesManager( _opt );
		}

		public override void doLayout( java.util.Vector verticesArray, java.util.Vector edgesArray )
		{
			var me = this;
			this._vertices = verticesArray;
			this._edges = edgesArray;
			this._cManager.start( this._vertices, this._edges );
			this._cManager.countAdjacentLinks();
			this._cManager.selectComponents();
			me.preSortSelected();
			int i = _opt.orientation;
			int j;
			// Orientation 1 or 2 keeps the frame as is; any other value makes each laid-out
			// component be transposed before and after its layout.
			if (i == 2 || i == 1)
				j = 0;
			else
				j = 1;
			bool transponate = j != 0;
			this._lManager.clear();
			var cursor = new RightBound( _opt, _opt.startX );
			int height = _opt.startY;
			for ( var component = 0; component < this._cManager.getComponentCount(); component++ )
			{
				this._cManager.chooseComponent( component );
				this._myVertices = this._cManager.getVertices();
				this._myEdges = this._cManager.getEdges();

				int n_selected = 0;
				int n_all = 0;
				for ( var i1 = 0; i1 < this._myVertices.Length; i1++ )
				{
					if ( this._myVertices[ i1 ].isSelected() )
						n_selected++;
					n_all++;
				}
				// A component with no selected vertex keeps its layout and is shifted, with mode
				// 1, only when the components manager reports it does not fit the recorded lines.
				if ( n_selected == 0 )
				{
					if ( !this._cManager.isCorrectWith( this._lManager ) )
						this._cManager.adjustComponent( cursor, 1 );
				}
				else
				{
					this._cManager.buildLinksList();
					if ( transponate )
						this._cManager.transponateComponent();
					AbstractComponentLayouter abscomplayouter;
					// At most one unselected vertex, for example 5 vertices with 4 selected, sends
					// the component to the auto ComponentLayouter; two or more unselected vertices
					// use the incremental one.
					if ( n_all - n_selected <= 1 )
					{
						abscomplayouter = this._malLayouter;
					}
					else
					{
						abscomplayouter = this._compLayouter;
					}
					var abstractComponentLayouter = abscomplayouter;
					if ( !transponate )
					{
						abstractComponentLayouter.doLayout( this._myVertices, this._myEdges, cursor, height );
					}
					else
					{
						// In the transposed frame the axes swap: a fresh bound starts at the
						// current height, and the cursor's largest x over the full range becomes
						// the start coordinate.
						abstractComponentLayouter.doLayout( this._myVertices, this._myEdges, new RightBound( _opt, height ), cursor.getMaxX( 0, int.MaxValue ) );
					}
					// Transposing back before adjustment and before recording lines keeps the
					// cursor and the lines manager in the untransposed frame.
					if ( transponate )
						this._cManager.transponateComponent();
					if ( _opt.adjustComponents )
						this._cManager.adjustComponent( cursor, 0 );
				}
				// Every component, selected or not, records its lines here so later components and
				// the unlinked vertices are checked against them, then the cursor moves past it.
				Service.addToLinesManager( this._lManager, this._myVertices, this._myEdges, true );
				this._cManager.calculateNewRightBound( cursor );
			}
			this._malManager.layoutLonelyVerticesForIncremental( this._vertices, cursor, this._lManager );
		}

		/**
		 Упорядочивает компоненты по среднему горизонтальному положению их невыделенных вершин,
		 а вершины без связей массива {@link #_vertices} - по их горизонтальному положению.
		 */
		private void preSortSelected()
		{
			var numberOfAll = this._vertices.size();
			var componentCount = this._cManager.getComponentCount();
			int[] weights, counts;
			int dlength = componentCount;
			if ( dlength < 0 )
				throw new java.lang.NegativeArraySizeException();
			else
				weights = new int[ dlength ];
			dlength = componentCount;
			if ( dlength < 0 )
				throw new java.lang.NegativeArraySizeException();
			else
				counts = new int[ dlength ];
			for ( int i = 0; i < componentCount; i++ )
			{
				weights[ i ] = counts[ i ] = 0;
			}
			int j;
			// Only linked, unselected vertices count; each adds left+right, which is twice its
			// horizontal centre.
			for ( int n = 0; n < numberOfAll; n++ )
			{
				Vertex vertex = (Vertex) this._vertices.elementAt( n );
				if ( vertex.myNumberOfLinks == 0 || vertex.isSelected() )
					continue;
				int component = vertex.myComponent;
				weights[ component ] = weights [ component ] + ( vertex.getLeft() + vertex.getRight() );
				j = counts[ component ];
				counts[ component ] = j + 1;
			}
			// The sum is scaled by 100 before dividing to keep two decimals of the average:
			// centres given by left+right of 10 and 50 give 100*60/2 = 3000. A component with no
			// counted vertex gets int.MaxValue and sorts last.
			for ( int component = 0; component < componentCount; component++ )
			{
				if ( counts[ component ] != 0 )
					weights [ component ] = 100 * weights[ component ] / counts[ component ];
				else
					weights [ component ] = int.MaxValue;
			}
			int[] indexes;
			int dx = componentCount;
			if ( dx < 0 )
				throw new java.lang.NegativeArraySizeException();
			else
				indexes = new int[dx];
			for ( int i = 0; i < indexes.Length; i++ )
				indexes[ i ] = i;
			int m;
			// Exchange sort of weights ascending, carrying the original component numbers along in
			// indexes; equal weights are never swapped.
			for ( int i = 0; i < weights.Length - 1; i++ )
			{
				for ( j = i + 1; j < weights.Length; j++ )
				{
					if ( weights[ j ] >= weights[ i ] )
						continue;
					m = weights[ i ];
					weights[ i ] = weights[ j ];
					weights[ j ] = m;
					m = indexes[ i ];
					indexes[ i ] = indexes[ j ];
					indexes[ j ] = m;
				}
			}
			int[] indexesReverse;
			dx = componentCount;
			if ( dx < 0 )
				throw new java.lang.NegativeArraySizeException();
			else
				indexesReverse = new int[dx];
			// indexes maps rank to old component number, and this inverts it so each linked
			// vertex's component becomes its rank: indexes {2,0,1} gives indexesReverse {1,2,0}.
			for ( int i = 0; i < indexes.Length; i++ )
				indexesReverse[ indexes[ i ] ] = i;
			for ( int i = 0; i < numberOfAll; i++ )
			{
				Vertex vertex = (Vertex) this._vertices.elementAt( i );
				if ( vertex.myNumberOfLinks != 0 )
					vertex.myComponent = indexesReverse[ vertex.myComponent ];
			}
			// Sorts only the unlinked vertices among the slots they already hold, ascending by
			// left+right; linked vertices stay put, and selected unlinked ones weigh int.MaxValue
			// so they end up after every unselected one.
			for ( int i = 0; i < numberOfAll - 1; i++ )
			{
				for ( int k = i + 1; k < numberOfAll; k++ )
				{
					Vertex vertExpi = (Vertex) this._vertices.elementAt( i );
					if ( vertExpi.myNumberOfLinks != 0 )
						continue;
					Vertex vertExpk = (Vertex) this._vertices.elementAt( k );
					if ( vertExpk.myNumberOfLinks != 0 )
						continue;
					int weight1 = !vertExpi.isSelected()
						? vertExpi.getLeft() + vertExpi.getRight() : int.MaxValue;
					int weight2 = !vertExpk.isSelected()
						? vertExpk.getLeft() + vertExpk.getRight() : int.MaxValue;
					if ( weight2 >= weight1 )
						continue;
					this._vertices.setElementAt( vertExpk, i );
					this._vertices.setElementAt( vertExpi, k );
				}
			}
		}

		private Optioner _opt;
		private ComponentsManager _cManager;
		private LonelyVerticesLayouter _malManager;
		private com.tormera.modules.impl.nlayout.alg.legacy.auto.ComponentLayouter _malLayouter;
		private ComponentLayouter _compLayouter;
		private LinesManager _lManager;
		private java.util.Vector _vertices;
		private java.util.Vector _edges;
		private Edge[] _myEdges;
	}
}
