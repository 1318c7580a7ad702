using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.plugin;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class PFC:com.elrevia.velbero.audit.plugin.AuditRule
	{
		private bool checkClass;
		public PFC():base(4)
		{
		}
		
		/// <summary> This method will be called at the start of the analysis in order to
		/// read the plan/rule configuration parameter. Override this method call to get the
		/// parameters associated to the plan/rule.
		/// Overrides setParameters  in class AuditRule
		/// </summary>
		/// <param name="registry">The registry to set.</param>
		public override void  setParameters(IParameterRegistry registry)
		{
			// Checking the class name is on by default.
			checkClass = registry.getBooleanValue("Check class name", true);
		}
		
		public override void  visitCompilationUnit(AptCompilationUnit file)
		{
			System.String className = null;
			AptComment comment = file.getComment(false);
			if (comment == null)
			{
				message(file, "AuditPFC.1", new System.Object[]{file});
			}
			else if (checkClass)
			{
				// Only the first class in the file is checked against the comment.
				AptClass[] classes = ((AptPackage) file).getClasses();
				if (classes.Length > 0)
				{
					// className holds the comment text at this point.
					className = comment.getText();
					int i = className.IndexOf((System.String) ((AptDeclaration) classes[0]).getName());
					if (i < 0)
						message(file, "AuditPFC.2", null);
				}
			}
		} //visitCompilationUnit
	} //class PFC
	
} //namespace
