/*
 * Aims message links along the middle of a link. Label positioning is run for the message links
 * first. Then each link's direction is set to the angle of the segment that holds the link's
 * midpoint by length, or to that angle plus π for messages marked as reversed.
 */
using System;
using System.Collections;
using System.Drawing;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
    public class ShapeUtils
    {

        /**
         * Update mesages positions in sequence diagram
         */
        public static void updateMessagePositions(ILinkShape cLink, Hashtable messages)
        {
            LinkLabelsPositioner.updateLabelsGroup(messages.Keys, 2, cLink);
            setMessagesDirection(messages, cLink);         
        }
		
		/// <summary>
		/// Each key must be a CMessageLinkShape, because as gives null for other types and the call
		/// on it then fails. Each value is a bool that is true for the link's own direction, and
		/// links with fewer than two points are skipped.
		/// </summary>
		public static void setMessagesDirection(Hashtable messages, ILinkShape link)
		{
			if(link.pointCount() < 2)
			{
				return;
			}
			
			Point src = Point.Empty;
			Point dst = Point.Empty;
			findMiddlePoint(link, ref src, ref dst);
			//get direction of messages
			double direction= tangens(src, dst);
			
			//set messages direction
			IDictionaryEnumerator mesEnu = messages.GetEnumerator();
			while(mesEnu.MoveNext())
			{
				CMessageLinkShape link1 = mesEnu.Key as CMessageLinkShape;
				bool positive = (bool)mesEnu.Value; 
				if(positive)
				{
					link1.setDirection(direction);
				}
				else
				{
					link1.setDirection(direction + Math.PI);
				}
			}			
		}
		
		
		/// <summary>
		/// The first pass sums the segment lengths, and the second walks the segments until the
		/// running total passes half. For the points (0,0), (10,0), (10,30) the length is 40 and
		/// half is 20, so the result is the segment (10,0)-(10,30).
		/// </summary>
		private static void findMiddlePoint(ILinkShape link, ref Point src, ref Point dst)
		{
			//get link length
			double linkLength = 0;
			int i;
			for(i = 1; i < link.pointCount(); ++i)
			{
				src = link.getPointAt(i - 1);
				dst = link.getPointAt(i);				
				linkLength += getLengthBetweenPoints(src, dst);
			}
			
			double middleLength = linkLength/2;
			linkLength = 0;
			double dstLength = 0;
			for(i = 1; i < link.pointCount(); ++i)
			{
				src = link.getPointAt(i - 1);
				dst = link.getPointAt(i);
				dstLength = getLengthBetweenPoints(src, dst);
				if((linkLength + dstLength) > middleLength)
				{
					return;
				}
				else
				{
					linkLength += dstLength;
				}
			}
		}
		
		private static double getLengthBetweenPoints(Point pointA, Point pointB)
		{
			return Math.Sqrt((pointA.X - pointB.X)*(pointA.X - pointB.X) + 
				(pointA.Y - pointB.Y)*(pointA.Y - pointB.Y));
		}
		
		/// <summary>
		/// Full-circle angle: atan gives the slope angle, and π is added when the segment points
		/// left. A vertical segment divides by zero, which gives an infinity and so an angle of
		/// ±π/2.
		/// </summary>
		private static double tangens(Point src, Point dst)
       {
			double tang = Math.Atan((double)(dst.Y - src.Y)/(double)(dst.X - src.X));
			if(dst.X < src.X)
				return Math.PI + tang;
			return tang;
		}		
	}
}
