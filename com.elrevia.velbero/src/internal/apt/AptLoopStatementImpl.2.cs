/*
 * Common base for loop statements: it stores initializers, increments, the body and pre- and
 * post-conditions, and it picks one of the two conditions as the loop's single condition. Bit
 * flags in the inherited mask mark forever, executed-once and zero-iteration loops.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptLoopStatement;")]
	public class AptLoopStatementImpl : AptStatementImpl, AptLoopStatement
	{
		[JavaFlags(0x4)] public AptStatement[] initializers;
		[JavaFlags(0x4)] public AptStatement[] increments;
		[JavaFlags(0x4)] public AptStatement body;
		[JavaFlags(0x4)] public AptExpression condition;
		[JavaFlags(0x4)] public AptExpression preCondition;
		[JavaFlags(0x4)] public AptExpression postCondition;

		public AptLoopStatementImpl(int kind, object ast, AptStatement[] initializers, AptExpression preCondition, AptStatement[] increments, AptStatement body, AptExpression postCondition)
			:base(kind, ast)
		{
			// Null statement arrays become EMPTY_STMT_SET, so getInitializers and
			// getUpdateStatements never return null from construction.
			this.initializers = initializers == null ? EMPTY_STMT_SET : initializers;
			this.increments = increments == null ? EMPTY_STMT_SET : increments;
			this.body = body;
			this.preCondition = preCondition;
			this.postCondition = postCondition;
			// The pre-condition wins when present; a loop built with only a post-condition reports
			// that one, and a loop built with neither has a null condition.
			condition = preCondition == null ? postCondition : preCondition;
		}

		public virtual AptStatement[] getInitializers()
		{
			return initializers;
		}

		public virtual AptExpression getCondition()
		{
			return condition;
		}

		public virtual AptExpression getPreCondition()
		{
			return preCondition;
		}

		public virtual AptExpression getPostCondition()
		{
			return postCondition;
		}

		public virtual AptStatement[] getUpdateStatements()
		{
			return increments;
		}

		public virtual AptStatement getBody()
		{
			return body;
		}

		public virtual void setBody(AptStatement body)
		{
			// Replaces the body after construction with no further checks.
			this.body = body;
		}

		public virtual bool isForeverLoop()
		{
			return (mask & FOREVER_LOOP) != 0;
		}

		public virtual bool isExecutedOnceLoop()
		{
			return (mask & EXECUTED_ONCE_LOOP) != 0;
		}

		public virtual bool isZeroIterationsLoop()
		{
			return (mask & ZERO_ITERATIONS_LOOP) != 0;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitLoopStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// The order is initializers, the chosen condition, increments, then body; only the
			// combined condition is visited, so when both conditions are set the post-condition is
			// skipped.
			visitor.visitStatements(initializers);
			visitor.visitExpression(condition);
			visitor.visitStatements(increments);
			visitor.visitStatement(body);
		}
	}
}
