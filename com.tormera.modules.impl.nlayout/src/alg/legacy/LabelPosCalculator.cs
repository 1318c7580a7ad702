using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	/// LabelPosCalculator class
	/// Transforms position of label into parameters that describe its position relative to the Link(s)
	/// and vice versa.
	/// Parameters: length - a distance between a center of the label and a center of the link
	/// angle - an angle of vector having length and start in the center of the Link and end in the
	/// center of the label.
	/// Parameter angle is relative to the angle of the Link, get in the direction from linkStart to linkEnd.
	/// Consider semicircle above the Link, this semicircle is divided in four zones, edged with angles 0, 
	/// PI/4, PI/2, 3*PI/4 and PI. Label placed in the zone 1 has parameter anlge in range
	/// (PI/4; 2*PI/4), in the zone 2 parameter angle has value (PI/2; 3*PI/4) and so on.
	/// </summary>
	public class LabelPosCalculator
	{
		// link
		private java.awt.Point myLinkStart;
		private java.awt.Point myLinkEnd;
		// label
		private java.awt.Point myLabelPos;
		private java.awt.Point myLinkCenter;
		private double myAngle;
		private double myLength;
		private double myLinkAngle;
		/// <summary>
		/// Calculates label position as parameters relative to the Link.
		/// </summary>
		/// <param name="linkStart">link starting position</param>
		/// <param name="linkEnd">link end position</param>
		/// <param name="lblPos">label position</param>
		/// <returns>LabelPosCalculator</returns>
		public static LabelPosCalculator calcParamsByPosition(global::java.awt.Point linkStart, global::java.awt.Point linkEnd, global::java.awt.Point lblPos)
		{
			LabelPosCalculator labelPosCalculator = new LabelPosCalculator(linkStart, linkEnd, lblPos);
			labelPosCalculator.calcParams();
			LabelPosCalculator result = labelPosCalculator;
			return result;
		}
		/// <summary>
		/// Calculate label position based on the relativly to link position parameters
		/// </summary>
		/// <returns>LabelPosCalculator Calculated position is returned in getLabelPos() method</returns>
		public static LabelPosCalculator calcPositionByParam(global::java.awt.Point linkStart, global::java.awt.Point linkEnd, double vectAngle, double vectLength)
		{
			LabelPosCalculator labelPosCalculator = new LabelPosCalculator(linkStart, linkEnd, vectAngle, vectLength);
			labelPosCalculator.calcLabelPos();
			LabelPosCalculator result = labelPosCalculator;
			return result;
		}

		/// <summary>
		/// Calculate an angle for the vector sent as parameter counterclockwise
		/// </summary>
		/// <param name="p">vector for which the angle is calculating</param>
		public static double calcAngleForVector(global::java.awt.Point p)
		{
			// A zero vector gives length 0, so sin and cos become NaN and the result is NaN.
			double length = global::java.lang.Math.sqrt((double) (p.x * p.x + p.y * p.y));
			double sin = (double) p.y / length;
			double cos = (double) p.x / length;
			// asin yields only 0..PI/2 here; the branches below use the signs of sin and cos to
			// map the quadrant into 0..2*PI.
			double angle = global::java.lang.Math.abs(global::java.lang.Math.asin(sin));
			if (sin >= 0.0 && cos < 0.0)
			{
				angle = 3.1415926535897931 - angle;
			}
			else
			{
				if (sin < 0.0 && cos < 0.0)
				{
					angle = 3.1415926535897931 + angle;
				}
				else
				{
					if (sin < 0.0 && cos >= 0.0)
					{
						angle = 6.2831853071795862 - angle;
					}
				}
			}
			double result = angle;
			return result;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="linkStart">position of the start of the Link</param>
		/// <param name="linkEnd">position of the end of the Link</param>
		/// <param name="vectAngle">
		/// angle of "central vector", that is vector 
		/// with the start of the Link and the end of 
		/// the label. Prameter angle is related to the
		/// angle of the line between label and link
		/// </param>
		/// <param name="vectLength">length of "central vector".</param>
		public LabelPosCalculator(global::java.awt.Point linkStart, global::java.awt.Point linkEnd, double vectAngle, double vectLength)
		{
			LabelPosCalculator labelPosCalculator = this;
			/* link */
			myLinkStart = new global::java.awt.Point(0, 0);
			myLinkEnd = new global::java.awt.Point(0, 0);
			/* label */
			myLabelPos = new global::java.awt.Point(0, 0);
			myLinkCenter = new global::java.awt.Point(0, 0);
			myAngle = 0.0;
			myLength = 0.0;
			myLinkAngle = 0.0;
			myLinkStart.setLocation(linkStart);
			myLinkEnd.setLocation(linkEnd);
			myAngle = vectAngle;
			myLength = vectLength;
			labelPosCalculator.calcLinkCenter();
			labelPosCalculator.calcLinkAngle();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="linkStart">position of the start of the Link</param>
		/// <param name="linkEnd">position of the end of the Link</param>
		/// <param name="lblPos">label position</param>
		public LabelPosCalculator(global::java.awt.Point linkStart, global::java.awt.Point linkEnd, global::java.awt.Point lblPos)
		{
			LabelPosCalculator labelPosCalculator = this;
			/* link */
			myLinkStart = new global::java.awt.Point(0, 0);
			myLinkEnd = new global::java.awt.Point(0, 0);
			/* label */
			myLabelPos = new global::java.awt.Point(0, 0);
			myLinkCenter = new global::java.awt.Point(0, 0);
			myAngle = 0.0;
			myLength = 0.0;
			myLinkAngle = 0.0;
			myLinkStart.setLocation(linkStart);
			myLinkEnd.setLocation(linkEnd);
			myLabelPos.setLocation(lblPos);
			labelPosCalculator.calcLinkCenter();
			labelPosCalculator.calcLinkAngle();
		}
		public virtual double getAngle()
		{
			double result = myAngle;
			return result;
		}
		public virtual double getLength()
		{
			double result = myLength;
			return result;
		}
		public virtual global::java.awt.Point getLabelPos()
		{
			global::java.awt.Point result = myLabelPos;
			return result;
		}
		private void calcLabelPos()
		{
			double angle = myLinkAngle + getAngle();
			// searches the end of the "central vector" (last parameter)
			myLabelPos.x = myLinkCenter.x + com.ms.vjsharp.util.Utilities.doubleToInt((double) myLength * global::java.lang.Math.cos(angle));
			// x sign does not depend on angle
			myLabelPos.y = myLinkCenter.y - com.ms.vjsharp.util.Utilities.doubleToInt((double) myLength * global::java.lang.Math.sin(angle));
		}
		private void calcParams()
		{
			// The y difference is taken centre minus label to match the flipped y axis of
			// calcAngleForVector.
			myLength = global::java.lang.Math.sqrt(global::java.lang.Math.pow((double) (myLabelPos.x - myLinkCenter.x), 2.0) + global::java.lang.Math.pow((double) (myLinkCenter.y - myLabelPos.y), 2.0));
			double vectorAngle = com.tormera.modules.impl.nlayout.alg.legacy.LabelPosCalculator.calcAngleForVector(new global::java.awt.Point(myLabelPos.x - myLinkCenter.x, myLinkCenter.y - myLabelPos.y));
			// we calculate angle of the "central vector"
			myAngle = vectorAngle - myLinkAngle;
			// we substract the angle of the Link
		}
		private void calcLinkAngle()
		{
			if (myLinkEnd.x == myLinkStart.x && myLinkEnd.y == myLinkStart.y)
			{
				// a link with coinciding ends has no direction, so its angle is taken as 0
				myLinkAngle = 0.0;
				return;
			}
			myLinkAngle = com.tormera.modules.impl.nlayout.alg.legacy.LabelPosCalculator.calcAngleForVector(new global::java.awt.Point(myLinkEnd.x - myLinkStart.x, myLinkStart.y - myLinkEnd.y));
			// we calculate angle of the Link counterclockwise
		}
		private void calcLinkCenter()
		{
			// finds the center of the Link
			myLinkCenter.setLocation(myLinkStart.x + (myLinkEnd.x - myLinkStart.x) / 2, myLinkStart.y - (myLinkStart.y - myLinkEnd.y) / 2);
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual object MemberwiseClone()
		{
			global::com.ms.vjsharp.lang.ObjectImpl.clone(this);
			object @object = base.MemberwiseClone();
			return @object;
		}
		[global::com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			string @string = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return @string;
		}
	}
}
