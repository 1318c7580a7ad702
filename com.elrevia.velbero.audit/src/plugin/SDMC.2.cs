/*
 * Reports a class with at least two subclasses when every subclass has only constant fields and at
 * least one method, and every method's body is a single return of a constant. The report is one
 * parent message on the class plus a child message per subclass.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class SDMC : AuditRule
	{
		public SDMC() : base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			AptClass[] derived = type.getDerived();
			if (derived.Length < 2)
			{
				return;
			}
			int i;
			for (i = 0; i < derived.Length; i++)
			{
				AptClass sub = derived[i];
				AptVariable[] fields = sub.getFields();
				int j;
				for (j = 0; j < fields.Length; j++)
				{
					if (!fields[j].isConst())
					{
						// Any subclass failing a test ends the visit with no message; a subclass
						// with no methods also fails.
						return;
					}
				}
				AptMethod[] methods = sub.getMethods();
				if (methods.Length < 1)
				{
					return;
				}
				for (j = 0; j < methods.Length; j++)
				{
					if (!isConstantReturn(methods[j]))
					{
						return;
					}
				}
			}
			IAuditMessage msg = message(type, "AuditSDMC.1", new object[]
			{
				type
			});
			for (i = 0; i < derived.Length; i++)
			{
				message(msg, derived[i], "AuditSDMC.2", new object[]
				{
					derived[i]
				});
			}
		}

		private bool isConstantReturn(AptMethod method)
		{
			AptCompoundStatement body = method.getBody();
			if (body == null)
			{
				return false;
			}
			AptStatement[] stmts = body.getStatements();
			if (stmts.Length != 1)
			{
				return false;
			}
			// The single statement must have the statement kind checked here before it is treated
			// as a return.
			if (stmts[0].getKind() != ((int)'\a'))
			{
				return false;
			}
			AptReturnStatement @return = (AptReturnStatement)stmts[0];
			AptExpression rexpr = @return.getReturnExpression();
			return rexpr != null && rexpr.isConstant();
		}
	}
}
