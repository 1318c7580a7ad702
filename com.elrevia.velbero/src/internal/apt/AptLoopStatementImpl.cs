/*
 * Models every loop with one shape: optional initializers, a test before or after each pass,
 * update statements and a body. The constructor replaces absent initializer and update arrays with
 * the shared empty set and picks a single condition for callers. Flags in the inherited mask tell
 * whether the loop is known to run forever, exactly once, or not at all. Children are visited in
 * the order initializers, condition, updates, body.
 */
using com.elrevia.velbero.apt;
using System;

namespace com.elrevia.velbero.@internal.apt
{
	
	
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptLoopStatement;")]	public class AptLoopStatementImpl:AptStatementImpl, AptLoopStatement 
	{
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptStatement[] initializers;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptStatement[] increments;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptStatement body;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptExpression condition;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptExpression preCondition;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptExpression postCondition;
		
		public AptLoopStatementImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptStatement[] initializers, AptExpression preCondition, AptStatement[] increments, AptStatement body, AptExpression postCondition):base(sourceAccessor, kind, ast)
		{
			

			// Null arrays become EMPTY_STMT_SET, so a loop with no init or update part reports an
			// empty array rather than null.
			this.initializers = initializers==null?AptStatementImpl.EMPTY_STMT_SET:initializers;
			this.increments = increments==null?AptStatementImpl.EMPTY_STMT_SET:increments;
			this.body = body;
			this.preCondition = preCondition;
			this.postCondition = postCondition;
			
			// The pre-test wins when both are present. For a do-while only postCondition is set,
			// so it becomes the condition. If neither is set, the condition stays null.
			condition = preCondition == null?postCondition:preCondition;
		}
		
		/// <summary>
		/// Returns the sequence of declarations or assignments that are used to bootstrap the loop.
		/// @return the initializing expressions of a loop.
		/// </summary>
		public virtual AptStatement[] getInitializers()
		{
			return initializers;
		}
		
		/// <summary>
		/// Returns the Boolean expression that controls the termination of the loop.
		/// With do-while loops, this method inspects the postCondition, not preCondition.
		/// @return the condition of a loop.
		/// This may return null for loops that are infinite, such as in C, and "while(true)" in Java.
		/// </summary>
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
		
		
		/// <summary>
		/// Returns the sequence of statements that are executed at the end of each iteration in
		/// a loop.
		/// @return the update expressions of a loop.
		/// </summary>
		public virtual AptStatement[] getUpdateStatements()
		{
			return increments;
		}
		
		/// <summary>
		/// Returns the statement that is executed on each iteration of the loop.
		/// @return the body of a loop.
		/// This may return null if no body is specified for this loop.
		/// </summary>
		public virtual AptStatement getBody()
		{
			return body;
		}
		
		/// <summary>
		/// Replaces only the body; the condition keeps the value chosen in the constructor.
		/// </summary>
		public virtual void  setBody(AptStatement body)
		{
			this.body = body;
		}
		
		/// <summary>
		/// Returns true if the loop never terminates, such as in "for(;;)", in Java, or
		/// "while(TRUE)", in C.
		/// @return true if the loop is infinitely running.
		/// </summary>
		public virtual bool isForeverLoop()
		{
			return (mask & FOREVER_LOOP) != 0;
		}
		
		public virtual bool isExecutedOnceLoop()
		{
			return (mask & EXECUTED_ONCE_LOOP) != 0;
		}
		
		
		
		/// <summary>
		/// Returns true if the loop is known to run zero iterations.
		/// Example: "for(int i=1; i < 0; i++);"
		/// </summary>
		public virtual bool isZeroIterationsLoop()
		{
			return (mask & ZERO_ITERATIONS_LOOP) != 0;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitLoopStatement(this);
		}
		
		public override void  visitChildren(AptVisitor visitor)
		{
			// Only the chosen condition is visited, so when both preCondition and postCondition
			// are set, visitors never reach the postCondition.
			visitor.visitStatements(initializers);
			visitor.visitExpression(condition);
			visitor.visitStatements(increments);
			visitor.visitStatement(body);
		}
	}
}
