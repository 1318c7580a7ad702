/*
 * Reports a compilation unit whose last line is past maxLines, which comes from the max-lines
 * parameter.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class LF : AuditRule
	{
		private long maxLines;
		
		public LF()
			: base(4)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// Set the defaults.
			maxLines = registry.getIntegerValue("max-lines", 2000);
		}
		
		public override void  visitCompilationUnit(AptCompilationUnit file)
		{
			// A file ending exactly on line maxLines passes; with the default of 2000, an end line
			// of 2001 is reported.
			if (file.getPosition().getEndLine() > maxLines)
				message(file, "AuditLF.1");
		}
	}
}
