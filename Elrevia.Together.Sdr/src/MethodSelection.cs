/*
 * Traces selected methods into trees of calls and statement blocks, lets the user prune those
 * trees in a grid, and turns what remains into sequence diagram elements. MethodSelection builds
 * the trees and keeps the list of events to drop. TableStyleBuilder flattens the trees into rows
 * whose Include column feeds that list, and AcceptSelection then removes the excluded events.
 * MessageProcessor walks the pruned trees as a visitor, creating each diagram element under the
 * one made for its parent event and skipping the children of any event the factory fails to
 * create.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Utils;

/// <summary>
/// The methods a diagram is generated from, each traced into a tree of calls and blocks down to
/// the maximum call nesting. A call of a method already on the call stack is not traced again.
/// </summary>
internal class MethodSelection
{
	private SdrProgress progress;
	/// <summary>
	/// Deepest call stack depth whose call is still expanded; with 10, a call at depth 11 is kept
	/// as a leaf with no children.
	/// </summary>
	private int maxCallNesting = 10;
	private bool includeSelfMessages = true;
	/// <summary>
	/// Root calls, one per added method, each heading its own traced tree.
	/// </summary>
	private ArrayList calls = new ArrayList();
	private ContextFactory contexts = new ContextFactory();
	/// <summary>
	/// Events unchecked in the grid, held until AcceptSelection or PrepareCalls clears them.
	/// </summary>
	private ArrayList excluded = new ArrayList();

	internal MethodSelection(SdrProgress progress)
	{
		this.progress = progress;
	}

	internal void SetMaxCallNesting(int maxCallNesting)
	{
		this.maxCallNesting = maxCallNesting;
	}

	internal void SetIncludeSelfMessages(bool includeSelfMessages)
	{
		this.includeSelfMessages = includeSelfMessages;
	}

	internal void AddMethod(SciMethod method)
	{
		ChildContext context = contexts.CreateMethodContext(contexts.GetClassContext(method.ContainingClass), method);
		MessageCall call = new MessageCall(null, method, context, null);
		calls.Add(call);
		// Each selected method starts with an empty call stack, so recursion is checked only
		// within its own tree.
		Trace(call, new ArrayList());
	}

	private void Trace(ProcessingEvent processingEvent, ArrayList callStack)
	{
		MessageCall call = processingEvent as MessageCall;
		if (call != null)
		{
			// A call with no known method, a call back into a method already being traced, or one
			// past the nesting limit becomes a leaf, which ends the recursion.
			if (call.getOperation() == null || callStack.Contains(call.getOperation()) || call.getCallStackDepth() > maxCallNesting)
			{
				processingEvent.SetChildren(new ArrayList());
				return;
			}
			// The stack holds only the current path: the method is removed again at the end, so
			// sibling calls of the same method are still traced.
			callStack.Add(call.getOperation());
		}
		ArrayList children = new ArrayList();
		foreach (ProcessingEvent child in new TranslationContext(processingEvent, progress).CollectItems())
		{
			// Skipping a self call also skips everything it would have traced.
			if (!includeSelfMessages && child is MessageCall && ((MessageCall)child).IsSelfCall())
				continue;
			// The child's depth is set from its parent before it is traced, since the nesting
			// check at the top of Trace reads it.
			child.setParentCallStackDepth(processingEvent.getCallStackDepth());
			children.Add(child);
			Trace(child, callStack);
		}
		processingEvent.SetChildren(children);
		ConditionalBranch branch = processingEvent as ConditionalBranch;
		if (branch != null && branch.ElseBranch() != null)
			Trace(branch.ElseBranch(), callStack);
		if (call != null)
			callStack.Remove(call.getOperation());
	}

	internal MessageCall[] GetCalls()
	{
		return (MessageCall[])calls.ToArray(typeof(MessageCall));
	}

	/// <summary>
	/// The number of messages in all traced trees, the selected methods' own calls included.
	/// </summary>
	internal int GetCallCount()
	{
		int count = 0;
		foreach (ProcessingEvent call in calls)
			count += Count(call);
		return count;
	}

	/// <summary>
	/// Counts this event if it is a message, then adds the counts of its children and of its else
	/// branch; an event whose children are null counts only itself.
	/// </summary>
	private int Count(ProcessingEvent processingEvent)
	{
		int count = processingEvent is MessageCall ? 1 : 0;
		if (processingEvent.GetChildren() != null)
		{
			foreach (ProcessingEvent child in processingEvent.GetChildren())
				count += Count(child);
		}
		if (processingEvent is ConditionalBranch && ((ConditionalBranch)processingEvent).ElseBranch() != null)
			count += Count(((ConditionalBranch)processingEvent).ElseBranch());
		return count;
	}

	/// <summary>
	/// Every traced event in visiting order, with its call stack level.
	/// </summary>
	internal void Collect(ProcessingEvent processingEvent, ArrayList events)
	{
		// Pre-order: a parent row always precedes its children, and a branch's else events follow
		// its own children.
		events.Add(processingEvent);
		if (processingEvent.GetChildren() != null)
		{
			foreach (ProcessingEvent child in processingEvent.GetChildren())
				Collect(child, events);
		}
		if (processingEvent is ConditionalBranch && ((ConditionalBranch)processingEvent).ElseBranch() != null)
			Collect(((ConditionalBranch)processingEvent).ElseBranch(), events);
	}

	internal void Exclude(ProcessingEvent processingEvent)
	{
		excluded.Add(processingEvent);
	}

	/// <summary>
	/// Drops the events the user left out in the dialog, with what they contain.
	/// </summary>
	internal void AcceptSelection()
	{
		foreach (ProcessingEvent call in calls)
			Drop(call);
		excluded.Clear();
	}

	private void Drop(ProcessingEvent processingEvent)
	{
		IList children = processingEvent.GetChildren();
		if (children == null)
			return;
		// Walks backwards so RemoveAt does not shift entries not yet visited; an excluded child is
		// removed with its whole subtree without being searched further.
		for (int i = children.Count - 1; i >= 0; i--)
		{
			if (excluded.Contains(children[i]))
				children.RemoveAt(i);
			else
				Drop((ProcessingEvent)children[i]);
		}
		if (processingEvent is ConditionalBranch && ((ConditionalBranch)processingEvent).ElseBranch() != null)
			Drop(((ConditionalBranch)processingEvent).ElseBranch());
	}

	/// <summary>
	/// Applies a selection made in the dialog without OK (when the dialog is left otherwise,
	/// nothing is dropped).
	/// </summary>
	internal void PrepareCalls()
	{
		// Discards the pending exclusions without touching the trees.
		excluded.Clear();
	}

	internal void Release()
	{
		// Each root is cleaned up before the list is emptied, so GetCalls returns nothing
		// afterwards.
		foreach (ProcessingEvent call in calls)
			call.cleanUp();
		calls.Clear();
	}
}

/// <summary>
/// Turns a traced call tree into messages, objects and blocks of a sequence diagram.
/// </summary>
internal class MessageProcessor : ProcessingEventVisitor
{
	private SdaFactory factory;
	private ObjectRegistry registry;

	internal MessageProcessor(SdaFactory factory, ObjectRegistry registry)
	{
		this.factory = factory;
		this.registry = registry;
	}

	internal void Process(MessageCall call, SdaMessage message)
	{
		VisitChildren(call, message);
	}

	/// <summary>
	/// A null parent means the diagram element for this event was not created, so its children are
	/// skipped; the parent is returned so callers can pass it on.
	/// </summary>
	private object VisitChildren(ProcessingEvent processingEvent, object parent)
	{
		if (parent != null && processingEvent.GetChildren() != null)
		{
			foreach (ProcessingEvent child in processingEvent.GetChildren())
				child.accept(this, parent);
		}
		return parent;
	}

	internal override object visitProcessingEvent(ProcessingEvent processingEvent, object o)
	{
		return VisitChildren(processingEvent, o);
	}

	internal override object visitMessage(MessageCall call, object o)
	{
		SdaProcessingEvent parent = (SdaProcessingEvent)o;
		// The destination object is looked up or created before the message, which needs it as its
		// target.
		SdaObject destination = registry.GetOrCreateObject(call, parent);
		SdaMessage message = factory.createMessage(parent, destination);
		if (message == null)
			return null;
		// A default constructor has no method, and a library's method no element in the model: the message shows it by
		// name, quoted as a name the receiving class need not hold (the default constructor's name comes quoted).
		bool modelled = call.getOperation() != null && call.getOperation().Positions != null;
		message.Operation = modelled ? call.getOperation() : null;
		if (!modelled)
			message.OperationName = call.getOperation() == null ? call.getOperationNamePresentable() : "'" + call.getOperationNamePresentable() + "'";
		message.Parameters = call.GetParameters();
		message.Return = call.GetReturnValue();
		message.Creation = call.isCreation();
		message.Destruction = call.isDestruction();
		MessageLog.WriteNewMessage(message);
		// Children are visited with the new message as their parent, so calls made inside the
		// called method nest under it.
		return VisitChildren(call, message);
	}

	internal override object visitConditionalBranching(ConditionalBranch branch, object o)
	{
		SdaConditionalBranching block = factory.createConditionalBranching((SdaProcessingEvent)o);
		if (block == null)
			return null;
		block.Expression = branch.ConditionText();
		VisitChildren(branch, block);
		if (branch.ElseBranch() != null)
			VisitChildren(branch.ElseBranch(), factory.createElseEvent(block));
		return block;
	}

	internal override object visitIteration(LoopIteration iteration, object o)
	{
		SdaIteration block = factory.createIteration((SdaProcessingEvent)o, iteration.GetIterationType());
		if (block != null)
			block.Expression = iteration.GetText2();
		// Returns null when the iteration block could not be created, and its children are then
		// skipped.
		return VisitChildren(iteration, block);
	}

	internal override object visitForeach(ForeachIteration iteration, object o)
	{
		SdaIteration block = factory.createIteration((SdaProcessingEvent)o, iteration.GetIterationType());
		if (block != null)
			block.Expression = iteration.IterationText();
		return VisitChildren(iteration, block);
	}

	internal override object visitTryBlock(TryBlock tryBlock, object o)
	{
		return VisitChildren(tryBlock, factory.createTryBlock((SdaProcessingEvent)o));
	}

	internal override object visitCatchBlock(CatchBlock catchBlock, object o)
	{
		SdaCatchBlock block = factory.createCatchBlock((SdaProcessingEvent)o);
		if (block != null)
			block.Parameter = catchBlock.ParameterText();
		return VisitChildren(catchBlock, block);
	}

	internal override object visitFinallyBlock(FinallyBlock finallyBlock, object o)
	{
		return VisitChildren(finallyBlock, factory.createFinallyBlock((SdaProcessingEvent)o));
	}

	internal override object visitSwitchBlock(SwitchBlock switchBlock, object o)
	{
		SdaSwitchBlock block = factory.createSwitchBlock((SdaProcessingEvent)o);
		if (block != null)
			block.Expression = switchBlock.GetExpressionText();
		return VisitChildren(switchBlock, block);
	}

	internal override object visitCaseBlock(CaseBlock caseBlock, object o)
	{
		SdaCaseBlock block = factory.createCaseBlock((SdaProcessingEvent)o);
		if (block != null)
			block.Expression = caseBlock.ExpressionText();
		return VisitChildren(caseBlock, block);
	}

	internal override object visitDefault(DefaultBlock defaultBlock, object o)
	{
		return VisitChildren(defaultBlock, factory.createDefault((SdaProcessingEvent)o));
	}
}

/// <summary>
/// The grid of the expert dialog: one row per traced event, indented by its call stack level;
/// clearing "Include" leaves the event out.
/// </summary>
internal class TableStyleBuilder
{
	internal DataGridTableStyle CreateTableStyle()
	{
		DataGridTableStyle style = new DataGridTableStyle();
		// The mapping name matches the DataTable name Calls, and each column's mapping name
		// matches a table column, which is how the grid binds through this style; the Event column
		// has no column style.
		style.MappingName = "Calls";
		DataGridBoolColumn include = new DataGridBoolColumn();
		include.MappingName = "Include";
		include.HeaderText = "Include";
		include.AllowNull = false;
		include.Width = 60;
		style.GridColumnStyles.Add(include);
		DataGridTextBoxColumn call = new DataGridTextBoxColumn();
		call.MappingName = "Call";
		call.HeaderText = "Call";
		call.ReadOnly = true;
		// Widths 60, 400 and 60 total 520; ExpertDialog rescales them, e.g. to 70, 470 and 72 in
		// the 616-pixel grid (612 available).
		call.Width = 400;
		style.GridColumnStyles.Add(call);
		DataGridTextBoxColumn level = new DataGridTextBoxColumn();
		level.MappingName = "Level";
		level.HeaderText = "Level";
		level.ReadOnly = true;
		level.Width = 60;
		style.GridColumnStyles.Add(level);
		return style;
	}

	internal DataTable CreateDataSource(MethodSelection selection, SdrProgress progress)
	{
		DataTable table = new DataTable("Calls");
		table.Columns.Add("Include", typeof(bool));
		table.Columns.Add("Call", typeof(string));
		table.Columns.Add("Level", typeof(int));
		// Holds the event itself so a row change can be mapped back to it.
		table.Columns.Add("Event", typeof(object));
		ArrayList events = new ArrayList();
		foreach (MessageCall call in selection.GetCalls())
			selection.Collect(call, events);
		foreach (ProcessingEvent processingEvent in events)
		{
			if (progress != null)
				progress.mayBeAdvance();
			// Example: an event at level 3 is shown after six spaces, making the call tree visible
			// in the flat grid.
			int level = processingEvent.getCallStackDepth();
			table.Rows.Add(new object[] { true, new String(' ', 2 * level) + processingEvent, level, processingEvent });
		}
		table.ColumnChanged += delegate(object sender, DataColumnChangeEventArgs e)
		{
			// Only clearing the box records an exclusion; the event is dropped later, when
			// AcceptSelection runs.
			if (e.Column.ColumnName == "Include" && !(bool)e.ProposedValue)
				selection.Exclude((ProcessingEvent)e.Row["Event"]);
		};
		return table;
	}
}

internal enum ConfirmationChoice
{
	Undefined,
	Abort,
	AddNewCode,
	RegenerateCode,
	SkipMethod,
}
