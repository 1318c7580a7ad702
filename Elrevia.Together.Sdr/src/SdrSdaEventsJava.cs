/*
 * Defines the events for a method call (a message) and for the control-flow blocks case, catch,
 * if/else, default, finally and foreach, each built from a node of the source model. Each event
 * reports its event type and returns, through getStatement, the statement whose body it covers, or
 * null. Most events pass themselves to the matching ProcessingEventVisitor method in accept.
 * Display text is read from the model when asked for; the if-condition and foreach text are built
 * once and cached. cleanUp drops each event's references into the model and then calls the base
 * cleanup, so text getters that read those references must not run afterwards.
 */
using System;
using System.Text;

using Elrevia.SCI;
using Elrevia.Together.HyperLinks;
using Elrevia.Together.OpenAPI3.SDA.Events;



internal partial class MessageCall : ProcessingEvent
{
    /// <summary>
    /// A null target is replaced by an ObjectDescriptor named "initial" for the operation's
    /// containing class, so once construction finishes GetTarget does not return null.
    /// </summary>
    internal MessageCall(SciExpression eventExpression, SciMethod sciOperation, ChildContext operationContext, ObjectDescriptor target)
        : base(eventExpression, operationContext)
    {
        this.operation = sciOperation;

        if (target == null)
        {
            target = new ObjectDescriptor("initial", sciOperation.ContainingClass);
        }

        this.target = target;
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitMessage(this, o);
    }

    /// <summary>
    /// Each message adds one level to its parent's depth: a call whose parent depth is 2 reports 3.
    /// </summary>
    internal override int getCallStackDepth()
    {
        return this.getParentCallStackDepth() + 1;
    }

    internal virtual SciMethod getOperation()
    {
        return this.operation;
    }

    /// <summary>
    /// Label, Qualifier and Note are get/set overload pairs over plain fields; nothing in these
    /// classes reads them, so they hold whatever the caller last stored.
    /// </summary>
    internal string Label()
    {
        return this.label;
    }

    internal void Label(String g)
    {
        this.label = g;
    }

    internal String Qualifier()
    {
        return this.qualifier;
    }

    internal void Qualifier(String g)
    {
        this.qualifier = g;
    }

    internal string Note()
    {
        return this.note;
    }

    internal void Note(String g)
    {
        this.note = g;
    }

    internal virtual bool isCreation()
    {
        return operation.Kind == SciElementKind.Constructor;
    }

    internal virtual bool isDestruction()
    {
        return operation.Kind == SciElementKind.Destructor;
    }

    /// <summary>
    /// Both checks only forward to the target descriptor; it is non-null because the constructor
    /// filled it in.
    /// </summary>
    internal bool IsTargetActive()
    {
        return this.target.IsThis();
    }

    internal bool IsTargetValid()
    {
        return this.target.IsStatic();
    }

    /// <summary>
    /// The language helper for the operation's language may supply a formatted signature; when
    /// there is no helper, or it returns null, the plain method name is used.
    /// </summary>
    internal virtual string getOperationNamePresentable()
    {
        SciLanguageHelper languageHelper = SciModelAccess.Model.GetLanguageHelper(
            this.operation.Language);

        string nameToPresent = null;

        if (languageHelper != null)
        {
            nameToPresent =
                languageHelper.ConvertMemberSignatureToPresentableForm(
                this.operation.Signature, this.operation.ContainingClass);
        }

        if (nameToPresent != null)
        {
            return nameToPresent;
        }

        return this.operation.Name;
    }

    /// <summary>
    /// Same fallback scheme as the short form, but for the qualified name: the helper's form wins
    /// when it is non-null, otherwise the model's QualifiedName is returned unchanged.
    /// </summary>
    internal virtual string getOperationQualifiedNamePresentable()
    {
        SciLanguageHelper languageHelper = SciModelAccess.Model.GetLanguageHelper(
            this.operation.Language);

        string nameToPresent = null;

        if (languageHelper != null)
        {
            nameToPresent =
                SciModelAccess.Model.GetLanguageHelper(
                    this.operation.Language
                    ).ConvertMemberQualifiedNameToPresentableForm(
                    this.operation.QualifiedName);
        }

        if (nameToPresent != null)
        {
            return nameToPresent;
        }

        return this.operation.QualifiedName;
    }

    internal ObjectDescriptor GetTarget()
    {
        return this.target;
    }

    /// <summary>
    /// A message has no statement body of its own, so there is nothing here for a caller to descend
    /// into.
    /// </summary>
    internal override SciStatement getStatement()
    {
        return null;
    }

