/*
 * Wraps a loop, a switch and a try statement as processing events that a ProcessingEventVisitor
 * dispatches on through accept, each event calling its own visit method. getStatement picks the
 * part whose contents are walked: the loop body, the whole switch statement, or only the guarded
 * try block. LoopIteration also renders a one-line header from the loop's clauses, built on first
 * request and cached, and maps the loop kind to a keyword, an SdaEventType and an IterationType.
 * SwitchBlock and TryBlock drop their statement reference in cleanUp before the base cleanup runs.
 */
using System;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SDA;

internal class LoopIteration : ProcessingEvent
{
	/// <summary>
	/// The loop statement
	/// </summary>
	private SciLoopStatement mazLoopStatement;
	/// <summary>
	/// Null until GetText2 first calls BuildText; BuildText always assigns a string, possibly
	/// empty, so the text is built at most once and later changes to the statement are not
	/// reflected.
	/// </summary>
	private String msIteratedExpressionText;

	internal LoopIteration(SciLoopStatement sciLoopStatement, ProcessingContext processingContext)
		: base(sciLoopStatement, processingContext)
	{
		mazLoopStatement = sciLoopStatement;
	}


	#region public methods

	internal override object accept(ProcessingEventVisitor visitor, object o)
	{
		return visitor.visitIteration(this, o);
	}

	#endregion public methods

	#region protected methods

	internal override SciStatement getStatement()
	{
		// Only the body is returned; the for and while clauses and the do-while condition are
		// translated separately by TranslationContext.CollectItems.
		return mazLoopStatement.BodyStatement;
	}
	#endregion protected methods

	#region package methods

	internal SciLoopStatement GetLoopStatement()
	{
		return mazLoopStatement;
	}

	internal string GetText2()
	{
		if (msIteratedExpressionText == null)
			this.BuildText();
		return msIteratedExpressionText;
	}

	/// <summary>
	/// Builds the iteratedExpressionText.
	/// </summary>
	protected void BuildText()
	{
		System.Text.StringBuilder oSB = new System.Text.StringBuilder(32);
		SciStatementKind zKind = mazLoopStatement.Kind;

		// Both semicolons are always appended, so a for loop with no clauses yields ";;". Example:
		// initialization "i = 0", condition "i < n", iteration "i++" gives "i = 0;i < n;i++".
		if (zKind == SciStatementKind.ForStatement)
		{
			SciStatement zStartStmnt = mazLoopStatement.Initialization;
			if (zStartStmnt != null)
				oSB.Append(zStartStmnt.GetText());
			oSB.Append(';');

			SciExpression zCondiitionStmnt = mazLoopStatement.RepeatCondition;
			if (zCondiitionStmnt != null)
				oSB.Append(zCondiitionStmnt.GetText());
			oSB.Append(';');

			SciStatement zIterationStmnt = mazLoopStatement.Iteration;
			if (zIterationStmnt != null)
				oSB.Append(zIterationStmnt.GetText());
		}
		else if (zKind == SciStatementKind.WhileStatement ||
			zKind == SciStatementKind.DoWhileStatement)
		{
			// While and do-while loops contribute only their condition; foreach and any other kind
			// leave the builder empty, so the text is "".
			SciExpression zCondiitionStmnt = mazLoopStatement.RepeatCondition;
			if (zCondiitionStmnt != null)
				oSB.Append(zCondiitionStmnt.GetText());
		}

		// Tabs and line breaks become spaces by splitting and rejoining. Adjacent separators yield
		// empty tokens, so a run of whitespace keeps one space per character; "a\r\nb" becomes "a
		// b".
		if (oSB.Length > 1)
		{
			String[] oLines = oSB.ToString().Split(new char[] { ' ', '\t', '\r', '\n' });
			oSB = new System.Text.StringBuilder();
			foreach (String line in oLines)
			{
				oSB.Append(line);
				oSB.Append(' ');
			}
		}


		// Trim removes the space appended after the last token.
		this.msIteratedExpressionText = oSB.ToString().Trim();
	}

	/// <summary>
	/// Returns the loops type;
	/// e.g. for-loop, while-loop.
	/// </summary>
	/// <returns></returns>
	internal string GetKeyword()
	{
		// Also used by TranslationContext to label the loop clauses it translates.
		SciStatementKind zKind = mazLoopStatement.Kind;
		if (zKind == SciStatementKind.ForStatement)
			return "for";
		else if (zKind == SciStatementKind.WhileStatement)
			return "while";
		else if (zKind == SciStatementKind.DoWhileStatement)
			return "do-while";
		else if (zKind == SciStatementKind.ForeachStatement)
			return "foreach";
		else
			return "unknown loop kind";
	}

