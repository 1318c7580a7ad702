/*
 * Prepares edge icons for placement by clearing edge groups, resetting the segment of each
 * selected icon to -1 and building groups for groupable edges that carry selected icons, then
 * hands every edge to an IconsPlacer.
 */
using System.Collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public sealed class IconsLayouter
	{
		public IconsLayouter( Optioner optioner, LinesManager linesManager, bool transponate )
		{
			this.myEdges = null;
			this.optioner = optioner;
			this.linesManager = linesManager;
			this.iconsPlacer = new IconsPlacer( this.optioner, this.linesManager, transponate );
		}

		public void doLayout( java.util.Vector edgesArray )
		{
			var me = this;
			this.myEdges = edgesArray;
			// Groups from an earlier call are cleared so each call rebuilds them from the current
			// group ids.
			for ( int k = 0; k < this.myEdges.size(); k++ )
			{
				( (Edge) ( this.myEdges.elementAt( k ) ) ).myGroup = null;
			}
			for ( int ei = 0; ei < this.myEdges.size(); ei++ )
			{
				Edge e = (Edge) ( this.myEdges.elementAt( ei ) );
				for ( int i = 0; i < e.getIconCount(); i++ )
				{
					Icon icon = e.getIconAt( i );
					if ( !icon.isSelected() )
						continue;
					icon.setSegment( -1 );
					// A group is built once per id, since building it sets myGroup on every
					// member.
					if ( e.isGroupable() && e.myGroup == null )
						me.createEdgesGroup( e );
				}
			}
			this.iconsPlacer.placeIcons( this.myEdges );
		}

		private void createEdgesGroup( Edge edge )
		{
			var groupId = edge.getGroupId();
			var grpedEdges = new ArrayList();
			// Membership depends only on an equal group id, so an edge that is not groupable
			// itself still joins when its id matches.
			for ( int i = 0; i < this.myEdges.size(); i++ )
			{
				Edge e = (Edge) ( this.myEdges.elementAt( i ) );
				if ( e.getGroupId() == groupId )
					grpedEdges.Add( e );
			}
			Edge[] eborders;
			EdgesGroup eGroup;
			int dlength = grpedEdges.Count;
			if ( dlength < 0 )
				throw new java.lang.NegativeArraySizeException();
			else
				eborders = new Edge[ dlength ];
			eGroup = new EdgesGroup();
			eGroup.id = groupId;
			eGroup.myEdges = eborders;
			for ( int i = 0; i < grpedEdges.Count; i++ )
			{
				eborders[ i ] = (Edge) ( grpedEdges[ i ] );
				eborders[ i ].myGroup = eGroup;
			}
		}

		private Optioner optioner;
		private LinesManager linesManager;
		private IconsPlacer iconsPlacer;
		private java.util.Vector myEdges;
	}
}
