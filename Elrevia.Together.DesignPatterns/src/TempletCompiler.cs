/*
 * Loads a templet file into memory and holds the state of one run of it. CompileContext reads the
 * first "templet" node of the XML file into a Template2, which builds a TempletVariable for each
 * input, output and local and a Statement for each child of the first body. Each Statement sorts
 * its child nodes into in and out StatementNode properties. Compile creates the checker that the
 * check code reports through, and Execute then runs a fresh executor for each statement in order.
 * The executors share the context's records of created, current and used elements, and errors from
 * loading, checking and running all go into one list.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// What a templet value holds: the multiplicity of a parameter or variable (Single, Multiple) or
/// the kind of an expression (a string, a model element, a literal).
/// </summary>
internal enum ValueKind
{
	Undefined,
	Unknown,
	Single,
	Multiple,
	String,
	ConstString,
	ModelElement,
	SimpleValueType
}

/// <summary>
/// Whether a statement property is read by the statement (In) or receives its result (Out).
/// </summary>
internal enum ExecutionContext
{
	In,
	Out
}

/// <summary>
/// What runs after a statement: the next one (None), or nothing (End).
/// </summary>
internal enum StepResult
{
	None,
	End
}

/// <summary>
/// The names under which value kinds are written to and read from templet files.
/// </summary>
internal class ValueKindNames
{
	/// <summary>
	/// Produces the lowercase enum name, so ConstString is written as "conststring".
	/// </summary>
	public static string GetName(ValueKind enKind)
	{
		return enKind.ToString().ToLower();
	}

	/// <summary>
	/// Matching is exact and case-sensitive against the lowercase names. An empty, unknown or
	/// differently cased name such as "Multiple" matches nothing and falls back to Single.
	/// </summary>
	public static ValueKind GetKind(string sName)
	{
		foreach (ValueKind enKind in Enum.GetValues(typeof(ValueKind)))
		{
			if (GetName(enKind).Equals(sName))
			{
				return enKind;
			}
		}
		return ValueKind.Single;
	}
}

/// <summary>
/// An input or output parameter or a local variable of a templet.
/// </summary>
internal class TempletVariable : IInputParameter, IOutputParameter
{
	private string name;
	private ValueKind type;
	private string displayName;
	private string description;
	private object defaultValue;
	private string validation;
	private object value;
	private bool assigned;
	private Entity[] entities;

	/// <summary>
	/// The display name falls back to the name. A non-empty default also becomes the starting
	/// value, but it bypasses the Value setter, so IsAssigned stays false until a caller sets
	/// Value.
	/// </summary>
	public TempletVariable(XDocNode objNode)
	{
		name = objNode.GetAttribute("name", "");
		type = ValueKindNames.GetKind(objNode.GetAttribute("type", ""));
		displayName = objNode.GetAttribute("displayname", name);
		description = objNode.GetAttribute("description", "");
		validation = objNode.GetAttribute("valid", "");
		string sDefault = objNode.GetAttribute("defaultvalue", "");
		if (sDefault.Length > 0)
		{
			defaultValue = sDefault;
			value = sDefault;
		}
	}

	public string Name { get { return name; } }
	public ValueKind Type { get { return type; } }
	public string DisplayName { get { return displayName; } }
	public string Description { get { return description; } }
	public object DefaultValue { get { return defaultValue; } }

	public string Validation
	{
		get { return validation; }
		set { validation = value; }
	}

	public Entity[] Entities
	{
		get { return entities; }
		set { entities = value; }
	}

	public object Value
	{
		get { return value; }
		// Any assignment marks the variable as assigned, including an assignment of null.
		set { this.value = value; assigned = true; }
	}

	public bool IsAssigned { get { return assigned; } }
}

/// <summary>
/// A named property of a statement, holding the source text of its value; checking binds it to
/// the property item that evaluates that text.
/// </summary>
internal class StatementNode : IPatternProperty
{
	private Statement statement;
	private ExecutionContext kind;
	private string name;
	private string value;
	private PropertyItem item;

	public StatementNode(Statement objStatement, ExecutionContext enKind, string sName, string sValue)
	{
		statement = objStatement;
		kind = enKind;
		name = sName;
		value = sValue;
	}

	public string Name { get { return name; } }
	public string Value { get { return value; } }
	public ExecutionContext Kind { get { return kind; } }
	/// <summary>
	/// Stays null until checking calls SetPropertyItem, so evaluating a property requires the
	/// templet to be checked first.
	/// </summary>
	public IPatternOperation Operation { get { return item; } }

	internal CompileContext GetLog()
	{
		return statement.GetLog();
	}

	internal void SetPropertyItem(PropertyItem objItem)
	{
		item = objItem;
	}
}

/// <summary>
/// One step of a templet body: "create" makes a model element, "pattern" applies another pattern,
/// "end" stops the run, "else" does nothing.
/// </summary>
internal class Statement : IPatternStatement
{
	private CompileContext context;
	private string kind;
	private string number;
	private bool useExistent;
	private ArrayList inProperties = new ArrayList();
	private ArrayList outProperties = new ArrayList();

	/// <summary>
	/// The statement kind is the XML element name itself. "existent" is true only for a
	/// case-insensitive "true". A child named "out" becomes an out property, and a child with any
	/// other name becomes an in property.
	/// </summary>
	public Statement(CompileContext objContext, XDocNode objNode)
	{
		context = objContext;
		kind = objNode.Name;
		number = objNode.GetAttribute("number", "");
		useExistent = bool.TrueString.Equals(objNode.GetAttribute("existent", ""), StringComparison.OrdinalIgnoreCase);
		XDocNodes objPropertyList = objNode.GetChilds();
		for (int objPropertyIndex = 0; objPropertyIndex < objPropertyList.Count; objPropertyIndex++)
		{
			XDocNode objProperty = objPropertyList[objPropertyIndex];
			bool bOut = "out".Equals(objProperty.Name);
			StatementNode objNodeProperty = new StatementNode(this, bOut ? ExecutionContext.Out : ExecutionContext.In,
				objProperty.GetAttribute("name", ""), objProperty.GetAttribute("value", ""));
			(bOut ? outProperties : inProperties).Add(objNodeProperty);
		}
	}

	public string Kind { get { return kind; } }
	public string Number { get { return number; } }
	public bool UseExistent { get { return useExistent; } }
	public int InPropertyCount { get { return inProperties.Count; } }
	public int OutPropertyCount { get { return outProperties.Count; } }

	public IPatternProperty getInProperty(int nIndex)
	{
		return inProperties[nIndex] as IPatternProperty;
	}

	public IPatternProperty getInProperty(string sName)
	{
		return Find(inProperties, sName);
	}

	public IPatternProperty getOutProperty(int nIndex)
	{
		return outProperties[nIndex] as IPatternProperty;
	}

	public IPatternProperty getOutProperty(string sName)
	{
		return Find(outProperties, sName);
	}

	/// <summary>
	/// The name comparison is case-sensitive, and when a name appears more than once, the first
	/// property wins.
	/// </summary>
	private static IPatternProperty Find(ArrayList objProperties, string sName)
	{
		foreach (StatementNode objProperty in objProperties)
		{
			if (objProperty.Name.Equals(sName))
			{
				return objProperty;
			}
		}
		return null;
	}

	internal CompileContext GetLog()
	{
		return context;
	}

	/// <summary>
	/// Any kind other than the three listed, including "else", gets an executor that does nothing.
	/// </summary>
	internal StatementExecutor CreateExecutor()
	{
		switch (kind)
		{
			case "create":
				return new CreateElementStatement(this);
			case "pattern":
				return new PatternExecutor(this);
			case "end":
				return new CompleteStatement(this);
			default:
				return new NoOpStatement(this);
		}
	}
}

/// <summary>
/// A templet read from its file: inputs, outputs, locals and the body's statements.
/// </summary>
internal class Template2 : ITemplet
{
	private IRegistryItem registryItem;
	private ArrayList inputs = new ArrayList();
	private ArrayList outputs = new ArrayList();
	private ArrayList locals = new ArrayList();
	private ArrayList statements = new ArrayList();

	/// <summary>
	/// The registry item is null when the context has no UPID. Only the first "body" node is read,
	/// and every child of it becomes a statement whatever its name.
	/// </summary>
	public Template2(CompileContext objContext, IRegistryItem objItem, XDocNode objTemplet)
	{
		registryItem = objItem;
		Read(objTemplet, "input", "parameter", inputs);
		Read(objTemplet, "output", "parameter", outputs);
		Read(objTemplet, "locals", "local", locals);
		XDocNodes objBodies = objTemplet.GetChilds("body");
		if (objBodies.Count > 0)
		{
			XDocNodes objStatementList = objBodies[0].GetChilds();
			for (int objStatementIndex = 0; objStatementIndex < objStatementList.Count; objStatementIndex++)
			{
				XDocNode objStatement = objStatementList[objStatementIndex];
				statements.Add(new Statement(objContext, objStatement));
			}
		}
	}

	/// <summary>
	/// Only the first group node is read, and within it only children named sItem. A missing group
	/// leaves the list empty.
	/// </summary>
	private static void Read(XDocNode objTemplet, string sGroup, string sItem, ArrayList objTarget)
	{
		XDocNodes objGroups = objTemplet.GetChilds(sGroup);
		if (objGroups.Count > 0)
		{
			XDocNodes objNodeList = objGroups[0].GetChilds(sItem);
			for (int objNodeIndex = 0; objNodeIndex < objNodeList.Count; objNodeIndex++)
			{
				XDocNode objNode = objNodeList[objNodeIndex];
				objTarget.Add(new TempletVariable(objNode));
			}
		}
	}

	/// <summary>
	/// Matching is case-sensitive, and the first variable with the name wins. Returns null when
	/// none matches, which the name lookups below pass on to their callers.
	/// </summary>
	private static TempletVariable Find(ArrayList objVariables, string sName)
	{
		foreach (TempletVariable objVariable in objVariables)
		{
			if (objVariable.Name.Equals(sName))
			{
				return objVariable;
			}
		}
		return null;
	}

	public IRegistryItem RegistryItem { get { return registryItem; } }
	public int InputParametersCount { get { return inputs.Count; } }
	public IInputParameter getInputParameter(int nIndex) { return inputs[nIndex] as IInputParameter; }
	public IInputParameter getInputParameter(string sName) { return Find(inputs, sName); }
	public int OutputParametersCount { get { return outputs.Count; } }
	public IOutputParameter getOutputParameter(int nIndex) { return outputs[nIndex] as IOutputParameter; }
	public IOutputParameter getOutputParameter(string sName) { return Find(outputs, sName); }
	public int VariableCount { get { return locals.Count; } }
	public IVariable getVariable(int nIndex) { return locals[nIndex] as IVariable; }
	public IVariable getVariable(string sName) { return Find(locals, sName); }
	public int StatementCount { get { return statements.Count; } }
	public IPatternStatement getStatement(int nIndex) { return statements[nIndex] as IPatternStatement; }
}

/// <summary>
/// The state of one templet run: the templet, where and between which elements it applies, the
/// elements its statements made, and the errors met while loading, checking and running it.
/// </summary>
internal class CompileContext : IPatternContext
{
	private string upid;
	private Template2 templet;
	private bool compiled;
	private ArrayList errors = new ArrayList();
	private TemplateChecker checker;
	private object applyFor;
	private object client;
	private object supplier;
	private object classDiagram;
	private Rectangle invocationRectangle = Rectangle.Empty;
	private Element createdElement;
	private Entity rootElement;
	private Entity currentElement;
	private Hashtable usedElements = new Hashtable();
	private Hashtable statementElements = new Hashtable();

	/// <summary>
	/// Never throws for a bad file. An exception while reading, or a file with no "templet" node,
	/// adds a Load-stage error and leaves the templet null, so IsLoaded reports false.
	/// </summary>
	public CompileContext(string sUPID, string sFileName)
	{
		upid = sUPID;
		try
		{
			XDocNodes objTemplets = new XDocument(sFileName).Root.GetChilds("templet");
			if (objTemplets.Count == 0)
			{
				AddMessage((int)PatternErrorStage.Load, PatternResources.GetString("$error_templet_load"), sFileName, "templet");
			}
			else
			{
				templet = new Template2(this, sUPID == null ? null : PatternRegistry.GetRegistry().FindItem(sUPID), objTemplets[0]);
			}
		}
		catch (Exception objException)
		{
			templet = null;
			AddMessage((int)PatternErrorStage.Load, objException.Message, sFileName, "");
		}
	}

	public string UPID { get { return upid; } }
	public ITemplet Templet { get { return templet; } }
	/// <summary>
	/// Returns the same templet as Templet.
	/// </summary>
	public ITemplet CalledTemplet { get { return templet; } }
	public bool IsLoaded { get { return templet != null; } }
	public bool IsCompiled { get { return compiled; } }
	public int ErrorCount { get { return errors.Count; } }
	public Element CreatedElement { get { return createdElement; } set { createdElement = value; } }
	public object ApplyFor { get { return applyFor; } set { applyFor = value; } }
	public object Client { get { return client; } set { client = value; } }
	public object Supplier { get { return supplier; } set { supplier = value; } }
	public object ClassDiagram { get { return classDiagram; } set { classDiagram = value; } }
	public Rectangle InvocationRectangle { get { return invocationRectangle; } set { invocationRectangle = value; } }

	public IPatternError getError(int nIndex)
	{
		return errors[nIndex] as IPatternError;
	}

	/// <summary>
	/// An unknown name is ignored without an error. The call needs a loaded templet.
	/// </summary>
	public void setInputParameter(string sName, object objValue)
	{
		IInputParameter objParameter = templet.getInputParameter(sName);
		if (objParameter != null)
		{
			objParameter.Value = objValue;
		}
	}

	/// <summary>
	/// Returns null both for an unknown name and for an output that was never set.
	/// ReadOutputParameters depends on this null to fall back to CreatedElement for "Result".
	/// </summary>
	public object getOutputParameter(string sName)
	{
		IOutputParameter objParameter = templet.getOutputParameter(sName);
		return objParameter == null ? null : objParameter.Value;
	}

	internal TemplateChecker GetChecker()
	{
		return checker;
	}

	/// <summary>
	/// Each call replaces the checker. GetChecker returns null until this has run, so the check
	/// methods that report through it need Compile to come first.
	/// </summary>
	internal bool Compile()
	{
		checker = new TemplateChecker(this);
		compiled = checker.CheckStatements();
		return compiled;
	}

	/// <summary>
	/// Runs the statements in order until one fails or asks to end.
	/// </summary>
	internal bool Execute()
	{
		// With three statements where the second is "end", the first runs, the second succeeds and
		// sets Next to End, and the loop stops there, returning true without running the third. A
		// statement whose Execute2 returns false stops the run at once and returns false.
		for (int i = 0; i < templet.StatementCount; i++)
		{
			StatementExecutor objExecutor = ((Statement)templet.getStatement(i)).CreateExecutor();
			if (!objExecutor.Execute2())
			{
				return false;
			}
			if (objExecutor.Next == StepResult.End)
			{
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// The stage comes in as an int and is cast to PatternErrorStage. The severity is always Error.
	/// </summary>
	internal void AddMessage(int nStage, string sMessage, string sLocation, string sDetail)
	{
		errors.Add(new PatternErrorAdapter(new PatternError(ErrorSeverity.Error, (PatternErrorStage)nStage, upid, sMessage, sLocation, sDetail)));
	}

	/// <summary>
	/// Errors added here are always filed under the Execute stage, whatever their severity.
	/// </summary>
	internal void AddError(ErrorSeverity enLevel, string sMessage, string sSource, string sDetail)
	{
		errors.Add(new PatternErrorAdapter(new PatternError(enLevel, PatternErrorStage.Execute, upid, sMessage, sSource, sDetail)));
	}

	internal void AddError(IPatternError objError)
	{
		errors.Add(objError);
	}

	/// <summary>
	/// The element made by the statement with the given number.
	/// </summary>
	internal Entity FindElement(string sNumber)
	{
		// Returns null when no statement with that number has recorded an element.
		return statementElements[sNumber] as Entity;
	}

	/// <summary>
	/// A later statement with the same number replaces the earlier entry. The element also becomes
	/// the current element that GetCurrentElement returns.
	/// </summary>
	internal void setStatementElement(string sNumber, Entity objElement)
	{
		statementElements[sNumber] = objElement;
		currentElement = objElement;
	}

	internal Entity GetCurrentElement()
	{
		return currentElement;
	}

	internal Entity GetRootElement()
	{
		return rootElement;
	}

	/// <summary>
	/// Only the first non-null root is kept. Passing null while the root is still unset leaves it
	/// unset, so a later call can still set it.
	/// </summary>
	internal void setCreateServiceRoot(Entity objRoot)
	{
		if (rootElement == null)
		{
			rootElement = objRoot;
		}
	}

	/// <summary>
	/// Elements are keyed by unique ID, so two objects for the same model element count as one.
	/// Null is never used.
	/// </summary>
	internal bool isElementUsed(Entity objElement)
	{
		return objElement != null && usedElements.ContainsKey(objElement.getUniqueName().getID());
	}

	internal void markElementUsed(Entity objElement)
	{
		// Null is ignored. Marking the same element again just overwrites its entry.
		if (objElement != null)
		{
			usedElements[objElement.getUniqueName().getID()] = objElement;
		}
	}
}
