/*
 * Value types an audit parameter can take, numbered from Integer 0 to List 5.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Elrevia.Together.QAui.Core.Registry
{
	public enum AuditParameterType 
	{
		Integer = 0,
		Boolean,
		String,
		Real,
		Enum,
		List
	}
}
