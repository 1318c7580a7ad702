/*
 * A try statement with a compound body, an array of catch clauses and a single finally clause.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.apt
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
	public interface AptTryStatement:AptStatement
	{
		AptCompoundStatement getBody();
	
		AptCatchClause[] getCatchClauses();
	
		AptFinallyClause getFinallyClause();
	}

}
