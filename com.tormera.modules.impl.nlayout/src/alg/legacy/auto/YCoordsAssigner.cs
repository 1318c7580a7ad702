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
	/// functions used to assign Y coordinates to nodes
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(48)]
	public sealed class YCoordsAssigner
	{
		/// <summary>
		/// functions used to assign Y coordinates to nodes
		/// </summary>
		public YCoordsAssigner(Optioner optioner)
		{
			paging = null;
			levels = null;
			opt = optioner;
			if (opt.pagingFlag)
			{
				paging = new Paging(opt);
			}
		}

		private Optioner opt;
		private Vertex[][] levels;
		private Paging paging;

		/// <summary>
		/// functions used to assign Y coordinates to node vertices and edge icons
		/// </summary>
		public void  assignYCoords(Vertex[] vertices, Edge[] edges, Vertex[][] levels, int startY)
		{
			this.levels = levels;
			int y0 = startY;
			// Levels are placed top to bottom; each starts below the lowest bottom extension of
			// the previous one.
			for (int i = 0; i < this.levels.Length; i++)
			{
				assignYCoords(i, y0);
				Vertex[] currLevel = this.levels[i];
				int maxBottom = System.Int32.MinValue;
				// Levels must be non-empty; the check runs after the level has been placed.
				if (currLevel.Length == 0)
				{
					throw new java.lang.RuntimeException("YCAS001");
				}
				for (int j = 0; j < currLevel.Length; j++)
				{
					Vertex v = currLevel[j];
					maxBottom = System.Math.Max(maxBottom, v.getBottom() + v.bottomExt);
				}
				// E.g. maxBottom 120 with nSpaceV 30 starts the next level at 150.
				y0 = maxBottom + opt.nSpaceV;
			}
		}

		/// <summary>
		/// assigns Y coordinates to a specified set of nodes
		/// </summary>
		public void  assignYCoords(int level, int startY)
		{
			int b = 0, c = 0;
			YCoordsAssigner instance_this = this;
			Vertex[] currLevel = levels[level];

			// Adds room for edge icons between this level and the previous one: the larger of the
			// icons on links leaving the previous level downward and those leaving this level
			// upward.
			if (level > 0)
			{
				b = instance_this.countIconsBelow(level - 1, 1);
				c = instance_this.countIconsBelow(level, - 1);
				startY += System.Math.Max(b, c);
			}

			int maxHeight = 0;
			int maxTopExt = 0;
			int maxBottomExt = 0;
			for (int i = 0; i < currLevel.Length; i++)
			{
				Vertex v = currLevel[i];
				maxHeight = System.Math.Max(maxHeight, v.getHeight());
				maxTopExt = System.Math.Max(maxTopExt, v.topExt);
				maxBottomExt = System.Math.Max(maxBottomExt, v.bottomExt);
			}


			if (opt.pagingFlag)
			{
				// The whole level band, tallest box plus largest extensions, goes to paging as one
				// block; true selects the vertical direction.
				int k = maxHeight + maxTopExt + maxBottomExt;
				startY = paging.paginate(startY, k, startY, System.Int32.MaxValue, true);
			}

			for (int i = 0; i < currLevel.Length; i++)
			{
				Vertex v = currLevel[i];
				// Dummy vertices are always centred, value 3.
				int just = (!v.isDummy)?opt.levelsJustification:3;
				// Value 4 picks per vertex: more links up gives top, more links down gives bottom,
				// a balance gives centre.
				if (just == 4)
				{
					int side = 0;
					Link[] links = v.myLinks;
					for (int j = 0; j < links.Length; j++)
					{
						Link link = links[j];
						int vl = link.myVertex.level;
						if (vl < level)
						{
							side += - 1;
						}
						else if (vl > level)
						{
							side++;
						}
					}
					if (side < 0)
					{
						just = 1;
					}
					else if (side > 0)
					{
						just = 2;
					}
					else
					{
						just = 3;
					}
				}
				int h = v.getHeight();
				int y1;
				switch (just)
				{
					
					case 1:  // top
						// Every case adds maxTopExt so that the largest top extension fits above
						// the boxes.
						y1 = startY + maxTopExt;
						break;
					
					case 2:  // bottom
						y1 = startY + maxTopExt + (maxHeight - h);
						break;
					
					case 3:  // center
						// E.g. maxHeight 40 and h 25 give an offset of 7 after integer division.
						y1 = startY + maxTopExt + ((maxHeight - h) / 2);
						break;
					
					// Any justification other than 1 to 4 throws.
					default: 
						throw new java.lang.RuntimeException("YCAS002");
					
				}
				// Each real vertex is paginated with its own extensions and startY as lower bound;
				// dummies keep the level position.
				if (opt.pagingFlag && ! v.isDummy)
				{
					// only for nodes
					int newHeight = h + v.topExt + v.bottomExt;
					y1 = paging.paginate(y1 - v.topExt, newHeight, startY, System.Int32.MaxValue, true) + v.topExt;
				}
				v.setY(y1);
			}
		}

		/// <summary>
		/// Finds the largest height of icons with horPos 3 on links from this level to level + side; a
		/// directed icon adds its width as well. The result is a maximum, not a sum.
		/// </summary>
		private int countIconsBelow(int level, int side)
		{
			Vertex[] vertices = levels[level];
			int maxIconHeight = 0;
			for (int i = 0; i < vertices.Length; i++)
			{
				Vertex v = vertices[i];
				for (int j = 0; j < v.myLinks.Length; j++)
				{
					Link link = v.myLinks[j];
				    if (link.myVertex.level == level + side)
					{
						Edge e = link.myEdge;
						for (int k = 0; k < e.getIconCount(); k++)
						{
							Icon ic = e.getIconAt(k);
							int horPos = ic.getHorPos();
							if (horPos == 3)
							{
								bool directed = ic.isDirected();
								int iH = (!directed)?ic.getHeight():ic.getWidth() + ic.getHeight();
								maxIconHeight = System.Math.Max(maxIconHeight, iH);
							}
						}
					}
				}
			}
			int maxH = maxIconHeight;
			return maxH;
		}

		/// <summary>
		/// returns a copy of this <code>YCoordsAssigner</code>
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
