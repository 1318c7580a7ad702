/*
 * Stores a vertex's layout data on top of the shared element info: an integer position, a size and
 * a child number. A missing position or size at construction falls back to
 * VertexImpl.DEFAULT_POSITION or DEFAULT_SIZE. Only the components of those values are copied in,
 * so the shared defaults are never held by reference.
 */
using System;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	public class VertexInfoImpl:GraphElementInfoImpl, com.tormera.modules.nlayout.graph.info.VertexInfo
	{
		private int m_x;
		private int m_y;
		private int m_width;
		private int m_height;
		private int m_childNo;
		public VertexInfoImpl(com.tormera.modules.nlayout.identification.GraphElementId vertexId) : this(vertexId, null, null, false)
		{
		}
		
		public VertexInfoImpl(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.awt.Point position, java.awt.Dimension size) : this(vertexId, position, size, false)
		{
		}
		
		public VertexInfoImpl(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.awt.Point position, java.awt.Dimension size, bool isSynchronized) : base(vertexId)
		{
			// The child number starts at 0 and changes only through setChildNo.
			m_childNo = 0;
			myIsSynchronized = isSynchronized;
			if (position == null)
			{
				position = com.tormera.modules.impl.nlayout.graph.VertexImpl.DEFAULT_POSITION;
			}
			
			if (size == null)
			{
				size = com.tormera.modules.impl.nlayout.graph.VertexImpl.DEFAULT_SIZE;
			}
			
			setPosition(position.x, position.y);
			setSize(size.width, size.height);
		}
		
		public virtual int getX()
		{
			return m_x;
		}
		
		public virtual void setX(int x)
		{
			m_x = x;
		}
		
		public virtual int getY()
		{
			return m_y;
		}
		
		public virtual void setY(int y)
		{
			m_y = y;
		}
		
		/// <summary>
		/// Int32.MinValue in either coordinate marks the position as unset; (5, Int32.MinValue) is
		/// invalid, while (0, 0) is valid.
		/// </summary>
		public virtual bool positionIsInvalid()
		{
			return (m_x == System.Int32.MinValue || m_y == System.Int32.MinValue);
		}
		
		public virtual void setPosition(int x, int y)
		{
			m_x = x;
			m_y = y;
		}
		
		public virtual int getHeight()
		{
			return m_height;
		}
		
		public virtual void setHeight(int height)
		{
			m_height = height;
		}
		
		/// <summary>
		/// Only negative dimensions count as invalid, so a 0 by 0 size passes.
		/// </summary>
		public virtual bool sizeIsInvalid()
		{
			return (m_width < 0 || m_height < 0);
		}
		
		public virtual int getWidth()
		{
			return m_width;
		}
		
		public virtual void setWidth(int width)
		{
			m_width = width;
		}
		
		public virtual void setSize(int width, int height)
		{
			m_width = width;
			m_height = height;
		}
		
		public virtual int getChildNo()
		{
			return m_childNo;
		}
		
		public virtual void  setChildNo(int childNo)
		{
			m_childNo = childNo;
		}
		
		public override System.String ToString()
		{
			return ("");
		}
	}
}
