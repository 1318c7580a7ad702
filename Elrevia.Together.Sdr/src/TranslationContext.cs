/*
 * Gathers the child events of one ProcessingEvent by running a lazily created StatementTranslator
 * over the event's clauses and body in execution order. CollectItems does this once and caches the
 * list, which is filled only through AddEvent while the translations run, so AddEvent works only
 * after CollectItems has created the list. contextDescription labels the clause being translated
 * and is null otherwise. ContextFactory builds the ProcessingContext tree: one root, one cached
 * ClassContext per qualified class name holding the class's declared variables, method contexts
 * holding parameters, and empty block and statement contexts.
 */
using System;
using System.Collections;

using Elrevia.SCI;

using Elrevia.Together.Sdr.Utils;

/// <summary>
/// Collects the children of a processing event and hands them to
/// the statement translator in the order they are to be visited.
/// </summary>
internal class TranslationContext
{
	private ProcessingEvent mazProcessingContext;
	/// <summary>
	/// Null until CollectItems creates it; calling AddEvent earlier throws a
	/// NullReferenceException.
	/// </summary>
	private ArrayList mcazIterationChildren;
	/// <summary>
	/// Set just before a loop clause or foreach collection is translated and reset to null right
	/// after, so it is null while the body is translated.
	/// </summary>
	internal string contextDescription;
	private StatementTranslator cazTreeWalker;
	/// <summary>
	/// May be null; AdvanceProgress checks before advancing.
	/// </summary>
	private SdrProgress javacProgress;



	internal TranslationContext(ProcessingEvent processingEvent, SdrProgress prog)
	{
		mazProcessingContext = processingEvent;
		javacProgress = prog;
	}

	internal void AdvanceProgress()
	{
		if (this.javacProgress != null)
			this.javacProgress.mayBeAdvance();
	}

	internal StatementTranslator GetCollector()
	{
		// One translator per context, reused for every clause and body statement.
		if (this.cazTreeWalker == null)
			this.cazTreeWalker = new StatementTranslator(this);

		return this.cazTreeWalker;
	}

	/// <summary>
	/// Adds a child event which should be visited.
	/// Children are "visited" in the strict-order they are added to this
	/// iteration.
	/// </summary>
	/// <param name="child"></param>
	internal void AddEvent(ProcessingEvent child)
	{
		mcazIterationChildren.Add(child);
	}

	internal ProcessingEvent GetEvent()
	{
		return mazProcessingContext;
	}

	internal ProcessingContext GetContext()
	{
		return mazProcessingContext._GetContext();
	}

