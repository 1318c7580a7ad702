/*
 * Assigns layer numbers to the unselected vertices first, grouping them by vertical overlap in
 * order of their tops, then fits each selected vertex into or just beyond that range through the
 * base class's shift search, and finally runs the base adjustment.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.auto;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.increment
{
	public sealed class LevelsAssigner : com.tormera.modules.impl.nlayout.alg.legacy.auto.LevelsAssigner
	{
		public LevelsAssigner( Optioner optioner ) : base( optioner )
		{
		}

		public override void assignLevels( Vertex[] vertices, Edge[] edges )
		{
			var me = this;
			this.myVertices = vertices;
			this.myEdges = edges;
			me.assignLevelsForNonSelected();
			me.assignLevelsForSelected();
			this.adjustLevels();
		}

		/**
		 * Размещение тех вершин, которые не выделены. Эти вершины располагются сверху вниз.
		 */
		private void assignLevelsForNonSelected()
		{
			int n_places = 0;
			for ( int i = 0; i < this.myVertices.Length; i++ )
			{
				Vertex vi = this.myVertices[ i ];
				// int.MinValue marks a vertex without a level; selected vertices keep it until the
				// second pass.
				vi.level = int.MinValue;
				if ( !vi.isSelected() )
					n_places++;
			}
			int curLevel = 0;
			// Each round seeds a level with the unassigned vertex of smallest top, the first one
			// on ties, then adds in array order every unassigned vertex whose top is within the
			// shrinking minimum bottom. E.g. seed 0..50, then 40..45 joins and lowers the limit to
			// 45, so 48..60 waits for a later level.
			for ( int count = 0; count < n_places; )
			{
				int top = int.MaxValue;
				Vertex topOne = null;
				for ( int i = 0; i < this.myVertices.Length; i++ )
				{
					Vertex vi = this.myVertices[ i ];
					if ( vi.isSelected() )
						continue;
					if ( vi.level != int.MinValue )
						continue;
					int newTop = vi.getTop();
					if ( top > newTop )
					{
						top = newTop;
						topOne = vi;
					}
				}
				topOne.level = curLevel;
				count++;
				int maxV = topOne.getBottom();
				for ( int i = 0; i < this.myVertices.Length; i++ )
				{
					Vertex vi = this.myVertices[ i ];
					if ( vi.isSelected() )
						continue;
					if ( vi.level != int.MinValue )
						continue;
					int top1 = vi.getTop();
					int bottom = vi.getBottom();
					if ( top1 <= maxV )
					{
						vi.level = curLevel;
						count++;
						maxV = Math.Min( maxV, bottom );
					}
				}
				curLevel++;
			}
			// With no unselected vertex this leaves maxLevel at -1, below minLevel 0.
			this.minLevel = 0;
			this.maxLevel = curLevel - 1;
		}

		/**
		 * Размещение тех вершин, которые выделены.
		 */
		private void assignLevelsForSelected()
		{
			for ( int i = 0; i < this.myVertices.Length; i++ )
			{
				Vertex vi = this.myVertices[ i ];
				if ( vi.isSelected() )
					this.assignLevelForSelectedVertex( vi );
			}
		}

		private void assignLevelForSelectedVertex( Vertex vertex )
		{
			vertex.level = 0;
			this.calculateNodeLevelShiftBounds( vertex );
			// An empty shift range is widened to one level beyond each end of the current levels;
			// minLevel and maxLevel then grow so later selected vertices see this one's level.
			if ( this.minShift > this.maxShift )
			{
				this.minShift = this.minLevel - 1;
				this.maxShift = this.maxLevel + 1;
			}
			int curLevel = this.getOptimumNodeLevelShift( vertex );
			vertex.level = curLevel;
			this.minLevel = Math.Min( this.minLevel, curLevel );
			this.maxLevel = Math.Max( this.maxLevel, curLevel );
		}
	}
}