    /// <summary>
    /// Combines the presentable name with the target's own ToString, giving text of the form
    /// "Message &lt;name&gt; to &lt;target&gt;".
    /// </summary>
    public override string ToString()
    {
        return "Message " + this.getOperationNamePresentable() + " to " + this.GetTarget();
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Message;

    }


    private SciMethod operation;
    private ObjectDescriptor target;
    private String label = null;
    private String qualifier = null;
    private String note = null;
}


/// <summary>
/// Stands for object creation with no constructor method in the model: the operation passed to the
/// base is null, so every member that would read it is overridden here.
/// </summary>
internal class DefaultConstructorEvent : MessageCall
{
    internal DefaultConstructorEvent(SciExpression newExpression, ObjectDescriptor target)
        : base(newExpression, null, null, target)
    {
    }

    internal override SciMethod getOperation()
    {
        return null;
    }

    internal override bool isCreation()
    {
        return true;
    }

    internal override bool isDestruction()
    {
        return false;
    }

    /// <summary>
    /// The label is looked up in the core resources under "SDA.DefaultConstructor", unlike the
    /// destructor's fixed literal.
    /// </summary>
    internal override string getOperationNamePresentable()
    {
        return Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.
            ResManager.CoreResourceProvider().
            GetString("SDA.DefaultConstructor");
    }

    internal override string getOperationQualifiedNamePresentable()
    {
        return this.getOperationNamePresentable();
    }

    internal override SciStatement getStatement()
    {
        return null;
    }
}

/// <summary>
/// Mirror of DefaultConstructorEvent for deletion with no destructor method; the operation is null,
/// and it reports destruction instead of creation.
/// </summary>
internal class DefaultDestructorEvent : MessageCall
{
    internal DefaultDestructorEvent(SciExpression deleteExpression, ObjectDescriptor target)
        : base(deleteExpression, null, null, target)
    {
    }

    internal override SciMethod getOperation()
    {
        return null;
    }

    internal override bool isCreation()
    {
        return false;
    }

    internal override bool isDestruction()
    {
        return true;
    }

    internal override string getOperationNamePresentable()
    {
        return "<default destructor>";
    }

    internal override string getOperationQualifiedNamePresentable()
    {
        return this.getOperationNamePresentable();
    }

    internal override SciStatement getStatement()
    {
        return null;
    }
}

/// <summary>
/// Marks one case label of a switch; getStatement returns null, so the event carries no body
/// statement.
/// </summary>
internal class CaseBlock : ProcessingEvent
{
    private SciCaseStatement @case;

    internal CaseBlock(
        SciCaseStatement sciStatement,
        ProcessingContext processingContext
        )
        : base(sciStatement, processingContext)
    {
        this.@case = sciStatement;
    }

    internal override SciStatement getStatement()
    {
        return null;
    }

    /// <summary>
    /// Returns the case expression's text with surrounding whitespace trimmed, or "" when the
    /// expression or its text is null; ToString then gives, for example, "case 3 : ".
    /// </summary>
    internal string ExpressionText()
    {
        SciExpression caseExpression = this.@case.Expression;

        if (caseExpression != null)
        {
            string textAtCaseExpression = caseExpression.GetText();

            if (textAtCaseExpression != null)
            {
                return textAtCaseExpression.Trim();
            }
        }

        return "";
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Case;
    }

    /// <summary>
    /// The case statement is released before the base cleanup; ExpressionText and ToString
    /// dereference it, so they must not be called after this.
    /// </summary>
    internal override void cleanUp
        (
        )
    {
        this.@case = null;
        base.cleanUp();
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitCaseBlock(this, o);
    }

    public override string ToString()
    {
        return "case " + this.ExpressionText() + " : ";
    }
}

/// <summary>
/// Unlike CaseBlock, getStatement returns the catch statement itself, so its body is reachable
/// through the event.
/// </summary>
internal class CatchBlock : ProcessingEvent
{
    private SciCatchBlockStatement sciCatchBlockStatement;

    internal CatchBlock(
        SciCatchBlockStatement sciStatement,
        ProcessingContext processingContext
        )
        : base(sciStatement, processingContext)
    {
        this.sciCatchBlockStatement = sciStatement;
    }

    internal override SciStatement getStatement()
    {
        return this.sciCatchBlockStatement;
    }