	internal IList CollectItems()
	{
		// A second call returns the same list without translating again.
		if (mcazIterationChildren != null)
			return mcazIterationChildren;

		mcazIterationChildren = new ArrayList();

		// Order for for and while loops is initialization, condition, iteration, then body.
		// Example: for (i = 0; i < n; i++) { a(); } translates "i = 0", "i < n", "i++", then
		// "a();".
		if (mazProcessingContext is LoopIteration)
		{
			LoopIteration iterationEvent = (LoopIteration)mazProcessingContext;
			SciLoopStatement zLoopStatement = iterationEvent.GetLoopStatement();

			// handle initialization,repeat and iteration clauses respectively
			if (zLoopStatement.Kind == SciStatementKind.ForStatement || zLoopStatement.Kind == SciStatementKind.WhileStatement)
			{
				SciStatement zInitializeStmnt = zLoopStatement.Initialization;
				if (zInitializeStmnt != null)
				{
					// The label is the quoted keyword followed by a resource text, e.g. "'for'"
					// plus the initialization text.
					contextDescription = "'" + iterationEvent.GetKeyword() + "'" + Resources2.GetString2("$initialization");
					this.GetCollector().TranslateStatement(zInitializeStmnt);
					contextDescription = null;
				}

				SciExpression zCondiitionStmnt = zLoopStatement.RepeatCondition;
				if (zCondiitionStmnt != null)
				{
					contextDescription = "'" + iterationEvent.GetKeyword() + "'" + Resources2.GetString2("$repeatCondition");
					this.GetCollector().TranslateExpression(zCondiitionStmnt);
					contextDescription = null;
				}

				SciStatement zIterationStmnt = zLoopStatement.Iteration;
				if (zIterationStmnt != null)
				{
					contextDescription = "'" + iterationEvent.GetKeyword() + "'" + Resources2.GetString2("$iteration");
					this.GetCollector().TranslateStatement(zIterationStmnt);
					contextDescription = null;
				}
			}
		}
		else if (mazProcessingContext is ForeachIteration)
		{
			// Only the collection expression is translated ahead of the foreach body.
			ForeachIteration foreachIteration = (ForeachIteration)mazProcessingContext;
			SciForeachStatement zForeachStmnt = foreachIteration.ForeachStatement();
			if (zForeachStmnt.Expression != null)
			{
				contextDescription = Resources2.GetString2("$foreachCollection");
				this.GetCollector().TranslateExpression(zForeachStmnt.Expression);
				contextDescription = null;
			}
		}

		// ITERATION BODY

		SciStatement zIterationBodyStmnt = mazProcessingContext.getStatement();
		// With no statement, a message call translates its operation's constructor initializers
		// and then the top-level statements of its body. Case and default blocks contribute
		// nothing silently; any other event is logged and contributes nothing.
		if (zIterationBodyStmnt == null)
		{
			// this handles empty bodies (e.g. defined in java)
			if (mazProcessingContext is MessageCall)
			{
				MessageCall messageCall = (MessageCall)mazProcessingContext;
				if (messageCall.getOperation() != null)
				{
					SciMethod zOperation = messageCall.getOperation();
					// The helper is chosen by the operation's own language.
					SciLanguageHelper languageHelper = SciModelAccess.Model.GetLanguageHelper(zOperation.Language);
					SciExpressionList zInitializerList = languageHelper.GetConstructorInitializerList(zOperation);
					if (zInitializerList != null)
					{
						foreach (SciExpression zInitializer in zInitializerList.Expressions)
						{
							this.GetCollector().TranslateExpression(zInitializer);
						}
					}
					_GetToplevelCodeblock(zOperation.Body);
				}
			}
			else if (!(mazProcessingContext is CaseBlock) && !(mazProcessingContext is DefaultBlock))
				MessageLog.WriteIfEnabled(Resources2.GetString2("$messageUnsupportedStatementHasNoCodeblockSkip") + mazProcessingContext);
		}
		else // ENDE !null
		{
			// A compound body is unpacked so each top-level statement is translated separately;
			// any other body is translated as one statement.
			if (zIterationBodyStmnt is SciCompoundStatement)
				_GetToplevelCodeblock(((SciCompoundStatement)zIterationBodyStmnt).CodeBlock);
			else
				this.GetCollector().TranslateStatement(zIterationBodyStmnt);
		}

		// -----------------------------------------------------------
		// * do-while-Spezial

		if (mazProcessingContext is LoopIteration)
		{
			LoopIteration iterationEvent = (LoopIteration)mazProcessingContext;
			SciLoopStatement zLoopStatement = iterationEvent.GetLoopStatement();
			// The do-while condition is translated after the body, matching the order in which it
			// runs.
			if (zLoopStatement.Kind == SciStatementKind.DoWhileStatement)
			{

				SciExpression zCondiitionStmnt = zLoopStatement.RepeatCondition;
				if (zCondiitionStmnt != null)
				{
					contextDescription = "'" + iterationEvent.GetKeyword() + "'" + Resources2.GetString2("$repeatCondition");
					this.GetCollector().TranslateExpression(zCondiitionStmnt);
					contextDescription = null;
				}


			}
		}
		// * ENDE do-while-Spezial

		return mcazIterationChildren;
	}

	private void _GetToplevelCodeblock(SciCodeBlock codeBlock)
	{
		// Null blocks contribute nothing; only top-level statements are passed to the translator.
		if (codeBlock == null)
			return;
		foreach (SciStatement stmt in codeBlock.Statements)
		{
			this.GetCollector().TranslateStatement(stmt);
		}
	}
}

