/*
 * Flags a class when any of its ancestors has a qualified name that starts with one of the listed
 * package prefixes.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	public class ISI : AuditRuleImpl
	{
		public ISI() : base(4)
		{
			// Each prefix ends with a dot, so only whole package names match: "java.sqlx.Foo" does
			// not.
			notPortableJDKInterfaces = new string[] {"java.sql.", "java.text."};
		}

		public override void visitClass(AptClass type)
		{
			AptClass[] ancestors = type.getAncestors();
			for (int i = 0; i < ancestors.Length; i++)
			{
				string ancestorName = ancestors[i].getQualifiedName();
				for (int j = 0; j < notPortableJDKInterfaces.Length; j++)
				{
					if (ancestorName.StartsWith(notPortableJDKInterfaces[j], StringComparison.Ordinal))
					{
						message(type, "AuditISI.1", null);
						// Returning on the first match keeps each class to at most one message.
						return;
					}
				}
			}
		}

		private string[] notPortableJDKInterfaces;
	}
}
