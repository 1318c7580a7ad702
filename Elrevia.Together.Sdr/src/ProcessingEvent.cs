/*
 * Models traced method-body events and the variable scopes they run in, and turns call and
 * creation expressions into message events. ProcessingEventFactory gives each block event a fresh
 * BlockContext under the current scope. ProcessingEventBuilder resolves a call's target through
 * that scope chain, falling back to the class context's this-descriptor, a static descriptor or a
 * new variable. Descriptors made by a new expression are attached to that expression, so a call
 * chained on it reaches the same object. Until SetCall runs, GetParameters returns an empty string
 * and the return value is null.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.SDA;

/// <summary>
/// A traced event of a method body: a message call or a statement block. Its children are the
/// events collected from its body; blocks stay on the call stack level of their parent.
/// </summary>
internal abstract class ProcessingEvent
{
	private SciObject source;
	private ProcessingContext context;
	private int parentCallStackDepth;
	private IList children;

	internal ProcessingEvent(SciObject source, ProcessingContext context)
	{
		this.source = source;
		this.context = context;
	}

	internal SciObject GetSource()
	{
		return source;
	}

	internal ProcessingContext _GetContext()
	{
		return context;
	}

	internal int getParentCallStackDepth()
	{
		return parentCallStackDepth;
	}

	internal void setParentCallStackDepth(int depth)
	{
		parentCallStackDepth = depth;
	}

	/// <summary>
	/// Returns the parent's depth unchanged; a subclass that opens a new call level must override
	/// this.
	/// </summary>
	internal virtual int getCallStackDepth()
	{
		return parentCallStackDepth;
	}

	internal IList GetChildren()
	{
		return children;
	}

	internal void SetChildren(IList children)
	{
		this.children = children;
	}

	internal abstract SciStatement getStatement();

	internal abstract SdaEventType getSdaEventType();

	internal abstract object accept(ProcessingEventVisitor visitor, object o);

	/// <summary>
	/// Children are cleaned before this event drops its references, so the whole subtree is
	/// released; afterwards GetSource, _GetContext and GetChildren return null.
	/// </summary>
	internal virtual void cleanUp()
	{
		if (children != null)
		{
			foreach (ProcessingEvent child in children)
				child.cleanUp();
		}
		children = null;
		source = null;
		context = null;
	}
}

/// <summary>
/// A scope of variables (class, method, block); names not found here are looked up in the parent.
/// </summary>
internal class ProcessingContext
{
	private ProcessingContext parent;
	private Hashtable variables = new Hashtable();

	internal ProcessingContext(ProcessingContext parent)
	{
		this.parent = parent;
	}

	internal ProcessingContext GetParent()
	{
		return parent;
	}

	/// <summary>
	/// Stored under GetKey, so a plain variable is keyed by its name and this or static descriptors
	/// by their qualified keys; a second descriptor with the same key replaces the first, in this
	/// scope only.
	/// </summary>
	internal void putVariable(ObjectDescriptor variable)
	{
		variables[variable.GetKey()] = variable;
	}

	/// <summary>
	/// A missing key yields null from the Hashtable, so lookup climbs the parent chain and returns
	/// null only when no scope up to the root has it; an inner entry hides an outer one with the
	/// same key.
	/// </summary>
	internal ObjectDescriptor getVariable(String name)
	{
		ObjectDescriptor variable = (ObjectDescriptor)variables[name];
		if (variable == null && parent != null)
			return parent.getVariable(name);
		return variable;
	}

	internal virtual ClassContext GetClassContext()
	{
		// Only ClassContext overrides this, so the walk ends at the nearest class scope, or gives
		// null when the chain has none.
		return parent == null ? null : parent.GetClassContext();
	}
}

internal class BlockContext : ProcessingContext
{
	internal BlockContext(ProcessingContext parentContext)
		: base(parentContext)
	{
	}
}

/// <summary>
/// The scope of a class: its fields and the this-object the calls without a target go to.
/// </summary>
internal class ClassContext : ProcessingContext
{
	private SciClass sciClass;
	private ObjectDescriptor thisObject;

	internal ClassContext(ProcessingContext parentContext, SciClass sciClass)
		: base(parentContext)
	{
		this.sciClass = sciClass;
		// Not stored in the variables table; BuildCall reaches it through GetThis, and its key is
		// "this_<" plus the class's qualified name.
		thisObject = new ObjectDescriptor("this", sciClass);
		thisObject.SetThis(true);
	}

	internal SciClass GetClass()
	{
		return sciClass;
	}

	internal ObjectDescriptor GetThis()
	{
		return thisObject;
	}

	internal override ClassContext GetClassContext()
	{
		return this;
	}
}

/// <summary>
/// Creates the block events of statements, each with its own scope below the given one.
/// </summary>
internal class ProcessingEventFactory
{
	internal static DefaultBlock Create(ProcessingContext context, SciStatement statement)
	{
		// Every factory method makes a new scope, so variables declared inside a block don't leak
		// into the enclosing context.
		return new DefaultBlock(statement, new BlockContext(context));
	}

	internal static ConditionalBranch Create(ProcessingContext context, SciIfStatement statement)
	{
		ConditionalBranch branch = new ConditionalBranch(statement, new BlockContext(context));
		if (statement.ElseStatement != null)
			branch.ElseStatement(new ElseEvent(branch, new BlockContext(context)));
		return branch;
	}

	internal static LoopIteration Create(ProcessingContext context, SciLoopStatement statement)
	{
		return new LoopIteration(statement, new BlockContext(context));
	}

	internal static ForeachIteration Create(ProcessingContext context, SciForeachStatement statement)
	{
		return new ForeachIteration(statement, new BlockContext(context));
	}

	internal static TryBlock Create(ProcessingContext context, SciTryStatement statement)
	{
		return new TryBlock(statement, new BlockContext(context));
	}

	internal static FinallyBlock CreateFinally(ProcessingContext context, SciTryStatement statement)
	{
		return new FinallyBlock(statement, new BlockContext(context));
	}

	internal static CatchBlock Create(ProcessingContext context, SciCatchBlockStatement statement)
	{
		return new CatchBlock(statement, new BlockContext(context));
	}

	internal static SwitchBlock Create(ProcessingContext context, SciSwitchStatement statement)
	{
		return new SwitchBlock(statement, new BlockContext(context));
	}

	internal static CaseBlock Create(ProcessingContext context, SciCaseStatement statement)
	{
		return new CaseBlock(statement, new BlockContext(context));
	}
}

/// <summary>
/// Builds the message event of a call or object creation found in a method body; the value it
/// returns is assigned to the variable named by the builder (null for none).
/// </summary>
internal class ProcessingEventBuilder
{
	/// <summary>
	/// Static, so all builders share one factory for class and method contexts.
	/// </summary>
	private static ContextFactory contexts = new ContextFactory();
	private TranslationContext context;
	private String lValueName;
	private String typeName;

	internal ProcessingEventBuilder(TranslationContext context)
		: this(context, null, null)
	{
	}

	internal ProcessingEventBuilder(TranslationContext context, String lValueName)
		: this(context, lValueName, null)
	{
	}

	internal ProcessingEventBuilder(TranslationContext context, String lValueName, String typeName)
	{
		this.context = context;
		this.lValueName = lValueName;
		this.typeName = typeName;
	}

	internal object Build(SciExpression expression)
	{
		if (expression == null)
			return null;
		// The New kind is tested before the call type, so a creation is never handled as a plain
		// call; any other expression gives null.
		if (expression.Kind == SciExpressionKind.New)
			return BuildCreation(expression);
		if (expression is SciFunctionCallExpression)
			return BuildCall(expression);
		return null;
	}

	private MessageCall BuildCreation(SciExpression expression)
	{
		// The New expression's first operand is the call, whose first operand references either
		// the class or the constructor; for a constructor the class is its containing class.
		SciExpression call = First(expression.Operands);
		SciReference function = call == null ? null : First(call.Operands) as SciReference;
		SciElement created = function == null ? null : function.ReferencedElement;
		SciClass createdClass = created is SciClass ? (SciClass)created : created is SciMethod ? ((SciMethod)created).ContainingClass : null;
		if (createdClass == null)
			return null;
		// A null lValueName gives an anonymous descriptor whose name is generated from the class,
		// e.g. "x.Order" gives "order"; only named descriptors enter the scope.
		ObjectDescriptor target = new ObjectDescriptor(lValueName, createdClass);
		if (lValueName != null)
			context.GetContext().putVariable(target);
		// Lets BuildCall, on a call made on this same expression, use this descriptor instead of
		// looking up the text.
		expression.UserData["sdr_created_object"] = target;
		MessageCall message;
		// A constructor the sources do not spell out has no method in the model: the default constructor.
		if (created is SciMethod && created.Positions != null)
			message = new MessageCall(expression, (SciMethod)created, MethodContext((SciMethod)created), target);
		else
			message = new DefaultConstructorEvent(expression, target);
		// The inner call is passed so GetParameters lists the constructor arguments; no return
		// value is set.
		message.SetCall(call, null, false);
		return message;
	}

	private MessageCall BuildCall(SciExpression expression)
	{
		SciExpression function = First(expression.Operands);
		SciExpression objectExpression = null;
		// For a.f(x) the member access splits into the object part a, used as target text, and the
		// member f, which must reference a method or no event is built.
		if (function is SciMemberAccessExpression)
		{
			objectExpression = ((SciMemberAccessExpression)function).ObjectExpression;
			function = ((SciMemberAccessExpression)function).MemberExpression;
		}
		SciMethod method = function is SciReference ? ((SciReference)function).ReferencedElement as SciMethod : null;
		if (method == null)
			return null;
		bool inherited = false;
		ObjectDescriptor target = null;
		ClassContext classContext = context.GetContext().GetClassContext();
		String objectText = objectExpression == null ? null : objectExpression.GetText().Trim();
		// VB.NET's Me and MyClass are this, its MyBase is base.
		if ("vbnet".Equals(method.Language) && objectText != null)
			objectText = String.Compare(objectText, "MyBase", true) == 0 ? "base" : String.Compare(objectText, "Me", true) == 0 || String.Compare(objectText, "MyClass", true) == 0 ? "this" : objectText;
		// No object, this or base means a call on the current instance; inherited is also set when
		// the method belongs to a class other than the one in the class context.
		if (objectExpression == null || "this".Equals(objectText) || "base".Equals(objectText))
		{
			inherited = "base".Equals(objectText) || (classContext != null && !method.ContainingClass.Equals(classContext.GetClass()));
			// With no class context up the chain the target stays null.
			target = classContext == null ? null : classContext.GetThis();
		}
		else
		{
			// A call on an object just created goes to the object its creation made.
			target = (ObjectDescriptor)objectExpression.UserData["sdr_created_object"] ?? context.GetContext().getVariable(objectText);
			if (target == null)
			{
				SciElement referenced = objectExpression is SciReference ? ((SciReference)objectExpression).ReferencedElement : null;
				// A reference to a class present in the sources becomes a static descriptor, keyed
				// "static_<" plus its qualified name.
				if (referenced is SciClass && referenced.Positions != null)
				{
					target = new ObjectDescriptor(null, (SciClass)referenced);
					target.SetStatic(true);
				}
				else
				{
					// Otherwise the object text names a new variable typed as the method's class,
					// put into the current scope so later calls on the same text reuse it.
					target = new ObjectDescriptor(objectText, method.ContainingClass);
					context.GetContext().putVariable(target);
				}
			}
		}
		MessageCall message = new MessageCall(expression, method, MethodContext(method), target);
		message.SetCall(expression, lValueName, inherited);
		return message;
	}

	private static ChildContext MethodContext(SciMethod method)
	{
		return contexts.CreateMethodContext(contexts.GetClassContext(method.ContainingClass), method);
	}

	/// <summary>
	/// Null operands, an empty sequence or a first operand that is not an expression all give null.
	/// </summary>
	private static SciExpression First(IEnumerable operands)
	{
		if (operands == null)
			return null;
		foreach (object operand in operands)
			return operand as SciExpression;
		return null;
	}
}

internal partial class MessageCall
{
	private SciExpression call;
	private String returnValue;
	private bool inheritedCall;

	internal void SetCall(SciExpression call, String returnValue, bool inheritedCall)
	{
		this.call = call;
		this.returnValue = returnValue;
		this.inheritedCall = inheritedCall;
	}

	internal bool IsSelfCall()
	{
		// A call through base or on an inherited method is not a self call, so ObjectRegistry
		// checks the class before reusing the current lifeline.
		return target.IsThis() && !inheritedCall;
	}

	internal bool IsInheritedCall()
	{
		return inheritedCall;
	}

	/// <summary>
	/// The argument texts of the call, comma separated.
	/// </summary>
	internal String GetParameters()
	{
		if (call == null)
			return "";
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		bool function = true;
		// The first operand is the called function and is skipped; e.g. f(a, b + 1) gives "a, b +
		// 1".
		foreach (SciExpression operand in call.Operands)
		{
			if (function)
			{
				function = false;
				continue;
			}
			if (text.Length > 0)
				text.Append(", ");
			text.Append(operand.GetText());
		}
		return text.ToString();
	}

	internal String GetReturnValue()
	{
		// The builder's assigned variable name; null for creations and for calls whose result is
		// not assigned.
		return returnValue;
	}
}
