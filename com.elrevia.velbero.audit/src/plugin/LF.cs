/*
 * Reports a compilation unit whose last line number exceeds max-lines, which defaults to 2000.
 * Until setParameters runs, maxLines is zero and every file gets flagged.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	public class LF : AuditRuleImpl
	{
		private long maxLines;

		public LF() : base(4)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			this.maxLines = registry.getIntegerValue("max-lines", 2000);
		}

		public override void visitCompilationUnit(AptCompilationUnit file)
		{
			if (file.getPosition().getEndLine() > maxLines)
			{
				message(file, "AuditLF.1", null);
			}
		}
	}
}
