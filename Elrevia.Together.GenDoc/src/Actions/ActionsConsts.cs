namespace Elrevia.Together.GenDoc.Actions
{
	using System;

	/// <summary>
	/// Defines Together Console actions XML names.
	/// </summary>
	public struct GenDocActionConsts
	{
		/// <summary>
		/// The leading "$" is part of the XML action name as given, and must be kept exactly.
		/// </summary>
		public const String GEN_DOC = "$generate_documentation";
	}
	
	/// <summary>
	/// Groups the actions in the composer
	/// </summary>
	public struct GenDocActionGroup
	{
		public const String GEN_DOC = "$gen_doc_group";
	}
}