internal class ChildContext : BlockContext
{
	internal ChildContext(ProcessingContext parentContext)
		: base(parentContext)
	{
	}
}

/// <summary>
/// Creates the processing contexts for classes, methods, code blocks and statements
/// and puts the variables declared there into them.
/// </summary>
internal class ContextFactory
{
	/// <summary>
	/// Parent with no parent of its own, shared by every class context.
	/// </summary>
	private ProcessingContext cazRootContext = new ProcessingContext(null);
	/// <summary>
	/// Keyed by qualified class name, so two class objects with the same qualified name share one
	/// context.
	/// </summary>
	private Hashtable mahClassProcessingContexts = new Hashtable();


	#region package methods
	internal ClassContext GetClassContext(SciClass javaClass)
	{
		String key = javaClass.QualifiedName;

		ClassContext retVal = (ClassContext)this.mahClassProcessingContexts[key];
		if (retVal != null)
			return retVal;

		// build new context
		retVal = new ClassContext(this.cazRootContext, javaClass);
		// Variables are added before the context is cached; if this throws, nothing is cached.
		AddDeclaredElements(retVal, javaClass);

		// cache context
		this.mahClassProcessingContexts.Add(key, retVal);
		return retVal;
	}


	internal ChildContext CreateMethodContext(ClassContext parentContext, SciMethod constructor)
	{
		ChildContext newcontext = new ChildContext(parentContext);

		// Each parameter goes through AddVariable, so primitive or unresolved parameters are left
		// out; a null parameter list yields an empty context.
		SciParameterList parameterList = constructor.ParameterList;
		if (parameterList != null)
		{
			System.Collections.IEnumerable argumentCount = parameterList.Parameters;
			foreach (SciParameter parameter in argumentCount)
			{
				AddVariable(newcontext, parameter);
			}
		}

		return newcontext;
	}

	/// <summary>
	/// Adds the variables declared in the given scope to the context.
	/// </summary>
	/// <param name="scope"></param>
	internal void AddDeclaredElements(ProcessingContext context, SciScope scope)
	{
		if (scope == null)
			return;

		IEnumerable declElements = scope.DeclaredElements;
		if (declElements != null)
		{
			foreach (SciElement element in declElements)
			{
				AddVariable(context, element);
			}
		}
	}

	internal void AddVariable(ProcessingContext context, SciElement varElem)
	{
		// Only named SciVariables whose type is non-primitive and resolves to a SciClass become
		// descriptors; unresolved types are logged.
		if (!(varElem is SciVariable))
			return;

		SciVariable scriVar = (SciVariable)varElem;
		String qvariableName = scriVar.Name;
		if (qvariableName == null)
			return;

		SciType variableType = scriVar.Type;
		SciLanguageHelper languageHelper = SciModelAccess.Model.GetLanguageHelper(scriVar.Language);
		// When no language helper is found, the primitive check is skipped and the type must still
		// resolve to a class.
		if (languageHelper != null && languageHelper.IsPrimitiveType(variableType.GetText()))
			// if it is a primitive type it is thrown away!
			return;


		SciElement variableClass = variableType.ReferencedElement;
		if (!(variableClass is SciClass))
		{
			MessageLog.WriteIfEnabled(Resources2.GetString2("$messageCouldntFindReferencedElement") + variableType.GetCanonicalText());
			return;
		}


		// The qualified name becomes the postfix while the postfixed flag stays false. Example:
		// variable "count" with qualified name "A.b.count" has key "count" but display name
		// "A.b.count".
		ObjectDescriptor saz = new ObjectDescriptor(qvariableName, ((SciClass)variableClass), varElem.QualifiedName);
		context.putVariable(saz);
	}

	internal BlockContext CreateBlockContext(ProcessingContext parentContext, SciCodeBlock iterationEvent)
	{
		// Returns a fresh BlockContext under parentContext with no variables added.
		BlockContext newcontext = new BlockContext(parentContext);

		return newcontext;
	}

	internal BlockContext CreateStatementContext(ProcessingContext parentContext, SciStatement iterationEvent)
	{
		BlockContext newcontext = new BlockContext(parentContext);

		return newcontext;
	}
	#endregion package methods
}
