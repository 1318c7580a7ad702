using System;

namespace Elrevia.Together.QAui.Core.Registry
{
	/// <summary>
	/// The possible types of an audit parameter.
	/// </summary>
	public enum AuditParameterType{
		/// <summary>
		/// The parameter is an integer.
		/// </summary>
		Integer,
		/// <summary>
		/// The parameter is a boolean.
		/// </summary>
		Boolean,
		/// <summary>
		/// The parameter is a String.
		/// </summary>
		String,
		/// <summary>
		/// The parameter is a numeric value with a decimal point.
		/// </summary>
		Real,
		/// <summary>
		/// The parameter is one value of a enumeration.
		/// </summary>
		Enum,
		/// <summary>
		/// The parameter is a list representing a subset of an enumeration.
		/// </summary>
		List
	}
}
