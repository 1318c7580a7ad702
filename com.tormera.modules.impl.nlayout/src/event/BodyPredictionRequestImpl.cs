using System;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Request to predict an edge body while one of its bend points or segments is dragged.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/BodyPredictionRequest;")]
	public class BodyPredictionRequestImpl:com.tormera.modules.nlayout.@event.BodyPredictionRequest
	{
		/// <summary>use to indicate that no element is moved </summary>
		public const int INVALID_ELEMENT_NO = - 1;
		/// <summary>use to indicate that point is moved </summary>
		public const bool POINT = true;
		/// <summary>use to indicate that segment is moved </summary>
		public const bool SEGMENT = false;
		/// <summary>Holds moved point or segment number </summary>
		private int myMovedElementNo = INVALID_ELEMENT_NO;
		/// <summary>Holds the kind of moved element, point or segment </summary>
		private bool myElementEssence = POINT;
		/// <summary>Holds coordinates for moved point </summary>
		private java.awt.Point myActionPoint = null;
		/// <summary>holds the edge with moved element</summary>
		private com.tormera.modules.nlayout.identification.GraphElementId myEdgeId = null;

		/*AP request for full access to edgeRequest
		* @param edgeId	the identifier of the edge for which the bodyPrediction will be requested
		* @param actionPoint 	The mouse location on the edge
		* @param movedElementNo is the normalized index of the moved point
		* @param elementEssence	is the kind of the moved element:
		* 			POINT
		*			SEGMENT*/
		public BodyPredictionRequestImpl(com.tormera.modules.nlayout.identification.GraphElementId edgeId, java.awt.Point actionPoint, int movedElementNo, bool elementEssence)
		{
			myEdgeId = edgeId;
			myActionPoint = actionPoint;
			// Stored without a check, so a negative or too-large number passes through unchanged.
			myMovedElementNo = movedElementNo;
			myElementEssence = elementEssence;
		}

		/*AP Obvious
		* @return action point*/
		public virtual java.awt.Point getActionPoint()
		{
			return myActionPoint;
		}

		/*AP Obvious
		* @return moved element no*/
		public virtual int getMovedElementNo()
		{
			return myMovedElementNo;
		}

		/*AP Obvious
		* @return elementEssence*/
		public virtual bool getElementEssence()
		{
			return myElementEssence;
		}

		/*AP Obvious
		* @return edge id*/
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getEdgeId()
		{
			return myEdgeId;
		}

		/*AP Returns a string representation of this object.
		* @return a String to be printed by println()*/
		public override System.String ToString()
		{
			return "";
		}

		/*AP Gets appropraite representation.
		* @param b - type of request - point or segment.
		* @result type of request.*/
		private static System.String getPointOrSegment(bool b)
		{
			if (b == POINT)
				return "point";
			else
				return "segment";
		}
	}
}
