/*
 * Reports a top-level class whose name differs from its compilation unit's file name without the
 * ".java" extension. Nested classes are skipped, and so are units without that extension.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects whether a class name matches its source file name. Static
/// initializers are only executed if the class is properly loaded from a file with
/// a matching name.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CNSMFN : AuditRuleImpl
	{
		/// <summary> Default constructor.</summary>
		public CNSMFN() : base(4)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			if (type.getDeclaringClass() == null)
			{
				AptCompilationUnit unit = type.getCompilationUnit();
				
				if (unit != null)
				{
					System.String name = new java.io.File(unit.getName()).getName();
					
					// Example: unit "src/Foo.java" gives "Foo", so class Bar is reported and class
					// Foo is not. The comparison is ordinal and case-sensitive.
					if (name.EndsWith(".java", System.StringComparison.Ordinal) && !name.Substring(0, name.Length - 5).Equals(type.getName()))
					{
						message(type, "AuditCNSMFN.1", new System.Object[]{type});
					}
				}
			}
		}
	}
}
