/*
 * Holds the string names of the parameters handed to the XSLT transformation and the integer codes
 * that select the documentation scope.
 */
namespace Elrevia.Together.GenDoc
{
	using System;

	/// <summary>
	/// Defines parameters that which from the GenDoc.
	/// value are used in the xslt transformation.
	/// </summary>
	public struct XSLTParameters
	{
		public const String OUTPUT_DIRECTORY	= "outdir";
		public const String NAVIGATION_APPLET	= "navigation";
		public const String DIAGRAM_IMAGES		= "images";
		public const String SCOPE_PARAM 		= "scope_param";
		public const String ROOT		 		= "root_element_name_param";
		public const String LANGUAGE			= "lang";
		public const String LITERALS			= "literals";
		public const String GENERATE_TREE		= "tree_param";
		public const String GENERATE_INDEX		= "index_param";
		public const String GENERATE_USE		= "use_param";
		public const String GENERATE_HELP		= "help_param";
		public const String GENERATE_NAVBAR		= "navbar_param";
		public const String SPLIT_INDEX			= "split_param";
		public const String WINDOW_TITLE		= "title_param";
		public const String DOC_TITLE			= "doctitle_param";
		public const String HEADER				= "header_param";
		public const String FOOTER				= "footer_param";
		public const String BOTTOM				= "bottom_param";
	}
	
	/// <summary>
	/// Codes run 0 to 3; GenDocOptioner's SCOPE_* and level constants are aliases for these, so ALL
	/// and SCOPE_ALL both equal 0.
	/// </summary>
	public struct Scope
	{
		public const int ALL					= 0;
		public const int CURRENT_PACKAGE		= 1;
		/// <summary>
		/// GenDocOptioner refers to this name as spelled, so renaming it means changing those
		/// references too.
		/// </summary>
		public const int CURRECT_PACKAGE_WITH_SUBPACKAGES = 2;
		public const int CURRENT_DIAGRAM		= 3;
	}
}
