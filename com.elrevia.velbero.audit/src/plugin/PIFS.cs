/*
 * Reports loops that have initializers but no update statements. visitLoopStatement applies that
 * test and exempts a loop only when isEnumerationLoop finds an IEnumerator variable declared as
 * the single initializer. isEnumerationLoop then needs isMoveNextCondition to find a MoveNext call
 * as the loop condition. Loops without initializers are never reported.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Indefinite Iteration Form Statements    <p>
	/// A loop with initializers but without update statements is reported, unless it is an enumerator iteration
	/// as used in while(It.MoveNext()){}.
	/// </summary>
	public class PIFS:AuditRuleImpl
	{
		
		public PIFS()
			: base(1)
		{
		}
		
		/// <summary> 
		/// Update statement not required if the condition matches an Enumerator iteration as used in 
		/// while(It.MoveNext()){}.
		/// </summary>
		/// <param name="stmt">a loop statement
		/// </param>
		public override void visitLoopStatement(AptLoopStatement stmt)
		{
PIFS this_Renamed = this;
			if (stmt.getUpdateStatements().Length == 0 && stmt.getInitializers().Length > 0 && !this_Renamed.isEnumerationLoop(stmt))
				message(stmt, "AuditPIFS.1", null);
		}
		
		
		/// <summary> This method analyzes the loop whether is an IEnumerator enumeration loop or not.
		/// 
		/// </summary>
		/// <param name="stmt">
		/// </param>
		private bool isEnumerationLoop(AptLoopStatement stmt)
		{
PIFS this_Renamed = this;
			// Exemption requires exactly one initializer that declares exactly one variable whose
			// type resolves to a class. Two initializers, several declarators, or a null type or
			// class all give false.
			AptStatement[] initializers = stmt.getInitializers();
			if (initializers.Length != 1)
				return false;
			AptStatement init = initializers[0];
			if (!(init is AptDeclarationStatement))
				return false;
			AptDeclaration[] decls = ((AptDeclarationStatement) init).getDeclarations();
			if (decls.Length == 1 && decls[0] is AptVariable)
			{
				AptVariable iteratorVar = (AptVariable) decls[0];
				AptType type = iteratorVar.getType();
				if (type == null)
					return false;
				AptClass cl = type.getReferencedClass();
				if (cl == null)
					return false;
				// Only the exact qualified name System.Collections.IEnumerator matches. It is
				// tested on the class first, then on each of its ancestors in turn.
				if (com.ms.vjsharp.lang.StringImpl.equals("System.Collections.IEnumerator", cl.getQualifiedName()))
					return this_Renamed.isMoveNextCondition(stmt);
				AptClass[] ancestors = cl.getAncestors();
				for (int i = 0; i < ancestors.Length; i++)
				{
					if (com.ms.vjsharp.lang.StringImpl.equals("System.Collections.IEnumerator", ancestors[i].getQualifiedName()))
						return this_Renamed.isMoveNextCondition(stmt);
				}
			}
			return false;
		}
		
		private bool isMoveNextCondition(AptLoopStatement stmt)
		{
			// The condition must itself be a method call expression with a resolved method. That
			// method's name must equal MoveNext exactly. An unresolved call gives false.
			AptExpression expr = stmt.getCondition();
			if (expr is AptMethodCallExpression && ((AptMethodCallExpression) expr).getMethod() != null && com.ms.vjsharp.lang.StringImpl.equals("MoveNext", ((AptMethodCallExpression) expr).getMethod().getName()))
				return true;
			return false;
		}
	}
}
