/*
 * Holds an element with its map rectangle and orders such pairs by rectangle X, from largest to
 * smallest, for the image map.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using System;
using System.Collections;
using Drawing = System.Drawing;

namespace Elrevia.Together.GenDoc.DiagramDrawing
{
	public class MapInfo
	{
		private System.Drawing.Rectangle rectangle;
		private Element element;
		
		public MapInfo(Element element, Drawing.Rectangle rect)
		{
			this.element = element;
			this.rectangle = rect;
		}
		
		public Drawing.Rectangle getRectangle()
		{
			return this.rectangle;
		}
		
		public Element getElement()
		{
			return this.element;
		}
	}
	
	public class MapInfoComparer : IComparer
	{
		/// <summary>
		/// Compares only X, so equal X gives 0 whatever Y is. X 50 against X 20 returns -1, so the
		/// box at 50 sorts first.
		/// </summary>
		public int Compare(System.Object first, System.Object second)
		{
			MapInfo o1 = (MapInfo) first;
			MapInfo o2 = (MapInfo) second;
			if (o1.getRectangle().X == o2.getRectangle().X)
				return 0;
			if (o1.getRectangle().X < o2.getRectangle().X)
				return 1;
			else
				return - 1;
		}
	}
}
