/*
 * Describes one label for layout: its position and size in integer coordinates, whether it is
 * oriented, and a rotation whose cosine and sine are read back through this object. It also holds
 * an affixment made of a group code, an edge-relative flag and an ordering number. Fields that are
 * never set keep their defaults of zero or false.
 */
using System;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	public class LabelInfoImpl : System.Object, com.tormera.modules.nlayout.graph.info.LabelInfo
	{
		private int _x;
		private int _y;
		private int _width;
		private int _height;
		private bool _orientation; //0 regular, 1 orientated
		private Rotation _labelRotation;
		private bool _isCalculateRotation;
		private sbyte _affixmentGroup;
		private bool _edgeRelativePositioning;
		private System.Int32 _orderingNo;
		public LabelInfoImpl()
		{
			_orientation = false;
			// Starts with a fresh Rotation so getCos and getSin work before setRotation is called.
			_labelRotation = new Rotation();
			_isCalculateRotation = false;
		}
		
		/// <summary>
		/// The overloads taking a Point or a Dimension leave the stored values untouched when
		/// passed null.
		/// </summary>
		public virtual void  setPosition(java.awt.Point position)
		{
			if (position != null)
			{
				_x = position.x; _y = position.y;
			}
		}
		
		public virtual void  setPosition(int x, int y)
		{
			_x = x;
			_y = y;
		}
		
		public virtual int getX()
		{
			return _x;
		}
		
		public virtual int getY()
		{
			return _y;
		}
		
		public virtual void  setSize(java.awt.Dimension size)
		{
			if (size != null)
			{
				_width = size.width; _height = size.height;
			}
		}
		
		public virtual void  setSize(int width, int height)
		{
			_width = width;
			_height = height;
		}
		
		public virtual int getWidth()
		{
			return _width;
		}
		
		public virtual int getHeight()
		{
			return _height;
		}
		
		public virtual bool isOriented()
		{
			return _orientation;
		}
		
		public virtual void  setOriented(bool orientation)
		{
			_orientation = orientation;
		}
		
		// Rotation
		public virtual double getCos()
		{
			return _labelRotation.getCos();
		}
		
		public virtual double getSin()
		{
			return _labelRotation.getSin();
		}
		
		public virtual void  setRotation(Rotation rotation)
		{
			_labelRotation = rotation;
		}
		
		public virtual void  setCalculateRotation(bool calculateRotation)
		{
			_isCalculateRotation = calculateRotation;
		}
		
		public virtual bool getCalculateRotation()
		{
			return _isCalculateRotation;
		}
		
		// Affixment
		
		public virtual sbyte getAffixmentGroup()
		{
			return _affixmentGroup;
		}
		
		public virtual bool getEdgeRelativePositioning()
		{
			return _edgeRelativePositioning;
		}
		
		public virtual int getOrderingNoInGroup()
		{
			return _orderingNo;
		}
		
		/// <summary>
		/// The group is replaced only when LabelImpl.affixmentGroupIsValid accepts it; otherwise
		/// the previous group, initially 0, is kept. The positioning flag and ordering number are
		/// overwritten in every case. For example, an invalid group with ordering 3 still sets the
		/// ordering to 3.
		/// </summary>
		public virtual void  setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo)
		{
			if (LabelImpl.affixmentGroupIsValid(affixmentGroup))
			{
				_affixmentGroup = affixmentGroup;
			}
			_edgeRelativePositioning = edgeRelativePositioning;
			_orderingNo = orderingNo;
		}
		
		public override System.String ToString()
		{
			return ("");
		}
	}
}