    /// <summary>
    /// Gives the trimmed text of the catch parameter, for example "Exception e", or "" when there
    /// is no parameter or it has no text.
    /// </summary>
    internal string ParameterText()
    {
        SciVariable parameter = this.sciCatchBlockStatement.Parameter;

        if (parameter != null)
        {
            string textofParameter = parameter.GetText();

            if (textofParameter != null)
            {
                return textofParameter.Trim();
            }
        }

        return "";
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Catch;
    }

    internal override void cleanUp
        (
        )
    {
        this.sciCatchBlockStatement = null;
        base.cleanUp();
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitCatchBlock(this, o);
    }

    public override string ToString()
    {
        return "catch(" + this.ParameterText() + ")";
    }
}

/// <summary>
/// The then-branch is the event's statement; the else part is kept as a separate ElseEvent that is
/// attached later.
/// </summary>
internal class ConditionalBranch : ProcessingEvent
{
    private SciIfStatement ifStatement;
    /// <summary>
    /// Stays null until ElseStatement(ElseEvent) is called, so ElseBranch returns null for an if
    /// without an attached else.
    /// </summary>
    private ElseEvent elseEvent = null;
    /// <summary>
    /// Cache filled on the first ConditionText call and reused afterwards.
    /// </summary>
    private String conditionText = null;

    internal ConditionalBranch(
        SciIfStatement sciIfStatement,
        ProcessingContext processingContext
        )
        : base(sciIfStatement, processingContext)
    {
        this.ifStatement = sciIfStatement;
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitConditionalBranching(this, o);
    }

    internal override SciStatement getStatement()
    {
        return this.ifStatement.ThenStatement;
    }

    internal SciStatement ElseStatement()
    {
        return this.ifStatement.ElseStatement;
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.ConditionalBranching;
    }

    /// <summary>
    /// The else event gets this branch's parent depth, so the then and else parts sit at the same
    /// call-stack level; the argument must not be null, as it is dereferenced at once.
    /// </summary>
    internal void ElseStatement(ElseEvent g)
    {
        this.elseEvent = g;
        this.elseEvent.setParentCallStackDepth(this.getParentCallStackDepth());
    }

    internal ElseEvent ElseBranch()
    {
        return this.elseEvent;
    }

    internal string ConditionText()
    {
        if (this.conditionText == null)
        {
            this.BuildConditionText();
        }

        return this.conditionText;
    }
    /// <summary>
    /// The stored text is the condition's raw text trimmed at both ends, with inner line breaks
    /// kept: " x &gt; 0 " becomes "x &gt; 0"; a missing condition or null text gives "".
    /// </summary>
    protected void BuildConditionText()
    {
        string textAtCond = "";

        StringBuilder sbuff = new StringBuilder();

        SciExpression sciExpCond = this.ifStatement.Condition;
        if (sciExpCond != null)
        {
            textAtCond = sciExpCond.GetText() ?? "";

            String[] words = textAtCond.Split(new char[] { ' ', '\t', '\n' });

            for (int tmpint = 0; tmpint < words.Length; tmpint++)
            {
                sbuff.Append(words[tmpint]);
                sbuff.Append(' ');
            }

            this.conditionText = textAtCond.Trim();
        }
        else
        {
            this.conditionText = "";
        }
    }

    /// <summary>
    /// This branch owns its else event, so cleanup cascades to it before the reference is dropped.
    /// </summary>
    internal override void cleanUp
        (
        )
    {
        if (this.elseEvent != null)
        {
            this.elseEvent.cleanUp();
            this.elseEvent = null;
        }

        base.cleanUp();
    }

    public override string ToString()
    {
        return "if( " + this.ConditionText() + " )";
    }
}

internal class DefaultBlock : ProcessingEvent
{
    internal DefaultBlock(
        SciStatement sciStatement,
        ProcessingContext processingContext
        )
        : base(sciStatement, processingContext)
    {
    }

    internal override SciStatement getStatement()
    {
        return null;
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Default;
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitDefault(this, o);
    }

    public override string ToString()
    {
        return "default  : ";
    }
}

/// <summary>
/// Built from the if event's else statement; accept does not dispatch to any visitor method and
/// returns null.
/// </summary>
internal class ElseEvent : ProcessingEvent
{
    private ConditionalBranch branch;

    internal ElseEvent(ConditionalBranch ifEvent, ProcessingContext processingContext)
        : base(ifEvent.ElseStatement(), processingContext)
    {
        this.branch = ifEvent;
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return null;
    }