	internal override SdaEventType getSdaEventType()
	{
		SciStatementKind zKind = mazLoopStatement.Kind;
		if (zKind == SciStatementKind.ForStatement)
			return SdaEventType.ForIteration;
		else if (zKind == SciStatementKind.WhileStatement)
			return SdaEventType.WhileIteration;
		else if (zKind == SciStatementKind.DoWhileStatement)
			return SdaEventType.DoWhileIteration;
		else if (zKind == SciStatementKind.ForeachStatement)
			return SdaEventType.ForEachIteration;
		else
			return SdaEventType.Unknown;
	}

	/// <summary>
	/// Unlike getSdaEventType, a ForeachStatement falls through to UNKNOWN here.
	/// </summary>
	internal Elrevia.Together.OpenAPI3.SDA.Events.IterationType GetIterationType()
	{
		SciStatementKind zKind = mazLoopStatement.Kind;
		if (zKind == SciStatementKind.ForStatement)
			return Elrevia.Together.OpenAPI3.SDA.Events.IterationType.FOR;
		else if (zKind == SciStatementKind.WhileStatement)
			return Elrevia.Together.OpenAPI3.SDA.Events.IterationType.WHILE;
		else if (zKind == SciStatementKind.DoWhileStatement)
			return Elrevia.Together.OpenAPI3.SDA.Events.IterationType.DO_WHILE;
		else
			return Elrevia.Together.OpenAPI3.SDA.Events.IterationType.UNKNOWN;
	}



	public override String ToString()
	{
		// Example: "for( i = 0;i < n;i++ )"; a foreach loop has empty text and prints "foreach(
		// )".
		return GetKeyword() + "( " + GetText2() + " )";
	}
	#endregion package methods

}

internal class SwitchBlock : ProcessingEvent
{
	/// <summary>
	/// The statement.
	/// </summary>
	private SciSwitchStatement mazStatement;

	internal SwitchBlock(SciSwitchStatement sciStatement, ProcessingContext processingContext)
		: base(sciStatement, processingContext)
	{
		mazStatement = sciStatement;
	}


	#region package methods



	/// <summary>
	/// Unlike the loop and try events, the whole switch statement is returned rather than a part of
	/// it.
	/// </summary>
	internal override SciStatement getStatement()
	{
		return mazStatement;
	}

	/// <summary>
	/// Returns the trimmed selector text, or "" when the expression or its text is null; must not
	/// be called after cleanUp, which nulls the statement.
	/// </summary>
	internal string GetExpressionText()
	{
		SciExpression oExpr = mazStatement.Expression;
		if (oExpr != null)
		{
			String oExprText = oExpr.GetText();
			if (oExprText != null)
				return oExprText.Trim();
		}
		return "";
	}
	#endregion package methods

	internal override SdaEventType getSdaEventType()
	{
		return SdaEventType.SwitchBlock;
	}

	internal override void cleanUp()
	{
		this.mazStatement = null;
		base.cleanUp();
	}

	internal override object accept(ProcessingEventVisitor visitor, object o)
	{
		return visitor.visitSwitchBlock(this, o);
	}

	public override string ToString()
	{
		return "switch(" + GetExpressionText() + ")";
	}
}

internal class TryBlock : ProcessingEvent
{
	/// <summary>
	/// The statement.
	/// </summary>
	private SciTryStatement mazStatement;

	internal TryBlock(SciTryStatement sciStatement, ProcessingContext processingContext)
		: base(sciStatement, processingContext)
	{
		this.mazStatement = sciStatement;
	}


	#region package methods



	internal override SciStatement getStatement()
	{
		// Only the guarded block is returned, so catch and finally parts are not walked through
		// this event.
		return this.mazStatement.TryBlock;
	}
	#endregion package methods


	internal override SdaEventType getSdaEventType()
	{
		return SdaEventType.TryBlock;
	}

	internal override void cleanUp()
	{
		this.mazStatement = null;
		base.cleanUp();
	}

	internal override object accept(ProcessingEventVisitor visitor, object o)
	{
		return visitor.visitTryBlock(this, o);
	}

	public override string ToString()
	{
		return "try";
	}
}
