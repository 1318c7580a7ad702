/*
 * Reports relational and equality comparisons in which one operand's explicit type is an unsigned
 * integer type and the other's is a signed one.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.elrevia.velbero.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using com.ms.vjsharp.io;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>The CSC-CSE, Comparing Signed to unsigned Comparison rule reports on
/// comparisons between signed and unsigned variables.</p>
///</remarks>
public class CSC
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
	public override void visitBinaryExpression(AptBinaryExpression expr)
	{
		switch (((AptObject)expr).getKind())
		{
			case (LT):
			case (GT):
			case (GE):
			case (LE):
			case (EQUALTO):
			case (NOTEQUALTO):
				// The check is symmetric: unsigned on either side with signed on the other is
				// reported, while two signed operands are not.
				if (((expr.getLeftOperand().getExplicitType().isUnsignedIntegerType()) &&
					(expr.getRightOperand().getExplicitType().isSignedIntegerType())) ||
					((expr.getLeftOperand().getExplicitType().isSignedIntegerType()) &&
					(expr.getRightOperand().getExplicitType().isUnsignedIntegerType())))
					message(expr, "AuditCSC.1", null);
				// Binary expressions of any other kind fall outside the switch and are ignored.
				return;
		}
	}

	///<exclude/>
	public CSC()
		: base(2)
	{
	}
}

}
