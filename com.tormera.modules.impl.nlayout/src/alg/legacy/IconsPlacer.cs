/*
 * For each edge with at least two points, finds an anchor for every icon on the routed polyline,
 * moves end icons a bounded distance along their segment, and then sets the icon box around that
 * anchor by its vertical code. When a lines manager is present and rejects the box, the icon is
 * placed once more on the mirrored side. It is then added to the manager, so icons placed later
 * are checked against it. Both public overloads feed the private per-edge method.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	/// Puts the icons of routed edges beside their lines: icons near the source or target at
	/// that end of the edge, medium icons at the middle of their segment, each above, under, on
	/// or aside the line as its vertical position says. An icon that clashes with what the
	/// lines manager holds is tried on the other side of the line; placed icons are recorded.
	/// </summary>
	public sealed class IconsPlacer
	{
		private Optioner optioner;
		private LinesManager linesManager;

		public IconsPlacer(Optioner optioner, LinesManager linesManager, bool transponate)
		{
			this.optioner = optioner;
			this.linesManager = linesManager;
		}

		public void placeIcons(Edge[] edges)
		{
			for (int i = 0; i < edges.Length; i++)
			{
				placeIcons(edges[i]);
			}
		}

		public void placeIcons(java.util.Vector edges)
		{
			for (int i = 0; i < edges.size(); i++)
			{
				placeIcons((Edge) edges.elementAt(i));
			}
		}

		private void placeIcons(Edge edge)
		{
			int count = edge.getPointCount();
			// With fewer than two points there is no segment, so the icons of this edge are left
			// where they are.
			if (count < 2)
			{
				return;
			}
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				int segment;
				Point from;
				Point to;
				int baseX;
				int baseY;
				if (icon.getHorPos() == Icon.NearSrcPos)
				{
					segment = 0;
					from = edge.getPointAt(0);
					to = edge.getPointAt(1);
					baseX = from.x;
					baseY = from.y;
				}
				else if (icon.getHorPos() == Icon.NearDstPos)
				{
					// At the target end, from is the last point and to is the one before it, so
					// the offset below moves back toward the source.
					segment = count - 2;
					from = edge.getPointAt(count - 1);
					to = edge.getPointAt(count - 2);
					baseX = from.x;
					baseY = from.y;
				}
				else
				{
					// A stored segment is kept only if it names a real segment, 0 to count-2;
					// otherwise the middle one is used, e.g. 5 points give (5-2)/2 = segment 1.
					segment = icon.getSegment() >= 0 && icon.getSegment() < count - 1 ? icon.getSegment() : (count - 2) / 2;
					from = edge.getPointAt(segment);
					to = edge.getPointAt(segment + 1);
					baseX = (from.x + to.x) / 2;
					baseY = (from.y + to.y) / 2;
				}
				icon.setSinCosForLine(from, to);
				if (icon.getHorPos() != Icon.MediumPos)
				{
					double length = System.Math.Sqrt((double) (to.x - from.x) * (to.x - from.x) + (double) (to.y - from.y) * (to.y - from.y));
					int along = optioner.nIconsSpace + icon.getIconsDistCorrection();
					if (length > 0)
					{
						// The offset is capped at half the segment, so an end icon never passes
						// the middle. E.g. space 10, correction 0, from (0,0) to (12,0): along =
						// min(10, 6) = 6, so the base becomes (6,0). A zero-length segment skips
						// this and keeps the end point.
						along = (int) System.Math.Min(along, length / 2);
						baseX += (int) System.Math.Round((to.x - from.x) * along / length);
						baseY += (int) System.Math.Round((to.y - from.y) * along / length);
					}
				}
				icon.setBasePoint(new Point(baseX, baseY, icon));
				place(icon, icon.getVertPos(), baseX, baseY);
				if (linesManager != null && !linesManager.isCorrect((GRectangle) icon))
				{
					// The mirrored placement is not checked again; the icon is added in that
					// position either way.
					place(icon, otherSide(icon.getVertPos()), baseX, baseY);
				}
				if (linesManager != null)
				{
					linesManager.add((GRectangle) icon);
				}
				icon.process();
			}
		}

		/// <summary>
		/// Only the four corner codes have a mirror; aside, on and any other code come back
		/// unchanged, so a retry puts those icons in the same place.
		/// </summary>
		private static int otherSide(int vertPos)
		{
			switch (vertPos)
			{
				case Icon.AboveLeftPos:
					return Icon.UnderLeftPos;
				case Icon.UnderLeftPos:
					return Icon.AboveLeftPos;
				case Icon.AboveRightPos:
					return Icon.UnderRightPos;
				case Icon.UnderRightPos:
					return Icon.AboveRightPos;
				default:
					return vertPos;
			}
		}

		/// <summary>
		/// Corner codes keep a gap of nIconsSpace on both axes from the base. E.g. AboveLeftPos, w
		/// 20, h 10, space 4 at (100,50) gives (76,36). AsidePos centres the box vertically to the
		/// right of the base, and every other code centres it on the base.
		/// </summary>
		private void place(Icon icon, int vertPos, int baseX, int baseY)
		{
			int space = optioner.nIconsSpace;
			int w = icon.getWidth();
			int h = icon.getHeight();
			int x;
			int y;
			switch (vertPos)
			{
				case Icon.AboveLeftPos:
					x = baseX - w - space;
					y = baseY - h - space;
					break;
				case Icon.AboveRightPos:
					x = baseX + space;
					y = baseY - h - space;
					break;
				case Icon.UnderLeftPos:
					x = baseX - w - space;
					y = baseY + space;
					break;
				case Icon.UnderRightPos:
					x = baseX + space;
					y = baseY + space;
					break;
				case Icon.AsidePos:
					x = baseX + space;
					y = baseY - h / 2;
					break;
				default:
					x = baseX - w / 2;
					y = baseY - h / 2;
					break;
			}
			icon.setX(x);
			icon.setY(y);
		}
	}
}
