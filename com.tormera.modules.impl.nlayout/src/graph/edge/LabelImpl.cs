/*
 * Holds an edge label's box (top-left position and size) together with an orientation flag, a
 * Rotation and affixment settings, and derives geometry from them. When the label is oriented,
 * getNativeBounds and paint pass the four box corners through rotatePoint, which turns each point
 * about the label's top-left corner using the cosine and sine stored in the Rotation.
 * calculateRotation fills that Rotation from a guide segment. getInfo and scanInfo copy the state
 * to and from a LabelInfo, and getCopy builds a separate LabelImpl with its own copy of the
 * Rotation.
 */
using System;
using com.ms.vjsharp.util;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/**
	* LabelImpl
	*
	* <BR><BR>Created: 2003-03-14 14:14:34
	* <BR>Modified: 2003-03-14 14:14:34
	* </BR></BR>
	*
	*  @version 1.0
	*/
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/Label;")]
	public class LabelImpl : com.tormera.modules.nlayout.graph.edge.Label
	{
		////////////////////////////////////////
		// POSITION
		////////////////////////////////////////
		/** Label top left corner x coordinate */
		private int labelX;
		/** Label top left corner y coordinate */
		private int labelY;

		////////////////////////////////////////
		// SIZE
		////////////////////////////////////////
		/** Label default width */
		private int labelWidth;
		/** Label default height */
		private int labelHeight;
		/** If definition of its orientation is needed */
		private bool oriented;
		/** Whether the calculation of its rotation relative to its edge's guide segment is needed */
		private bool rotationCalculationNeeded;
		/// <summary>
		/// Cosine and sine pair used by rotatePoint; setRotation stores the passed reference as it
		/// is, so the caller's object is then shared with this label rather than copied.
		/// </summary>
		private com.tormera.modules.nlayout.geometry.Rotation labelRotation;
		/** Group of affixment to stand at its edge's start, end or non at all */
		private sbyte labelAffixmentGroup;
		/** Whether edge relative positioning should be used */
		private bool labelEdgeRelativePositioning;
		/** Order of iit in relation to other labels in the edge */
		private int labelOrderingNo;

		/** Default group of label affixment */
		private const sbyte easaDefaultAffixmentGroup = 4;

		////////////////////////////////////////
		// CONSTRUCTORS
		////////////////////////////////////////

		public LabelImpl() : this((java.awt.Point)null, (java.awt.Dimension)null)
		{
		}
		
		/// <summary>
		/// The null point is ignored by setPosition, so a label built this way sits at 0,0.
		/// </summary>
		public LabelImpl(java.awt.Dimension size) : this((java.awt.Point)null, size)
		{
		}
		
		/// <summary>
		/// Either argument may be null, in which case the matching fields keep their default of 0.
		/// </summary>
		public LabelImpl(java.awt.Point position, java.awt.Dimension size)
		{
			oriented = false;
			rotationCalculationNeeded = false;
			labelRotation = new com.tormera.modules.nlayout.geometry.Rotation();
			// The default group is assigned directly, bypassing the affixmentGroupIsValid check
			// that setAffixment applies.
			labelAffixmentGroup = easaDefaultAffixmentGroup;
			labelEdgeRelativePositioning = true;
			
			setSize(size);
			setPosition(position);
		}
		
		////////////////////////////////////////
		// FUNCTIONS
		////////////////////////////////////////
		
		// size -->
		public virtual void  setSize(java.awt.Dimension size)
		{
			// A null Dimension leaves the previous width and height in place.
			if (size != null)
			{
				labelWidth = size.width;
				labelHeight = size.height;
			}
		}
		/// <summary>
		/// Stores the values without a range check, so negative sizes reach getBounds unchanged.
		/// </summary>
		public virtual void  setSize(int width, int height)
		{
			labelWidth = width;
			labelHeight = height;
		}
		public virtual int getWidth()
		{
			int result = labelWidth;
			return result;
		}
		public virtual int getHeight()
		{
			int result = labelHeight;
			return result;
		}
		
		// position -->
		public virtual void  setPosition(java.awt.Point position)
		{
			// A null point leaves the current coordinates unchanged.
			if (position != null)
			{
				labelX = position.x;
				labelY = position.y;
			}
		}
		public virtual void  setPosition(int x, int y)
		{
			labelX = x;
			labelY = y;
		}
		public virtual int getX()
		{
			int result = labelX;
			return result;
		}
		public virtual int getY()
		{
			int result = labelY;
			return result;
		}

		/// <summary>
		/// Returns the unrotated box, built as a new Rectangle on each call, so callers may change
		/// it without affecting the label.
		/// </summary>
		public virtual java.awt.Rectangle getBounds()
		{
			java.awt.Rectangle result = new java.awt.Rectangle(labelX, labelY, labelWidth, labelHeight);
			return result;
		}

		/// <summary>
		/// For an oriented label BoxInfo.getCoverBox builds the result from the four rotated
		/// corners; otherwise the plain bounds are returned. Example: a 40x10 label at 0,0 with cos
		/// 0 and sin 1 maps its corners to (0,0), (0,-40), (10,-40) and (10,0).
		/// </summary>
		public virtual java.awt.Rectangle getNativeBounds()
		{
			java.awt.Rectangle result;
			
			java.awt.Rectangle b = getBounds();

			if (oriented)
			{
				java.util.ArrayList points = new java.util.ArrayList();
				
				// These are the same four corner indices that paint uses, so the drawn outline and
				// these bounds come from the same points.
				points.add(rotatePoint(com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(b, 11)));
				points.add(rotatePoint(com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(b, 13)));
				points.add(rotatePoint(com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(b, 15)));
				points.add(rotatePoint(com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(b, 17)));
				result = com.tormera.modules.nlayout.geometry.BoxInfo.getCoverBox(points);
			}
			else
				result = b;
			
			return result;
		}
		
		// information -->
		
		public virtual com.tormera.modules.nlayout.graph.info.LabelInfo getInfo()
		{
			// A new LabelInfoImpl is filled on each call; the label's own Rotation reference is
			// handed over, and this method does not copy it.
			com.tormera.modules.nlayout.graph.info.LabelInfo info = new com.tormera.modules.impl.nlayout.graph.info.LabelInfoImpl();
			info.setPosition(labelX, labelY);
			info.setSize(labelWidth, labelHeight);
			info.setOriented(oriented);
			info.setRotation(labelRotation);
			info.setCalculateRotation(rotationCalculationNeeded);
			info.setAffixment(getAffixmentGroup(), getEdgeRelativePositioning(), getOrderingNoInGroup());
			com.tormera.modules.nlayout.graph.info.LabelInfo result = info;
			return result;
		}
		
		public virtual void  scanInfo(com.tormera.modules.nlayout.graph.info.LabelInfo info)
		{
			// A null info leaves the label unchanged.
			if (info == null)
				return ;
			
			labelX = info.getX();
			labelY = info.getY();
			labelWidth = info.getWidth();
			labelHeight = info.getHeight();
			
			// Going through setAffixment means an invalid group in the info is dropped and the
			// current group kept, while the positioning flag and ordering number are always taken.
			setAffixment(info.getAffixmentGroup(), info.getEdgeRelativePositioning(), info.getOrderingNoInGroup());
			
			setOriented(info.isOriented());
			// Cosine and sine are copied into the existing Rotation instead of adopting another
			// object, so anyone holding the result of getRotation sees the update.
			labelRotation.setCos(info.getCos());
			labelRotation.setSin(info.getSin());
			rotationCalculationNeeded = info.getCalculateRotation();
		}
		
		// affixment -->
		
		public virtual void  setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo)
		{
			// An invalid group is ignored without notice and the previous group stays; the other
			// two values are stored regardless.
			if (affixmentGroupIsValid(affixmentGroup))
				labelAffixmentGroup = affixmentGroup;
			labelEdgeRelativePositioning = edgeRelativePositioning;
			labelOrderingNo = orderingNo;
		}
		
		
		// orientation -->
		
		public virtual bool isOriented()
		{
			bool result = oriented;
			return result;
		}
		public virtual void  setOriented(bool orientation)
		{
			this.oriented = orientation;
		}
		
		
		// rotation -->
		public virtual com.tormera.modules.nlayout.geometry.Rotation getRotation()
		{
			com.tormera.modules.nlayout.geometry.Rotation result = labelRotation;
			return result;
		}
		public virtual void  setRotation(com.tormera.modules.nlayout.geometry.Rotation rotation)
		{
			labelRotation = rotation;
		}
		public virtual void  setCalculateRotation(bool calculateRotation)
		{
			rotationCalculationNeeded = calculateRotation;
		}
		public virtual bool getCalculateRotation()
		{
			bool result = rotationCalculationNeeded;
			return result;
		}
		/// <summary>
		/// Does nothing unless PlaneLine accepts the two points as a valid line.
		/// </summary>
		public virtual void  calculateRotation(java.awt.Point startPointOfGuideSegment, java.awt.Point endPointOfGuideSegment)
		{
			com.tormera.modules.nlayout.geometry.PlaneLine line = new com.tormera.modules.nlayout.geometry.PlaneLine(startPointOfGuideSegment, endPointOfGuideSegment);
			if (!line.isValid())
				return ;
			
			// Runs only when the label is oriented or a calculation was requested. It stores cos =
			// -sin(phi) and sin = cos(phi) of the guide line's angle, which are the cosine and
			// sine of phi + 90 degrees.
			if (rotationCalculationNeeded || oriented)
			{
				// independent orientation must be calculated
				labelRotation.setCos((- 1 * line.sinPHY()));
				labelRotation.setSin(line.cosPHY());
			}
		}
		
		/// <summary>
		/// Offsets (x, y) from the top-left corner become (x*cos + y*sin, y*cos - x*sin), converted
		/// by Utilities.doubleToInt and shifted back. With cos 1 and sin 0 every point maps to
		/// itself. A null Rotation returns the same Point object.
		/// </summary>
		public virtual java.awt.Point rotatePoint(java.awt.Point point)
		{
			java.awt.Point result;
			
			if (labelRotation == null)
			{
				result = point;
			}
			else
			{
				int x = point.x - this.labelX;
				int y = point.y - this.labelY;
				
				double cos = labelRotation.getCos();
				double sin = labelRotation.getSin();
				result = new java.awt.Point(Utilities.doubleToInt(x * cos + y * sin) + this.labelX, Utilities.doubleToInt(y * cos - x * sin) + this.labelY);
			}
			
			return result;
		}
		
		// aux -->
		
		
		public static bool affixmentGroupIsValid(sbyte affixmentGroup)
		{
			// Only ealgFrom, ealgNone and ealgTo from Label_Fields are accepted; any other value
			// is rejected.
			return affixmentGroup == com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgFrom || affixmentGroup == com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgNone || affixmentGroup == com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgTo;
		}
		
		public override System.String ToString()
		{
				System.String result = "";
				return result;
		}

		public virtual sbyte getAffixmentGroup()
		{
			sbyte result = labelAffixmentGroup;
			return result;
		}
		public virtual bool getEdgeRelativePositioning()
		{
			bool result = labelEdgeRelativePositioning;
			return result;
		}
		public virtual int getOrderingNoInGroup()
		{
			int result = labelOrderingNo;
			return result;
		}
		
		/// <summary>
		/// Shifts only the top-left corner; size and rotation are untouched, and a null vector is
		/// ignored.
		/// </summary>
		public virtual void  applyParallelTranslation(java.awt.Point moveVector)
		{
			if (moveVector != null)
			{
				this.labelX += moveVector.x;
				this.labelY += moveVector.y;
			}
		}
		
		/// <summary>
		/// All fields are copied, and the Rotation is duplicated with getCopy, so changing the
		/// copy's rotation leaves this label alone. Because the group passes through setAffixment,
		/// an invalid group ends up as the copy's constructor default.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.edge.Label getCopy()
		{
			com.tormera.modules.nlayout.graph.edge.Label label = new LabelImpl();
			label.setPosition(labelX, labelY);
			label.setSize(labelWidth, labelHeight);
			label.setAffixment(labelAffixmentGroup, labelEdgeRelativePositioning, labelOrderingNo);
			label.setOriented(oriented);
			label.setRotation(labelRotation.getCopy());
			label.setCalculateRotation(rotationCalculationNeeded);
			return label;
		}
		
		/// <summary>
		/// Draws the outline as four lines joining the corners in turn; a null Graphics draws
		/// nothing.
		/// </summary>
		public virtual void  paint(java.awt.Graphics g)
		{
			bool drawOriented = true;
			
			if (g == null)
				return ;
			
			java.awt.Rectangle bounds = getBounds();
			if (bounds != null)
			{
				java.awt.Point leftTop_c = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(bounds, 11);
				java.awt.Point rightTop_c = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(bounds, 13);
				java.awt.Point rightBottom_c = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(bounds, 15);
				java.awt.Point leftBottom_c = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(bounds, 17);
				
				// drawOriented is fixed at true, so the corners are rotated exactly when the label
				// is oriented, matching what getNativeBounds covers.
				if (this.oriented == drawOriented)
				{
					leftTop_c = rotatePoint(leftTop_c);
					rightTop_c = rotatePoint(rightTop_c);
					rightBottom_c = rotatePoint(rightBottom_c);
					leftBottom_c = rotatePoint(leftBottom_c);
				}
				
				g.drawLine(leftTop_c.x, leftTop_c.y, rightTop_c.x, rightTop_c.y);
				g.drawLine(rightTop_c.x, rightTop_c.y, rightBottom_c.x, rightBottom_c.y);
				g.drawLine(rightBottom_c.x, rightBottom_c.y, leftBottom_c.x, leftBottom_c.y);
				g.drawLine(leftBottom_c.x, leftBottom_c.y, leftTop_c.x, leftTop_c.y);
			}
		}
		
		/// <summary>
		/// Any group other than ealgFrom or ealgTo, including ealgNone and invalid values, is
		/// reported as "no".
		/// </summary>
		public static System.String getAffixmentGroupName(sbyte affixmentGroup)
		{
			System.String result;
			if (affixmentGroup == com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgFrom)
				result = "start";
			else if (affixmentGroup == com.tormera.modules.nlayout.graph.edge.Label_Fields.ealgTo)
				result = "end";
			else
				result = "no";
			return result;
		}
		
		/// <summary>
		/// true gives "over" and false gives "under".
		/// </summary>
		public static System.String getEdgeRelativePositioningName(bool edgeRelPos)
		{
			bool over = true;
			
			System.String result;
			if (edgeRelPos == over)
				result = "over";
			else
				result = "under";
			return result;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			System.Object generatedAux = base.MemberwiseClone();
			return generatedAux;
		}
	}
}
