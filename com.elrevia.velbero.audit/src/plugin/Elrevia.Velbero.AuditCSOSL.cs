using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.ms.vjsharp.io;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>The CSOSL rule reports on String objects created with the String
/// constructor from a single literal argument.</p>
///</remarks>
public class CSOSL
 //extends 
	: AuditRule
{
	const int LITERAL_EXPRESSION_KIND = 63;

	bool strings = false, obj = false;

	///<exclude/>
	public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
	{
		CSOSL that = this;
		AptType type = ((AptExpression)expr).getType();
		// The type is checked for null and for being a class before its referenced class is used.
		if (type != null && type.isClass() &&
		     type.getReferencedClass().isString() &&
			 that.isSingleLiteral(((AptMethodCallExpression)expr).getArguments()))
			message(expr, "AuditCSOSL.1", null);
	}

	bool isSingleLiteral(AptExpression[] args)
	{
		// Exactly one argument, and it must be a literal expression; empty calls and two-argument
		// calls are not reported.
		if (args.Length != 1 || ((AptObject)args[0]).getKind() != LITERAL_EXPRESSION_KIND)
			return false;
		return true;
	}

	///<exclude/>
	public CSOSL()
		: base(2)
	{
	}
}

}
