/*
 * Works out how much room the icons attached to edges need, using each icon's rectangle size.
 * Icons are sorted by a horizontal code (source end, destination end or middle) and a vertical
 * code, and a side code decides which vertical codes count. Per-edge methods sum or take the
 * maximum of qualifying icon extents, and the group overloads take the maximum over the group's
 * edges. Every icon is cast to GRectangle for its size, so an icon that is not one fails the cast.
 */
using System;

using Math = java.lang.Math;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public class IconSpacing
	{
		/// <summary>
		/// Side codes passed as where to the injection methods.
		/// </summary>
		public const int Above = 1;
		public const int Under = 2;
		public const int Left = 3;
		public const int Right = 4;

		/// <summary>
		/// Compared against Icon.getHorPos().
		/// </summary>
		private const int HOR_SRC = 1;
		private const int HOR_DST = 2;
		private const int HOR_MEDIUM = 3;

		/// <summary>
		/// Compared against Icon.getVertPos().
		/// </summary>
		private const int VERT_ABOVE_NAME = 10;
		private const int VERT_UNDER_NAME = 11;
		private const int VERT_ABOVE = 12;
		private const int VERT_UNDER = 13;
		private const int VERT_ALL = 14;
		private const int VERT_MIDDLE = 15;

		/// <summary>
		/// Sums the extents of icons at one end of the edge (source if srcFlag, else destination)
		/// whose vertical code is not excluded for the side where. Returns -1 when no icon
		/// qualifies, so a caller can tell no icons from icons of zero size. A where outside the
		/// four side codes excludes nothing.
		/// </summary>
		public static int calculateInjectionIconsSpace(Edge edge, bool srcFlag, int where)
		{
			int result = -1;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon curIcon = edge.getIconAt(i);
				int hor = curIcon.getHorPos();
				if ((srcFlag && hor != HOR_SRC) || (!srcFlag && hor != HOR_DST))
					continue;
				int vert = curIcon.getVertPos();
				switch (where)
				{
					case Left:
						if (vert == VERT_ABOVE || vert == VERT_UNDER)
							continue;
						break;
					case Right:
						if (vert == VERT_ABOVE_NAME || vert == VERT_UNDER_NAME)
							continue;
						break;
					case Above:
						if (vert == VERT_UNDER_NAME || vert == VERT_UNDER)
							continue;
						break;
					case Under:
						if (vert == VERT_ABOVE_NAME || vert == VERT_ABOVE)
							continue;
						break;
				}
				int iconSpace;
				// A directed icon always contributes its height, whichever side is asked for.
				if (curIcon.isDirected())
					iconSpace = ((GRectangle) curIcon).getHeight();
				else
				{
					if (where == Above || where == Under)
						iconSpace = ((GRectangle) curIcon).getHeight();
					else
						iconSpace = ((GRectangle) curIcon).getWidth();
				}

				// A middle icon counts for about half its size plus one: a size of 9 gives (9 + 1)
				// / 2 + 1 = 6.
				if (vert == VERT_MIDDLE)
					iconSpace = (iconSpace + 1) / 2 + 1;

				if (result == -1)
					result = 0;
				result += iconSpace;
			}
			return result;
		}

		/// <summary>
		/// Takes the maximum of two things per edge: the summed destination-end space (srcFlag
		/// false) and the space of each single middle icon. Middle icons are not summed. The result
		/// stays -1 only if no edge has a qualifying icon.
		/// </summary>
		public static int calculateInjectionIconsSpace(EdgesGroup group, int where)
		{
			int result = -1;
			Edge[] edges = group.myEdges;
			for (int edgeNumber = 0; edgeNumber < edges.Length; edgeNumber++)
			{
				Edge edge = edges[edgeNumber];
				result = Math.max(result, calculateInjectionIconsSpace(edge, false, where));
				for (int i = 0; i < edge.getIconCount(); i++)
				{
					Icon curIcon = edge.getIconAt(i);
					int hor = curIcon.getHorPos();
					if (hor != HOR_MEDIUM)
						continue;
					int vert = curIcon.getVertPos();
					switch (where)
					{
						case Left:
							if (vert == VERT_ABOVE || vert == VERT_UNDER)
								continue;
							break;
						case Right:
							if (vert == VERT_ABOVE_NAME || vert == VERT_UNDER_NAME)
								continue;
							break;
						case Above:
							if (vert == VERT_UNDER_NAME || vert == VERT_UNDER)
								continue;
							break;
						case Under:
							if (vert == VERT_ABOVE_NAME || vert == VERT_ABOVE)
								continue;
							break;
					}
					int iconSpace;
					if (curIcon.isDirected())
						iconSpace = ((GRectangle) curIcon).getHeight();
					else
					{
						if (where == Above || where == Under)
							iconSpace = ((GRectangle) curIcon).getHeight();
						else
							iconSpace = ((GRectangle) curIcon).getWidth();
					}

					if (vert == VERT_MIDDLE)
						iconSpace = (iconSpace + 1) / 2 + 1;

					result = Math.max(result, iconSpace);
				}
			}
			return result;
		}

		/// <summary>
		/// Total width of the middle icons laid side by side, or 0 if there are none.
		/// </summary>
		public static int calculateMediumIconsSpace(Edge edge)
		{
			int result = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon curIcon = edge.getIconAt(i);
				if (curIcon.getHorPos() != HOR_MEDIUM) continue;
				result += ((GRectangle) curIcon).getWidth();
			}
			return result;
		}

		/// <summary>
		/// Any EdgeBase that is neither an Edge nor an EdgesGroup throws.
		/// </summary>
		public static int calculateMediumIconsHeight(EdgeBase edgeBase, int where)
		{
			if (edgeBase is Edge)
				return calculateMediumIconsHeight((Edge) edgeBase, where);
			else if (edgeBase is EdgesGroup)
				return calculateMediumIconsHeight((EdgesGroup) edgeBase, where);
			else
				throw new java.lang.RuntimeException("ICSP001");
		}

		/// <summary>
		/// A group needs as much height as its tallest member edge, or 0 for an empty group.
		/// </summary>
		public static int calculateMediumIconsHeight(EdgesGroup group, int where)
		{
			Edge[] edges = group.myEdges;
			int maxHeight = 0;
			for (int edgeNumber = 0; edgeNumber < edges.Length; edgeNumber++)
				maxHeight = Math.max(maxHeight, calculateMediumIconsHeight(edges[edgeNumber], where));
			return maxHeight;
		}

		/// <summary>
		/// max2 collects the heights of icons above the edge and max1 those below. VERT_ALL counts
		/// on both sides, and a VERT_MIDDLE icon is centred, so half its height falls on each side.
		/// A where of 0 or more adds the upper part, and 0 or less adds the lower part, so 0 adds
		/// both. Example: an above icon of 4, a middle icon of 10 and where 0 give max(4, 5) +
		/// max(0, 5) = 10. An unknown vertical code throws.
		/// </summary>
		public static int calculateMediumIconsHeight(Edge edge, int where)
		{
			int max1 = 0, max2 = 0;
			int maxCenter = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon curIcon = edge.getIconAt(i);
				if (curIcon.getHorPos() != HOR_MEDIUM) continue;
				int iconHeight = ((GRectangle) curIcon).getHeight();
				// A directed icon may be drawn turned, so its larger side is used.
				if (curIcon.isDirected())
					iconHeight = Math.max(iconHeight, ((GRectangle) curIcon).getWidth());

				switch (curIcon.getVertPos())
				{
					case VERT_ABOVE:
						max2 = Math.max(max2, iconHeight);
						break;
					case VERT_UNDER:
						max1 = Math.max(max1, iconHeight);
						break;
					case VERT_ABOVE_NAME:
						max2 = Math.max(max2, iconHeight);
						break;
					case VERT_UNDER_NAME:
						max1 = Math.max(max1, iconHeight);
						break;
					case VERT_ALL:
						max2 = Math.max(max2, iconHeight);
						max1 = Math.max(max1, iconHeight);
						break;
					case VERT_MIDDLE:
						maxCenter = Math.max(maxCenter, iconHeight);
						break;
					default:
						throw new java.lang.RuntimeException("ICSP002");
				}
			}
			int result = 0;
			if (where >= 0)
				result += Math.max(max2, maxCenter / 2);
			if (where <= 0)
				result += Math.max(max1, maxCenter / 2);

			return result;
		}

		/// <summary>
		/// Tallest source-end icon, or 0 if there is none. For a directed icon the width is used in
		/// place of the height.
		/// </summary>
		public static int calculateSrcIconHeight(Edge edge)
		{
			int result = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon curIcon = edge.getIconAt(i);
				if (curIcon.getHorPos() != HOR_SRC) continue;
				int iconHeight = !curIcon.isDirected() ? ((GRectangle) curIcon).getHeight() : ((GRectangle) curIcon).getWidth();
				result = Math.max(result, iconHeight);
			}
			return result;
		}

		/// <summary>
		/// Same rule as the source-end case, applied to destination-end icons.
		/// </summary>
		public static int calculateDstIconHeight(Edge edge)
		{
			int result = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon curIcon = edge.getIconAt(i);
				if (curIcon.getHorPos() != HOR_DST) continue;
				int iconHeight = !curIcon.isDirected() ? ((GRectangle) curIcon).getHeight() : ((GRectangle) curIcon).getWidth();
				result = Math.max(result, iconHeight);
			}
			return result;
		}
	}
}
