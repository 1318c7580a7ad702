/*
 * Reports comparison expressions that are reachable and whose value domain, from data-flow
 * analysis, is constant, meaning the result is always the same.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using com.ms.vjsharp.io;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>The CSR rule reports on reachable relational comparisons whose
/// result is constant.</p>
///</remarks>
public class CSR
 //extends 
	: AuditRule
{
	const int LE = 51;
	const int GE = 52;
	const int NOTEQUALTO = 58;
	const int EQUALTO = 59;
	const int LT = 60;
	const int GT = 61;

	///<exclude/>
	public override bool requiresDataFlowAnalysis()
	{
		return true;
	}

	///<exclude/>
	public override void visitBinaryExpression(AptBinaryExpression expr)
	{
		AptValueDomain dom = ((AptExpression) expr).getDomain();
		// Unreachable expressions are skipped even when constant, and so are non-constant ones; of
		// what remains, only the six comparison kinds are reported.
		if (!((AptObject)expr).isReachable() || !dom.isConstant())
			return;
		switch (((AptObject) expr).getKind())
		{
			case (LT):
			case (GT):
			case (GE):
			case (LE):
			case (EQUALTO):
			case (NOTEQUALTO):
				message(expr, "AuditCSR.1", null);
				return;
		}
	}

	///<exclude/>
	public CSR()
		: base(2)
	{
	}
}

}
