/*
 * Requires a file comment on each compilation unit, reporting AuditPFC.1 when it is missing.
 * Unless the Check class name parameter is false, the comment text must also contain the name of
 * the file's first class, otherwise AuditPFC.2 is reported.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
namespace com.elrevia.velbero.audit.plugin
{
	
	/// <summary> PFC: File Completeness.
	/// 
	/// <ul>
	/// <li>JavaDoc for file is available</li>
	/// <li>JavaDoc of the file names the first class it contains.</li>
	/// </ul> 
	/// </summary>
	public class PFC:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		private bool checkClassName;
		
		public PFC():base(4)
		{
		}
		
		public override void setParameters(IParameterRegistry registry)
		{
			checkClassName = registry.getBooleanValue("Check class name", true);
		}
		public override void visitCompilationUnit(AptCompilationUnit file)
		{
			AptComment comment = file.getComment(false);
			if (comment == null)
			{
				message(file, "AuditPFC.1", new AptObject[]{file});
			}
			else if (checkClassName)
			{
				System.String javaDocText = comment.getText();
				AptClass[] classes = file.getClasses();
				if (classes.Length > 0)
				{
					// This is a plain substring search, so the name may appear anywhere in the
					// text. A file with no classes skips the name check.
					int index = com.ms.vjsharp.lang.StringImpl.indexOf(javaDocText, classes[0].getName());
					if (index < 0)
						message(file, "AuditPFC.2", null);
				}
			}
			return ;
		}
	}
}
