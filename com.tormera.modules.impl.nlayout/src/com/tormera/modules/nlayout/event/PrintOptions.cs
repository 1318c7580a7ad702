/*
 * Page and field sizes for printing, each settable as a whole Dimension or by width and height,
 * with an isValid check.
 */
using System;
using Dimension = java.awt.Dimension;

namespace com.tormera.modules.nlayout.@event
{
	public interface PrintOptions
	{
		void setPageSize(Dimension size);
		void setPageWidth(int width);
		void setPageHeight(int height);
		Dimension getPageSize();
		int getPageWidth();
		int getPageHeight();
		void setFieldSize(Dimension size);
		void setFieldWidth(int width);
		void setFieldHeight(int height);
		Dimension getFieldSize();
		int getFieldWidth();
		int getFieldHeight();
		bool isValid();
	}
}
