/*
 * Walks a parsed method body statement by statement and expression by expression, turning
 * recognised constructs into processing events added to the shared TranslationContext.
 * TranslateStatement and TranslateExpression dispatch on the runtime type, and both advance the
 * context's progress first. Block-like statements (if, loops, foreach, try, catch, finally,
 * switch, case, default) become events built by ProcessingEventFactory from the context's current
 * state. Function calls, invocations and object creations become events built by
 * ProcessingEventBuilder. Conditions, switch and case expressions, and call operands are
 * translated before their enclosing construct, so their events are added first, and anything that
 * yields no event is logged through MessageLog and skipped.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.Sdr.Utils;

class StatementTranslator
{
	/// <summary>
	/// Shared state: receives every event, tracks progress, and supplies the current context handed
	/// to ProcessingEventFactory.
	/// </summary>
	private TranslationContext context;
	private SdrProgress progress;

	// \u041a\u043e\u043d\u0441\u0442\u0440\u0443\u043a\u0442\u043e\u0440
	internal StatementTranslator( TranslationContext p)
	{
		context = p;
	}

	/**
	 * Visits a statement
	 * 
	 * @param statement
	 * */
	internal object TranslateStatement( SciStatement g)
	{
		// Progress advances before the null check, so null statements also count.
		context.AdvanceProgress();

		// Null yields null; otherwise the type tests run top to bottom, the first match wins, and
		// anything unmatched goes to TranslateUnknownStatement.
		if( g == null)
		{
			return null;
		}
		else if( g is SciExpressionStatement)
		{
			return this.TranslateExpressionStatement( ( SciExpressionStatement) g);
		}
		else if( g is SciExpressionListStatement)
		{
			return this.TranslateExpressionList( ( SciExpressionListStatement) g);
		}
		else if( g is SciIfStatement)
		{
			return this.TranslateIf( ( SciIfStatement) g);
		}
		else if( g is SciLoopStatement)
		{
			return this.TranslateLoop( ( SciLoopStatement) g);
		}
		else if( g is SciForeachStatement)
		{
			return this.TranslateForeach( ( SciForeachStatement) g);
		}
		else if( g is SciSwitchStatement)
		{
			return this.TranslateSwitch( ( SciSwitchStatement) g);
		}
		else if( g is SciTryStatement)
		{
			return this.TranslateTry( ( SciTryStatement) g);
		}
		else if( g is SciCatchBlockStatement)
		{
			return this.TranslateCatchBlock( ( SciCatchBlockStatement) g);
		}
		else if( g is SciReturnStatement)
		{
			return this.TranslateReturn( ( SciReturnStatement) g);
		}
		else if( g is SciThrowStatement)
		{
			return this.TranslateThrow( ( SciThrowStatement) g);
		}
		else if( g is SciCaseStatement)
		{
			return this.TranslateCase( ( SciCaseStatement) g);
		}
		else if( g is SciDeclarationStatement)
		{
			return this.TranslateDeclaration( ( SciDeclarationStatement) g);
		}
		else if( g is SciCompoundStatement)
		{
			return this.TranslateCompound(
				( SciCompoundStatement) g);
		}
		else if( g is SciParametrizedStatement)
		{
			return this.TranslateParametrizedStatement( ( SciParametrizedStatement)g);
		}
		else
		{
			return this.TranslateUnknownStatement( ( SciStatement) g);
		}
	}


	// \u043f\u0440\u043e\u0441\u043c\u0430\u0442\u0440\u0438\u0432\u0430\u0435\u0442\u0020\u0441\u043f\u0438\u0441\u043e\u043a\u0020\u0432\u044b\u0440\u0430\u0436\u0435\u043d\u0438\u0439
	internal object TranslateExpressionList( SciExpressionListStatement g)
	{
		// Each expression is translated only for the events it adds; results are ignored, and the
		// method returns null.
		IEnumerator iterator2 = g.Expressions.GetEnumerator();
		while( iterator2.MoveNext())
		{
			SciExpression expr = (SciExpression) iterator2.Current;

			this.TranslateExpression( expr);
		}
		return null;
	}


	/**
	 * Gets unsupported statement and prints its text
	 * */
	internal object TranslateUnknownStatement( SciStatement g)
	{
		// Default labels are recognised by kind, not type, and become a DefaultBlock event. Empty
		// statements are dropped silently, and any other unmatched statement is logged as
		// unsupported.
		if( SciStatementKind.Default == g.Kind)
		{
			DefaultBlock dw = ProcessingEventFactory.Create(
				context.GetContext(), g);
			// As in the other translators, a null event from the factory means the construct is
			// logged and skipped, and translation continues with the next statement.
			if( dw != null)
			{
				context.AddEvent( dw);
			}
			else
			{
				MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
			}
		}
		else if( SciStatementKind.Empty != g.Kind)
		{
			// A statement whose trimmed text is just ; is skipped without a log entry, even when
			// its kind is not Empty.
			if( !";".Equals( g.GetText().Trim()))
			{
				MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageUnsupportedStatementSkipped") + g.GetText());
			}
		}
		return null;
	}


	internal object TranslateParametrizedStatement( SciParametrizedStatement g)
	{
		// A parameter that is itself a statement is translated before the body; parameter objects
		// of any other kind are ignored.
		SciObject parameter = g.ParameterObject;
		if( parameter is SciStatement)
		{
			this.TranslateStatement( (  parameter as SciStatement));
		}

		// The body is cast to SciStatement, and a null body reaches TranslateStatement's null
		// case.
		this.TranslateStatement( ( SciStatement) g.BodyStatement);

		return null;
	}

	internal object TranslateExpressionStatement( SciExpressionStatement g)
	{
		this.TranslateExpression( (  g).Expression);
		return null;
	}

	/**
	 * Gets declaration statement
	 * */
	internal object TranslateDeclaration( SciDeclarationStatement g)
	{
		// Only initialised variables produce events; other elements and variables without an
		// initializer are skipped silently.
		IEnumerator iterator2 = g.Elements.GetEnumerator();
		while( iterator2.MoveNext())
		{
			SciElement element = ( SciElement) iterator2.Current;

			if( element is SciVariable)
			{
				SciVariable var = (SciVariable)element;
				string nameString = var.Name;
				SciExpression initialization = var.InitialValue;

				if( initialization != null)
				{
					// A new-expression initializer becomes an object-creation event named after
					// the variable and keyed by ClassHierarchy.GetVariableKey.
					if( initialization.Kind == SciExpressionKind.New)
					{
						this.TranslateVariable( var);
					}
					else
					{
						// changes <call return variable name> to
						// <message return variable name>

						initialization.UserData[ "user_property_message_return"] = nameString;
						// Any other initializer is translated only after being tagged with the
						// variable name under the UserData key above.
						this.TranslateExpression(
							initialization);
					}
				}
			} // end var
		}

		return null;
	}

	/**
	* Processes variable declaration functions
	* */
	private void TranslateVariable( SciVariable var)
		{
		// Both the variable name and this type key go to the builder together with the
		// new-expression.
		string typeString = ClassHierarchy.GetVariableKey( var);
		string nameString = var.Name;

		object dw = new ProcessingEventBuilder(
			context, nameString,
			typeString).Build( var.InitialValue);
		if( dw != null)
		{
			context.AddEvent( (ProcessingEvent) dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageDeclarationSkipped") +
				var.GetText());
		}
	} // end of TranslateVariable
	/**
	 * Gets if statement and prints its text
	 * */
	internal object TranslateIf( SciIfStatement g)
	{
		// The condition's own calls are translated first, so their events come before the branch
		// event.
		SciExpression condition = g.Condition;
		if( condition != null)
		{
			this.TranslateExpression( condition);
		}

		ConditionalBranch dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}

		return null;
	} // end of TranslateIf


	/**
	 * Visits a loop statement
	 * 
	 * @param statement
	 * */
	internal object TranslateLoop( SciLoopStatement g)
	{
		// Unlike TranslateIf, neither the loop's expression nor its body is translated here; only
		// the loop event is added, and TranslateForeach below does the same.
		LoopIteration dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}
		return null;
	}


	/**
	 * Visits a foreach statement
	 * 
	 * @param statement
	 * */
	internal object TranslateForeach( SciForeachStatement g)
	{
		ForeachIteration dw =
			ProcessingEventFactory.Create(
				context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}
		return null;
	}

	/**
	 * Gets complex statement and visits all its children
	 * */
	internal object TranslateCompound( SciCompoundStatement g)
	{
		int kind = g.Kind;
		SciCodeBlock codeBlock = g.CodeBlock;
		// The block's statements are translated in order, and a null block adds nothing.
		this.TranslateCodeBlock( codeBlock);

		return null;
	}

	// \u043f\u0440\u043e\u0441\u043c\u0430\u0442\u0440\u0438\u0432\u0430\u0435\u0442\u0020\u0442\u0440\u0430\u0439\u0020\u0431\u043b\u043e\u043a
	internal object TranslateTry( SciTryStatement g)
	{
		// Adds the try event first, then each catch block through TranslateStatement, which sends
		// catch statements to TranslateCatchBlock. Last comes a finally event, only when a finally
		// block exists. The try and finally bodies themselves are not translated here.
		ProcessingEvent dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}

		IEnumerator catchBlocksIterator = g.CatchBlocks.GetEnumerator();
		while( catchBlocksIterator.MoveNext())
		{
			SciStatement discardChild = ( SciStatement) catchBlocksIterator.Current;
			this.TranslateStatement( discardChild);
		}

		SciStatement finallyBlock = g.FinallyBlock;
		if( finallyBlock != null)
		{
			// The finally event is built from the whole try statement through CreateFinally, and a
			// failure logs the try statement's text.
			dw =
				ProcessingEventFactory.CreateFinally( context.GetContext(), g);
			if( dw != null)
			{
				context.AddEvent( dw);
			}
			else
			{
				MessageLog.WriteIfEnabled(
					Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
			}
		}

		return null;
	}

	internal object TranslateCatchBlock( SciCatchBlockStatement g)
	{
		CatchBlock dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}
		return null;
	}

	internal object TranslateSwitch( SciSwitchStatement g)
	{
		// The switch expression's events are added before the switch event.
		SciExpression expression = g.Expression;
		if( expression != null)
		{
			this.TranslateExpression( expression);
		}

		SwitchBlock dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}

		return null;
	}

	internal object TranslateReturn( SciReturnStatement g)
	{
		SciExpression returnExpression = g.ReturnExpression;
		if( returnExpression != null)
		{
			this.TranslateExpression( returnExpression);
		}

		return null;
	}

	internal object TranslateThrow( SciThrowStatement g)
	{
		SciExpression expression = g.Expression;
		if( expression != null)
		{
			// Marks the context only while the thrown expression is translated and clears it
			// afterwards, so only events built for this expression run with the description set.
			context.contextDescription = "'throw' expression";
			this.TranslateExpression( expression);
			context.contextDescription = null;
		}

		return null;
	}

	internal object TranslateCase( SciCaseStatement g)
	{
		// The case expression's events are added before the case event.
		SciExpression expression = g.Expression;
		if( expression != null)
		{
			this.TranslateExpression( expression);
		}

		CaseBlock dw =
			ProcessingEventFactory.Create( context.GetContext(), g);
		if( dw != null)
		{
			context.AddEvent( dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageStatementSkipped") + g.GetText());
		}

		return null;
	} // end of TranslateCase


	/**
	 * Acts just like the version for the statements.  For each statement
	 * in this code block, call that statement's accept.
	 */
	private void TranslateCodeBlock( SciCodeBlock g)
	{
		// A null block is a no-op.
		if( g == null)
		{
			return;
		}
		IEnumerator iterator2 = g.Statements.GetEnumerator();
		while( iterator2.MoveNext())
		{
			SciStatement statement = (SciStatement) iterator2.Current;
			this.TranslateStatement( statement);
		}
	}


	/*
	 * Expr_____________________________________________________
	 */

	/**
	 * The accept method for expressions just dispatches
	 * to the appropriate method based on instance type.
	 */
	internal object TranslateExpression( SciExpression g)
	{
		// Progress advances before the null check, as in TranslateStatement; anything that is not
		// an assignment, function call, reference or constant goes to TranslateOtherExpression.
		context.AdvanceProgress();
		if( g == null)
		{
			return null;
		}
		else if( g is SciAssignmentExpression)
		{
			return this.TranslateAssignment( ( SciAssignmentExpression) g);
		}
		else if( g is SciFunctionCallExpression)
		{
			return this.TranslateFunctionCall( ( SciFunctionCallExpression) g);
		}
		else if( g is SciReferenceExpression)
		{
			return this.TranslateReference( ( SciReferenceExpression) g);
		}
		else if( g is SciConstantExpression)
		{
			return this.TranslateConstant( ( SciConstantExpression) g);
		}
		else
		{
			return this.TranslateOtherExpression( g);
		}
	}


	/**
	 * Prints expressions that have not been recognized
	 * */
	internal object TranslateOtherExpression( SciExpression g)
	{
		// Invocation-kind expressions become a message event directly, without translating their
		// operands first as TranslateFunctionCall does.
		if( SciExpressionKind.Invocation == g.Kind)
		{
			this.TranslateMessageExpression( g);
			return null;
		}

		// An object creation outside an assignment or declaration is built with no variable name;
		// the builder result is cast to MessageCall and returned.
		if( g.Kind == SciExpressionKind.New)
		{
			MessageCall dw = (MessageCall) new ProcessingEventBuilder(
				context, (string) null).Build( g);
			if( dw != null)
			{
				context.AddEvent( dw);
			}
			else
			{
				MessageLog.WriteIfEnabled(
					Resources2.GetString2( "$messageNewInstanceSkipped") + g.GetText());
			}
			return dw;
		}

		// Other expressions are treated as containers: each operand is translated in order, and
		// the result from the last one is returned.
		bool childFound = false;
		object child = null;

		IEnumerator iterator2 = g.Operands.GetEnumerator();
		while( iterator2.MoveNext())
		{
			childFound = true;
			child = this.TranslateExpression( (SciExpression) iterator2.Current);
		}

		if( childFound)
		{
			return child;
		}

		// A childless expression is logged as unsupported only when its text is non-empty.
		if( g.GetText() != "")
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageUnsupportedExpressionSkipped") + g.GetText());
		}

		return null;
	}


	/**
	 * Assignment Expression
	 * */
	internal object TranslateAssignment( SciAssignmentExpression g)
	{

		// Here lValue holds the assignment's right side and RValue its left side; a new-expression
		// on the right goes to TranslateNewAssignment.
		SciExpression lValue = g.RValue;
		if( lValue.Kind == SciExpressionKind.New)
		{
			this.TranslateNewAssignment( g);
		}
		else
		{
			SciExpression RValue = g.LValue;

			// get name of LVALUE
			string lValueName = this.GetVariableName( RValue);
			// The left side is translated only when no name can be extracted from it, so a plain
			// target such as x or this.x adds no events; the right side is always translated.
			if( lValueName == null)
			{
				this.TranslateExpression( RValue);
			}
			this.TranslateExpression( lValue);
		}
		return null;
	}

	// \u0441\u043e\u0437\u0434\u0430\u0435\u0442
	private void TranslateNewAssignment( SciAssignmentExpression g)
	{
		object dw = null;

		SciExpression RValue = g.LValue;

		// \u043d\u0430\u0445\u043e\u0434\u0438\u0442\u0020\u0438\u043c\u044f\u0020\u043e\u0431\u044a\u0435\u043a\u0442\u0430
		string lValueName = this.GetVariableName( RValue);
		// Example: x = new Foo() builds an object-creation event named x. When no name is found,
		// both a missing-name message and a skipped-assignment message are logged.
		if( lValueName != null)
		{
			dw = new ProcessingEventBuilder(
				context, lValueName).Build( g.RValue);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageCouldntFindVaiableName") + RValue.GetText());
		}

		if( dw != null)
		{
			context.AddEvent( (ProcessingEvent) dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageAssignmentSkipped") + g.GetText());
		}
	}


	// \u0442\u043e\u043b\u044c\u043a\u043e\u0020\u0434\u043b\u044f\u0020\u043e\u0431\u044a\u0435\u043a\u0432\u0430\u0020
	private string GetVariableName( SciExpression expression)
	{
		// Reduces a target to a name. A reference gives its full text, member access recurses into
		// the member part, and a cast recurses into the cast operand. Parentheses, index,
		// dereference and address-of recurse into their first operand, and anything else gives
		// null. Example: ((Foo)this.items)[i] goes through index, parentheses, cast and member
		// access to items.
		if( expression is SciReferenceExpression)
		{
			string fullname = expression.GetText();
			return fullname;
		}
		else if( expression is SciMemberAccessExpression)
		{
			SciExpression member = (  (SciMemberAccessExpression) expression).MemberExpression;
			return this.GetVariableName( member);
		}
		else if( expression is SciTypeCastExpression)
		{
			SciExpression what = (  (SciTypeCastExpression) expression).CastWhat;
			return this.GetVariableName( what);
		}
		else if( expression.Kind == SciExpressionKind.Parentheses ||
			expression.Kind == SciExpressionKind.Index ||
			expression.Kind == SciExpressionKind.Dereference ||
			expression.Kind == SciExpressionKind.AddressOf)
		{
			IEnumerator iterator2 = expression.Operands.GetEnumerator();
			if( iterator2.MoveNext())
			{
				SciExpression child = (SciExpression) iterator2.Current;
				return this.GetVariableName( child);
			}
		}

		return null;
	} // end of GetVariableName


	/**
	 * Function call expression
	 * */
	internal object TranslateFunctionCall( SciFunctionCallExpression g)
	{
		// The calls made by its object and arguments come first.
		foreach( SciExpression operand in g.Operands)
		{
			this.TranslateExpression( operand);
		}
		object dw =
			new ProcessingEventBuilder( context).Build( (SciExpression) g);
		if( dw != null)
		{
			context.AddEvent( (ProcessingEvent) dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageFunctionCallSkipped") + g.GetText());
		}
		return null;
	}

	/**
	 * Reference Expression
	 * */
	internal object TranslateReference( SciReferenceExpression g)
	{
		// References and constants produce no events and return null.
		return null;
	}


	/**
	 * Constant Expression
	 * */
	internal object TranslateConstant( SciConstantExpression g)
	{
		return null;
	}

	private void TranslateMessageExpression( SciExpression g)
	{
		object dw =
			new ProcessingEventBuilder( context).Build( g);
		if( dw != null)
		{
			context.AddEvent( (ProcessingEvent) dw);
		}
		else
		{
			MessageLog.WriteIfEnabled(
				Resources2.GetString2( "$messageExpressionSkipped") + g.GetText());
		}
	}
}
