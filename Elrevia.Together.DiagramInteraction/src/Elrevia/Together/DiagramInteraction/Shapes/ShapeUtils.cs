/*
 * Turns message arrows to follow a link. It finds the segment that holds the midpoint of the
 * link's total length and computes that segment's angle. Messages running with the link get this
 * angle, and the others get it plus π. Links with fewer than two points are left alone.
 */
using System;
using System.Collections;
using System.Drawing;

using Elrevia.Together.DrawingSurface.Shapes.Link;
using Elrevia.Together.DrawingSurface.Shapes.Node;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	public class ShapeUtils
	{
		/// <summary>
		/// Each key in messages must be a CMessageLinkShape, and each value a bool that says
		/// whether the message runs forward along the link.
		/// </summary>
		public static void setMessagesDirections( ILinkShape link, SortedList messages, bool fireChanged )
		{
			if( link.PointCount < 2 )
			{
				return;
			}
			Point p0 = Point.Empty;
			Point p1 = Point.Empty;
			directionPoints( link, out p0, out p1 );
			double angle = getDirection( p0, p1 );

			IDictionaryEnumerator entries = messages.GetEnumerator();
			while( entries.MoveNext() )
			{
				CMessageLinkShape msg = entries.Key as CMessageLinkShape;
				bool forward = ( bool )entries.Value;
				if( forward )
				{
					msg.setDirection( angle, fireChanged );
				}
				else
				{
					msg.setDirection( angle + Math.PI, fireChanged );
				}
			}
		}
		public static void setMessageDirection( ILinkShape link, CMessageLinkShape msg, bool forward, bool fireChanged )
		{
			if( link.PointCount < 2 )
			{
				return;
			}
			Point p0 = Point.Empty;
			Point p1 = Point.Empty;
			directionPoints( link, out p0, out p1 );
			double angle = getDirection( p0, p1 );
			if( forward )
			{
				msg.setDirection( angle, fireChanged );
			}
			else
			{
				msg.setDirection( angle + Math.PI, fireChanged );
			}
		}
		
		/// <summary>
		/// Example: for points (0,0), (10,0), (10,30) the total is 40 and the half is 20. The first
		/// segment ends at 10, and the second reaches 40, which passes 20, so it returns (10,0) and
		/// (10,30). If no segment passes the half, the last segment is returned.
		/// </summary>
		private static void directionPoints( ILinkShape link, out Point p0, out Point p1 )
		{
			double length = 0.0;
			p0 = Point.Empty;
			p1 = Point.Empty;
			double step;
			
			for( int i = 1; i < link.PointCount; i++ )
			{
				p0 = link.getPointAt( i-1 );
				p1 = link.getPointAt( i );
				length += getDistance( p0, p1 );
			}

			double half = length/2.0;
			length = 0.0;
			step = 0.0;
			for( int i = 1; i < link.PointCount; i++ )
			{
				p0 = link.getPointAt( i-1 );
				p1 = link.getPointAt( i );
				step = getDistance( p0, p1 );
				if( length + step > half )
				{
					return;
				}
				length += step;
			}
		}

		private static double getDistance( Point p0, Point p1 )
		{
			return Math.Sqrt( ( p0.X-p1.X )*( p0.X-p1.X ) + ( p0.Y-p1.Y )*( p0.Y-p1.Y ) );
		}

		/// <summary>
		/// Gives the angle from p1 to p2 in radians. Example: from (0,0) to (-10,-10), Atan(1) is
		/// π/4, and because p2 lies to the left the result becomes π plus π/4, that is 5π/4.
		/// </summary>
		private static double getDirection( Point p1, Point p2 )
		{
			double angle = 0.0;
			try
			{
				angle = Math.Atan( ( double )( p2.Y-p1.Y )/( double )( p2.X-p1.X ) );
			}
			catch
			{
			}
			if( p2.X < p1.X )
			{
				return Math.PI + angle;
			}
			else
			{
				return angle;
			}
		}
	}
}
