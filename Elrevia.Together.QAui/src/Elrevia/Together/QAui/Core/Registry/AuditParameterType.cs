/*
 * Parameter kinds whose ordinals CommonParameter casts from the analyser's type codes.
 */
namespace Elrevia.Together.QAui.Core.Registry {
	using System;

	public enum AuditParameterType {
		Integer,
		Boolean,
		String,
		Real,
		Enum,
		List
	}
}
