/*
 * Holds shared constants for the layout module. They cover service property names, option names
 * and descriptions with their defaults and bounds, dialog colours, and spacing and margin values
 * in pixels. The class has no state or behaviour beyond its ToString and clone members.
 */
using System;
using java.lang;
using java.awt;
namespace com.tormera.modules.impl.nlayout
{
	public abstract class Keys
	{
		/// <summary>
		/// Property names read from layout services; the suffixes ON, OD, OV_DF, OV_MIN and OV_MAX
		/// below mark an option's name, description, default value, minimum and maximum.
		/// </summary>
		public const System.String AS_LAYTOU_QUALITY_PN = "layoutquality";
		public const System.String AS_LAYTOU_TYPE_PN = "layouttype";
		public const System.String AS_ALGORITHM_NAME = "algname";
		
		public const System.String AS_SEPARATOR = " ";
		/// <summary>
		/// LayoutFactoryImpl reads this property from each layout manager service to learn its
		/// diagram type. It has the same string as AS_LAYTOU_TYPE_PN.
		/// </summary>
		public const System.String LMS_DIAGRAM_TYPE_NAME = "layouttype";
		
		public const System.String CLO_VERTEX_RESIZE_AVAILABLE_ON = "auto-resize vertex";
		public const System.String CLO_VERTEX_RESIZE_AVAILABLE_OD = "all vertices can be resized by Layout in automatic way";
		public const bool CLO_VERTEX_RESIZE_AVAILABLE_OV_DF = true;
		
		public const System.String CLO_DEFAULT_VERTEX_WIDTH_ON = "vertex width";
		public const System.String CLO_DEFAULT_VERTEX_WIDTH_OD = "default width of vertex";
		/// <summary>
		/// Default vertex width is 20, within the bounds 1 and 300.
		/// </summary>
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_DF = 20;
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_MIN = 1;
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_MAX = 300;
				
		public const System.String CLO_DEFAULT_VERTEX_HEIGHT_ON = "vertex height";
		public const System.String CLO_DEFAULT_VERTEX_HEIGHT_OD = "default height of vertex";
		/// <summary>
		/// Default vertex height is 30, within the bounds 1 and 500.
		/// </summary>
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_DF = 30;
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_MIN = 1;
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_MAX = 500;
		
		
		public const System.String CLO_AVAILABLE_ALGORUITHMS_ON = "algorithms";
		public const System.String CLO_AVAILABLE_ALGORUITHMS_OD = "available algorithms";
			
		/// <summary>
		/// Colours given as red, green and blue components, each from 0 to 255.
		/// </summary>
		public static readonly Color HV_DIALOG_BACKGROUND_COLOR = new Color(0x70, 0xa2, 0xff);
		public static readonly Color HV_DIALOG_TEXT_COLOR = new Color(0x3c, 0x00, 0x78);
		
		
		 //offset forvertical and horizontal distanses between elements of
		//picture
		public const int DO_VERTICAL_OFFSET = 10;
		public const int DO_HORIZONTAL_OFFSET = 10;
		/// <summary>
		/// Starting coordinates for a placed graph.
		/// </summary>
		public const int GC_GRAPH_POSITION_X = 10;
		public const int GC_GRAPH_POSITION_Y = 10;
		
		
		//excess picture size to let graph to be resized a bit
		public const int GC_GRAPH_SIZE_W = 15;
		
		public const int GC_GRAPH_SIZE_H = 12;
		
		public Keys()
		{
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this)
			;
		}
	}
}
