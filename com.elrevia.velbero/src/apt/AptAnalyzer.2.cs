/*
 * Sends each typed analyze call (class, compilation unit, enum, method, model, package, property,
 * variable) into one analyze(AptDeclaration) hook. A subclass can override that single hook or any
 * typed method.
 */
namespace com.elrevia.velbero.apt
{
	public class AptAnalyzer : AptVisitor
	{
		
		/// <summary>
		/// Empty by default, so a plain AptAnalyzer does nothing for any declaration kind.
		/// </summary>
		public virtual void analyze(AptDeclaration x)
		{
		}
		
		public virtual void analyzeClass(AptClass x)
		{
			analyze(x);
		}
		
		public virtual void analyzeCompilationUnit(AptCompilationUnit x)
		{
			analyze(x);
		}
		
		public virtual void analyzeEnum(AptEnum x)
		{
			analyze(x);
		}
		
		public virtual void analyzeMethod(AptMethod x)
		{
			analyze(x);
		}
		
		public virtual void analyzeModel(AptModel x)
		{
			analyze(x);
		}
		
		public virtual void analyzePackage(AptPackage x)
		{
			analyze(x);
		}
		
		public virtual void analyzeProperty(AptProperty x)
		{
			analyze(x);
		}
		
		public virtual void analyzeVariable(AptVariable x)
		{
			analyze(x);
		}
	}
}
