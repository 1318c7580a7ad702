/*
 * Gives declaration-level analysis hooks on top of the visitor. Each typed analyze method hands
 * its node to the single analyze(AptDeclaration) hook, and the base body of that hook does
 * nothing. A subclass can override analyze to handle every declaration kind in one place, or
 * override one typed method to treat that kind alone. None of the inherited visit methods call
 * these hooks, so the caller chooses which analyze method to run.
 */
namespace com.elrevia.velbero.apt
{
	/// <summary> 
	/// 
	/// AST Analyzer. This object allows to perform complex analysis over a AST tree.
	/// 
	/// </summary>
    public class AptAnalyzer : AptVisitor
    {
        /// <summary> 
        /// Evaluate given declaration.
        /// </summary>
        /// <param name="decl">Declaration that should be evaluated.</param>
        public virtual void analyze(AptDeclaration decl)
        {
        }

        /// <summary> 
        /// Evaluate given class.
        /// </summary>
        /// <param name="x">Class that should be evaluated.</param>
        public virtual void analyzeClass(AptClass x)
        {
            // Passes the class on as a declaration, so an override of analyze sees classes unless
            // this method is overridden without calling the base.
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given compilation unit.
        /// </summary>
        /// <param name="x">Compilation unit that should be evaluated.</param>
        public virtual void analyzeCompilationUnit(AptCompilationUnit x)
        {
            // Like every typed hook here, a compilation unit reaches analyze only through this
            // base body.
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given enumeration.
        /// </summary>
        /// <param name="x">Enumeration that should be evaluated.</param>
        public virtual void analyzeEnum(AptEnum x)
        {
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given method.
        /// </summary>
        /// <param name="x">Method that should be evaluated.</param>
        public virtual void analyzeMethod(AptMethod x)
        {
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given model.
        /// </summary>
        /// <param name="x">Model that should be evaluated.</param>
        public virtual void analyzeModel(AptModel x)
        {
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given package.
        /// </summary>
        /// <param name="x">Package that should be evaluated.</param>
        public virtual void analyzePackage(AptPackage x)
        {
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given property.
        /// </summary>
        /// <param name="x">Property that should be evaluated.</param>
        public virtual void analyzeProperty(AptProperty x)
        {
            analyze(x);
        }

        /// <summary> 
        /// Evaluate given variable.
        /// </summary>
        /// <param name="x">Variable that should be evaluated.</param>
        public virtual void analyzeVariable(AptVariable x)
        {
            analyze(x);
        }
    }
}
