namespace com.tormera.modules.impl.nlayout.alg.legacy.auto 
{
	using System;
	using Array = com.ms.vjsharp.lang.ArrayImpl;
	using PropertyResourceBundle = java.util.PropertyResourceBundle;
	using Vector = java.util.Vector;
	using Edge = com.tormera.modules.impl.nlayout.alg.legacy.Edge;
	using Link = com.tormera.modules.impl.nlayout.alg.legacy.Link;
	using Vertex = com.tormera.modules.impl.nlayout.alg.legacy.Vertex;

	/// <summary>
	/// coordinates assigner
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(48)]
	public sealed class XCoordsAssigner
	{
		/// <summary>
		/// coordinates assigner
		/// </summary>
        public XCoordsAssigner(Optioner optioner)
		{
			vertices = null;
			levels = null;
			rb = null;
			levelX = null;
			paging = null;
			nComp = 0;
			currLevelIndex = - 1;
			opt = optioner;
			// The paging helper exists only when paging is enabled; every use of it below is
			// guarded by the same flag.
			if (opt.pagingFlag)
			{
				paging = new Paging(opt);
			}
		}

		private Optioner opt;
		private Vertex[] vertices;
		private Vertex[][] levels;
		private RightBound rb;
		private int[] levelX;
		private Paging paging;
		private int nComp;
		private int currLevelIndex;
		private int direction;
		private int blockStart;
		private int blockEnd;
		private int shiftSum;
		private int shiftCount;

		/// <summary>
		/// assigns X coordinates to the vertices of each level.
		/// </summary>
		public void  assignXCoords(Vertex[] vertices, Edge[] edges, Vertex[][] levels, RightBound startX)
		{
			
			this.vertices = vertices;
			this.levels = levels;
			this.rb = startX;

			// Order matters: initiateLevels fills levelX, which placeNodes and paginateNodes read,
			// and findComponents sets the component numbers and nComp that nodesOptimization
			// needs. initiateLevels reads vertex bottoms, so Y coordinates must already be
			// assigned, and levels needs at least one entry.
			initiateLevels();
			findComponents();
			placeNodes();
			improveNodesPositions();
		}

		/// <summary>
		/// returns the interval chosen by algorithms between two vertices.
		/// </summary>
		public int getNodesHSpace(Vertex v1, Vertex v2)
		{
			// Only valid for two vertices side by side in one level, v2 directly right of v1; any
			// other pair throws.
			if (v1.level != v2.level || v2.absPos != v1.absPos + 1)
			{
				throw new java.lang.RuntimeException("XCAS001");
			}

			int space;
			if (v1.isDummy)
			{
				// Two dummies use nDummiesSpaceH, a dummy next to a real vertex uses nDummySpaceH,
				// and two real vertices use nSpaceH.
				space = (!v2.isDummy)?opt.nDummySpaceH:opt.nDummiesSpaceH;
			}
			else if (v2.isDummy)
			{
				space = opt.nDummySpaceH;
			}
			else
			{
				space = opt.nSpaceH;
			}	

			// Gap from v1's right edge to v2's left edge, e.g. space 10, rightExt 3,
			// rightMediumExt 2 and v2.leftExt 4 give 19.
			int sp = space + v1.rightExt + v1.rightMediumExt + v2.leftExt;
			return sp;
		}

		/// <summary>
		/// places the vertices of each level side by side, starting at the initial X coordinate of the level.
		/// </summary>
		private void  placeNodes()
		{
			var instance_this = this;
			for (int i = 0; i < levels.Length; i++)
			{
				Vertex[] currLevel = levels[i];
				if (currLevel.Length > 0)
				{
					// The first vertex is offset by its leftExt so that its left extension, not
					// its box, starts at levelX.
					currLevel[0].setX(levelX[i] + currLevel[0].leftExt);
				}
				for (int j = 1; j < currLevel.Length; j++)
				{
					Vertex v = currLevel[j];
					Vertex prev = currLevel[j - 1];

					// Each later vertex is packed at the minimum spacing from its left neighbour.
					v.setX(prev.getRight() + getNodesHSpace(prev, v));
				}
			}
			instance_this.paginateNodes(- 1);
			for (int i = 0; i < levels.Length; i++)
			{
				Vertex[] currLevel = levels[i];
				if (currLevel.Length >= 1)
				{
					// Pagination may have moved vertices, so levelX is reset to where each level
					// now starts. Later left shifts in paginateNodes measure from these values.
					levelX[i] = currLevel[0].getLeft() - currLevel[0].leftExt;
				}
			}
		}

		/// <summary>
		/// moves the vertices of each level towards their neighbours in the adjacent levels,
		/// first level by level downwards and then upwards, for the configured number of iterations.
		/// </summary>
		private void  improveNodesPositions()
		{
			int phase1 = opt.nXCoordsPhase1Iterations;
			int phase2 = opt.nXCoordsPhase2Iterations;
			// The first phase1 iterations align against one side only: upper level on the downward
			// sweep, lower level on the upward sweep. The remaining phase2 iterations use both
			// sides.
			for (int iter = 0; iter < phase1 + phase2; iter++)
			{
				// Starts at 1 because level 0 has no upper level; the upward sweep likewise starts
				// one above the last level.
				for (int i = 1; i < levels.Length; i++)
				{
					alignLevel(i, iter < phase1 ? - 1 : 0);
					paginateNodes(i);
				}
				nodesOptimization();
				for (int i = levels.Length - 2; i >= 0; i--)
				{
					alignLevel(i, iter < phase1 ? 1 : 0);
					paginateNodes(i);
				}
				nodesOptimization();
			}
		}

		/// <summary>
		/// moves each vertex of a level, from right to left, towards the mean position of its
		/// neighbours. A negative direction uses the upper level, a positive one the lower level
		/// and zero both of them.
		/// </summary>
		private void  alignLevel(int level, int dir)
		{
			currLevelIndex = level;
			direction = dir;
			Vertex[] currLevel = levels[level];
			// Right to left, with an empty block for each vertex: blockStart greater than blockEnd
			// marks the block as empty.
			for (int i = currLevel.Length - 1; i >= 0; i--)
			{
				shiftSum = 0;
				shiftCount = 0;
				blockStart = 0;
				blockEnd = - 1;
				alignVertex(currLevel[i]);
			}
		}

		/// <summary>
		/// adds a vertex to the block being moved and shifts the block as far as the
		/// neighbouring vertices of the level allow, taking the blocking vertex into the block.
		/// </summary>
		private void  alignVertex(Vertex v)
		{
			Vertex[] currLevel = levels[currLevelIndex];
			int pos = v.absPos;
			// An empty block becomes just this vertex; otherwise the block grows to include it.
			if (blockStart > blockEnd)
			{
				blockStart = blockEnd = pos;
			}
			else
			{
				blockStart = System.Math.Min(blockStart, pos);
				blockEnd = System.Math.Max(blockEnd, pos);
			}

			foreach (Link link in v.myLinks)
			{
				Vertex n = link.myVertex;
				// A non-negative direction counts lower neighbours and a non-positive one upper
				// neighbours, so zero counts both.
				if (direction >= 0 && n.level == currLevelIndex + 1 || direction <= 0 && n.level == currLevelIndex - 1)
				{
					// Adds the distance between the two centres, e.g. neighbour at 100..140 and v
					// at 50..70 add 120 - 60 = 60. Sums persist across the recursive calls, so
					// they cover every vertex in the block.
					shiftSum += (n.getLeft() + n.getRight() - v.getLeft() - v.getRight()) / 2;
					shiftCount++;
				}
			}

			// A block with no counted neighbours is not moved.
			if (shiftCount == 0)
			{
				return;
			}

			// Integer mean of the centre distances, truncated toward zero.
			int shift = shiftSum / shiftCount;
			if (shift > 0)
			{
				// The rightmost vertex of a level has no right limit and takes the whole shift.
				if (blockEnd < currLevel.Length - 1)
				{
					Vertex last = currLevel[blockEnd];
					Vertex next = currLevel[blockEnd + 1];
					// Room left before the block would come closer to its right neighbour than
					// getNodesHSpace allows.
					int free = next.getLeft() - last.getRight() - getNodesHSpace(last, next);
					// When the room is too small, the block moves only up to the neighbour. The
					// neighbour then joins the block, and the shift is recomputed with its links
					// included.
					if (free < shift)
					{
						shiftBlock(free);
						alignVertex(next);
						return;
					}
				}
			}
			else if (shift < 0 && blockStart > 0)
			{
				Vertex first = currLevel[blockStart];
				Vertex prev = currLevel[blockStart - 1];
				int free = first.getLeft() - prev.getRight() - getNodesHSpace(prev, first);
				if (free < - shift)
				{
					shiftBlock(- free);
					alignVertex(prev);
					return;
				}
			}
			shiftBlock(shift);
		}

		/// <summary>
		/// shifts horizontally the block of vertices being moved in the current level.
		/// </summary>
		private void  shiftBlock(int delta)
		{
			if (delta == 0)
			{
				return;
			}
			Vertex[] currLevel = levels[currLevelIndex];
			for (int i = blockStart; i <= blockEnd; i++)
			{
				Vertex v = currLevel[i];
				v.setX(v.getLeft() + delta);
			}
			// Moving the block by delta moves each counted centre distance by delta, e.g. shiftSum
			// 30 over 3 links shifted by 4 leaves 18, a mean of 6.
			shiftSum -= delta * shiftCount;
		}

		/// <summary>
		/// moves all vertices left so that the closest level starts at its initial X coordinate,
		/// and paginates the given level, or every level if it is negative or if the vertices were moved.
		/// </summary>
		private void  paginateNodes(int level)
		{
			// Smallest offset of any non-empty level's start from its levelX; it may be negative.
			// With no vertices it stays Int32.MaxValue, and no vertex is moved.
			int minShift = System.Int32.MaxValue;
			for (int i = 0; i < levels.Length; i++)
			{
				Vertex[] currLevel = levels[i];
				if (currLevel.Length != 0)
				{
					Vertex first = currLevel[0];
					int shift = first.getLeft() - first.leftExt - levelX[i];
					minShift = System.Math.Min(minShift, shift);
				}
			}
			// Every level moves by the same amount, so relative positions are kept and the closest
			// level lands exactly on its levelX.
			if (minShift != 0)
			{
				for (int i = 0; i < levels.Length; i++)
				{
					foreach (Vertex v in levels[i])
					{
						v.setX(v.getLeft() - minShift);
					}
				}
				// A global shift changes every level's position, so all levels are paginated
				// again, not only the given one.
				if (opt.pagingFlag)
				{
					for (int i = 0; i < levels.Length; i++)
					{
						paginateNode(i);
					}
				}
			}
			else if (opt.pagingFlag)
			{
				if (level >= 0)
				{
					paginateNode(level);
				}
				else
				{
					for (int i = 0; i < levels.Length; i++)
					{
						paginateNode(i);
					}
				}
			}
		}

		/// <summary>
		/// paginates a node in a specified level.
		/// </summary>
		private void  paginateNode(int level)
		{
			Vertex[] currLevel = levels[level];
			for (int i = 0; i < currLevel.Length; i++)
			{
				Vertex v = currLevel[i];
				int left;
				if (i == 0)
				{
					// The first vertex may not start left of startX, nor left of levelX less
					// nComponentsSpace plus nMinComponentsSpace.
					left = System.Math.Max(opt.startX, levelX[level] - opt.nComponentsSpace + opt.nMinComponentsSpace);
				}
				else
				{
					Vertex prev = currLevel[i - 1];
					// Lower bound for a later vertex, measured at its left extension. Vertices go
					// left to right, so the bound uses the already paginated previous vertex.
					left = prev.getRight() + getNodesHSpace(prev, v) - v.leftExt;
				}
				int i0 = v.getLeft() - v.leftExt;
				int w = v.getWidth() + v.leftExt + v.rightExt;

				// The box passed to paging spans both side extensions; false selects the
				// horizontal direction.
				i0 = paging.paginate(i0, w, left, System.Int32.MaxValue, false);

				v.setX(i0 + v.leftExt);
			}
		}

		/// <summary>
		/// Assigns the initial left-to-right ordering between vertices in each of the vertical
		/// components. Two vertices are said to be in the same component if there is a non-horizontal
		/// path joining the first vertex to the second one.
		/// </summary>
		private void  findComponents()
		{
			// Zero marks a vertex not yet assigned; components are numbered from 1.
			for (int i = 0; i < vertices.Length; i++)
			{
				vertices[i].myVerticalComponent = 0;
			}

			{
				int i = 0;
				nComp = 0;
				for (; i < vertices.Length; i++)
				{
					if (vertices[i].myVerticalComponent == 0)
					{
						var instance_this = this;
						instance_this.findComponent(++nComp, vertices[i]);
					}
				}
			}
		}

		/// <summary>
		/// Recursive method used by function <function>findComponents</function>.
		/// </summary>
		private void  findComponent(int component, Vertex v)
		{
			var instance_this = this;
			v.myVerticalComponent = component;
			Link[] myLinks = v.myLinks;
			for (int i = 0; i < myLinks.Length; i++)
			{
				// Only links to other levels join components; a same-level link alone keeps two
				// vertices apart. Recursion depth grows with component size.
				if (v.level != myLinks[i].myVertex.level && myLinks[i].myVertex.myVerticalComponent == 0)
				{
					instance_this.findComponent(component, myLinks[i].myVertex);
				}
			}
		}

		/// <summary>
		/// This function tries to eliminate the distance between two vertical components trough horizontal movement.
		/// </summary>
		private void  nodesOptimization()
		{
			var instance_this = this;
			// A single component has nothing to be separated from.
			if (nComp == 1)
			{
				return ;
			}
			bool nodesOptimizationFlag = true;
			while (nodesOptimizationFlag == true)
			{
				nodesOptimizationFlag = false;
				// Component 1 is never moved; the others move relative to it.
				for (int i = 2; i <= nComp; i++)
				{
					nodesOptimizationFlag |= instance_this.execNodesOptimization(i);
					continue;
				}
			}
			// Components may have moved, so all levels are paginated again.
			instance_this.paginateNodes(- 1);
		}

		private bool  execNodesOptimization(int component)
		{
			// ml is the largest allowed left move (zero or negative) and mr the largest right
			// move, taken over every vertex whose neighbour in its level belongs to another
			// component.
			int ml = System.Int32.MinValue;
			int mr = System.Int32.MaxValue;
			int cl = 0;
			int cr = 0;
			for (int j = 0; j < vertices.Length; j++)
			{
				Vertex v = vertices[j];
				if (v.myVerticalComponent != component)
					continue;

				int level = v.level;
				Vertex[] curLevel = levels[level];
				int absPos = v.absPos;

				if (absPos > 0)
				{
					Vertex vl = curLevel[absPos - 1];
					if (vl.myVerticalComponent != component)
					{
						ml = System.Math.Max(ml, vl.getRight() + getNodesHSpace(vl, v) - v.getLeft());
					}
				}

				if (absPos < curLevel.Length - 1)
				{
					Vertex vr = curLevel[absPos + 1];
					if (vr.myVerticalComponent != component)
					{
						mr = Math.Min(mr, vr.getLeft() - getNodesHSpace(v, vr) - v.getRight());
					}
				}


				// Counts same-level links to other components that lie left (cl) and right (cr) of
				// the vertex.
				Link[] hl = v.myLinks;
				for (int k = 0; k < hl.Length; k++)
				{
					Vertex n = hl[k].myVertex;

					if (n.level == level && n.myVerticalComponent != component)
					{
						if (n.absPos < absPos)
						{
							cl++;
						}
						else
						{
							cr++;
						}
					}
				}
			}

			// A positive ml or negative mr means spacing is already violated, which throws.
			if (ml > 0 || mr < 0)
			{
				throw new java.lang.RuntimeException("XCAS002");
			}

			int shiftVal;
			// The component moves its full free room toward the side with more links, e.g. ml -12,
			// mr 30, cl 2, cr 1 gives -12. A tie leaves it in place.
			if (cl > cr)
			{
				shiftVal = ml;
			}
			else if (cr > cl)
			{
				shiftVal = mr;
			}
			else
			{
				shiftVal = 0;
			}

			if (shiftVal != 0)
			{
				for (int j = 0; j < vertices.Length; j++)
				{
					Vertex v = vertices[j];
					if (v.myVerticalComponent == component)
					{
						v.setX(v.getLeft() + shiftVal);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// functions used to assign initial X coordinates of each vertex in a specified level.
		/// </summary>
		private void  initiateLevels()
		{
			var instance_this = this;
			{
				this.levelX = new int[levels.Length];
			}
			// Each level's start X comes from rb, queried for the Y range below the previous
			// level.
			this.levelX[0] = rb.getMaxX(0, System.Int32.MaxValue);
			for (int i = 1; i < levels.Length; i++)
			{
				Vertex[] prevLevel = levels[i - 1];
				// An empty previous level leaves this at Int32.MinValue.
				int prevLevelMaxY = System.Int32.MinValue;
				for (int j = 0; j < prevLevel.Length; j++)
				{
					Vertex v = prevLevel[j];
					// The lowest point includes each vertex's bottom extension.
					prevLevelMaxY = System.Math.Max(prevLevelMaxY, v.getBottom() + v.bottomExt);
				}

				this.levelX[i] = this.rb.getMaxX(prevLevelMaxY, System.Int32.MaxValue);
			}
		}

		/// <summary>
		/// returns a copy of this <code>XCoordsAssigner</code>
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// returns the string representation of this object.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