    internal override SciStatement getStatement()
    {
        return this.branch.ElseStatement();
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Else;
    }

    /// <summary>
    /// Only the back-reference is dropped: calling the branch's cleanUp here would recurse, because
    /// ConditionalBranch.cleanUp already cleans this event.
    /// </summary>
    internal override void cleanUp
        (
        )
    {
        if (this.branch != null)
        {
            this.branch = null;
        }

        base.cleanUp();
    }

    public override string ToString()
    {
        return "else";
    }
}

/// <summary>
/// getStatement returns the try statement's finally block, not the try statement the event was
/// built from.
/// </summary>
internal class FinallyBlock : ProcessingEvent
{
    private SciTryStatement tryStatement;

    internal FinallyBlock(
        SciTryStatement sciStatement,
        ProcessingContext processingContext
        )
        : base(sciStatement, processingContext)
    {
        this.tryStatement = sciStatement;
    }

    internal override SciStatement getStatement()
    {
        return this.tryStatement.FinallyBlock;
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Finally;
    }

    internal override void cleanUp
        (
        )
    {
        this.tryStatement = null;
        base.cleanUp();
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitFinallyBlock(this, o);
    }

    public override string ToString()
    {
        return "finally";
    }
}

internal class ForeachIteration : ProcessingEvent
{
    private SciForeachStatement foreachStatement;
    private String iterationText = null;

    internal ForeachIteration(
        SciForeachStatement sciForEachStatement,
        ProcessingContext processingContext
        )
        : base(sciForEachStatement, processingContext)
    {
        this.foreachStatement = sciForEachStatement;
    }

    internal override object accept(ProcessingEventVisitor visitor, object o)
    {
        return visitor.visitForeach(this, o);
    }

    internal override SciStatement getStatement()
    {
        return this.foreachStatement.BodyStatement;
    }

    internal SciForeachStatement ForeachStatement()
    {
        return this.foreachStatement;
    }

    /// <summary>
    /// Built once on first use, then returned from the cache.
    /// </summary>
    internal String IterationText()
    {
        if (this.iterationText == null)
        {
            this.BuildIterationText();
        }

        return this.iterationText;
    }
    /// <summary>
    /// The text has the form "Type name in expression": the type is left out when it is unresolved,
    /// and the "name in " part when there is no parameter; a missing expression gives "".
    /// </summary>
    protected void BuildIterationText()
    {
        if (this.foreachStatement.Expression == null)
        {
            this.iterationText = "";
            return;
        }

        StringBuilder textAtUpdtSbuff = new StringBuilder();

        if (this.foreachStatement.Parameter != null)
        {
            if (this.foreachStatement.Parameter.Type != null && this.foreachStatement.Parameter.Type.ReferencedElement != null)
            {
                textAtUpdtSbuff.Append(this.foreachStatement.Parameter.Type.ReferencedElement.Name + " ");
            }
            textAtUpdtSbuff.Append(this.foreachStatement.Parameter.Name + " in ");
        }

        string textAtForEachStmt = textAtUpdtSbuff.ToString() +
            this.foreachStatement.Expression.GetText();

        SciExpression updtExpSciReference = this.foreachStatement.Expression;

        StringBuilder textWoNewLines = new StringBuilder();

        // Each space, tab, CR or LF becomes one space, but runs are not merged: "int i in\r\nlist"
        // splits into "int", "i", "in", "", "list" and rejoins as "int i in  list". Text of length
        // 0 or 1 skips this block and yields "".
        if (textAtForEachStmt.Length > 1)
        {
            String[] words = textAtForEachStmt.ToString().Split(new char[] { ' ', '\t', '\r', '\n' });
            int l = words.Length;

            for (int tmpint = 0; tmpint < l; tmpint++)
            {
                textWoNewLines.Append(words[tmpint]);
                textWoNewLines.Append(' ');
            }
        }

        this.iterationText = textWoNewLines.ToString().Trim();
    }

    internal String GetKeyword()
    {
        return "foreach";
    }

    internal override Elrevia.Together.OpenAPI3.SDA.SdaEventType getSdaEventType()
    {
        return Elrevia.Together.OpenAPI3.SDA.SdaEventType.Foreach;
    }

    internal IterationType GetIterationType()
    {
        return IterationType.Foreach;
    }

    /// <summary>
    /// Wraps the iteration text in the keyword, giving for example "foreach( int i in list )".
    /// </summary>
    public override string ToString()
    {
        return this.GetKeyword() + "( " + this.IterationText() + " )";
    }
}
