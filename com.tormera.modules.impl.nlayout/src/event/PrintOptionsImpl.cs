using System;
namespace com.tormera.modules.impl.nlayout.@event
{
	
	using Dimension = java.awt.Dimension;
	
	/// <summary>
	/// Page and field sizes in pixels. Each may be null; isValid reports whether both are set.
	/// </summary>
	public class PrintOptionsImpl : com.tormera.modules.nlayout.@event.PrintOptions
	{
		private Dimension pageSize;
		private Dimension fieldSize;
		
		public PrintOptionsImpl(Dimension pageSize, Dimension fieldSize)
		{
			
			// Both Dimensions are kept by reference, so the width and height setters below change
			// the caller's objects too.
			this.pageSize = pageSize;
			this.fieldSize = fieldSize;
		}
		
		/// <summary> Sets page size in pixels.
		/// 
		/// </summary>
		/// <param name="size">
		/// page size.
		/// 
		/// </param>
		public virtual void  setPageSize(Dimension size)
		{
			this.pageSize = size;
		}
		
		/// <summary> Sets page width in pixels.
		/// 
		/// </summary>
		/// <param name="width">
		/// page width.
		/// 
		/// </param>
		public virtual void  setPageWidth(int width)
		{
			// Ignored silently while no page size is set; nothing is created on demand.
			if (pageSize == null)
			{
				return ;
			}
			pageSize.width = width;
		}
		
		/// <summary> Sets page height in pixels.
		/// 
		/// </summary>
		/// <param name="height">
		/// page height.
		/// 
		/// </param>
		public virtual void  setPageHeight(int height)
		{
			if (pageSize == null)
			{
				return ;
			}
			pageSize.height = height;
		}
		
		/// <summary> Returns page size in pixels.
		/// 
		/// </summary>
		/// <returns> page size.
		/// 
		/// </returns>
		public virtual Dimension getPageSize()
		{
			return pageSize;
		}
		
		/// <summary> Returns page width in pixels.
		/// 
		/// </summary>
		/// <returns> page width.
		/// 
		/// </returns>
		public virtual int getPageWidth()
		{
			// Throws if the page size is null; call isValid first.
			return this.pageSize.width;
		}
		
		/// <summary> Returns page height in pixels.
		/// 
		/// </summary>
		/// <returns> page height.
		/// 
		/// </returns>
		public virtual int getPageHeight()
		{
			return this.pageSize.height;
		}
		
		/// <summary> Sets field size in pixels.
		/// 
		/// </summary>
		/// <param name="size">
		/// field size.
		/// 
		/// </param>
		public virtual void  setFieldSize(Dimension size)
		{
			this.fieldSize = size;
		}
		
		/// <summary> Sets field width in pixels.
		/// 
		/// </summary>
		/// <param name="width">
		/// field width.
		/// 
		/// </param>
		public virtual void  setFieldWidth(int width)
		{
			// Ignored silently while no field size is set.
			if (fieldSize == null)
			{
				return ;
			}
			fieldSize.width = width;
		}
		
		/// <summary> Sets field height in pixels.
		/// 
		/// </summary>
		/// <param name="height">
		/// field height.
		/// 
		/// </param>
		public virtual void  setFieldHeight(int height)
		{
			if (fieldSize == null)
			{
				return ;
			}
			fieldSize.height = height;
		}
		
		/// <summary> Returns field size in pixels.
		/// 
		/// </summary>
		/// <returns> field size.
		/// 
		/// </returns>
		public virtual Dimension getFieldSize()
		{
			return fieldSize;
		}
		
		/// <summary> Returns field width in pixels.
		/// 
		/// </summary>
		/// <returns> field width.
		/// 
		/// </returns>
		public virtual int getFieldWidth()
		{
			// Throws if the field size is null.
			return this.fieldSize.width;
		}
		
		/// <summary> Returns field height in pixels.
		/// 
		/// </summary>
		/// <returns> field height.
		/// 
		/// </returns>
		public virtual int getFieldHeight()
		{
			return this.fieldSize.height;
		}
		
		/// <summary> Checks if page and field information is available.
		/// 
		/// </summary>
		/// <returns> true if information is valid, otherwise - false.
		/// 
		/// </returns>
		public virtual bool isValid()
		{
			return pageSize != null && fieldSize != null;
		}
		
		override public System.String ToString()
		{
			return "";
		}
	}
}
