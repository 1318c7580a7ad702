/*
 * Contracts for templet-based patterns. An IPatternEngine makes an IPatternContext from a UPID or
 * from a file, compiles it and executes it. The context carries the ITemplet, input and output
 * parameters, the element it created, IsLoaded and IsCompiled flags, and a list of IPatternError
 * entries. An ITemplet describes its inputs, outputs, variables and statements. Each statement
 * reads and writes IPatternProperty values, each tied to an IPatternOperation with an
 * IPatternValue.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal interface IPatternConfig
{
	bool Load(string sFileName);
	string GetProperty(string sName);
}

internal interface IPatternStatement
{
	string Number
	{
		get;
	}
	bool UseExistent
	{
		get;
	}
	int InPropertyCount
	{
		get;
	}
	IPatternProperty getInProperty(int nIndex);
	IPatternProperty getInProperty(string sName);
	int OutPropertyCount
	{
		get;
	}
	IPatternProperty getOutProperty(int nIndex);
	IPatternProperty getOutProperty(string sName);
}

internal interface IPatternProperty
{
	string Name
	{
		get;
	}
	string Value
	{
		get;
	}
	IPatternOperation Operation
	{
		get;
	}
}

internal interface IPatternValue
{
	object Value
	{
		get;
		set;
	}
	object[] Values
	{
		get;
	}
	/// <summary>
	/// Lets a caller test a candidate before assigning Value.
	/// </summary>
	bool CanSetValue(object objValue);
}

internal interface IPatternOperation
{
	string Name
	{
		get;
	}
	IPatternValue Value
	{
		get;
	}
}

internal interface IPatternContext
{
	string UPID
	{
		get;
	}
	ITemplet Templet
	{
		get;
	}
	object ApplyFor
	{
		get;
		set;
	}
	object Client
	{
		get;
		set;
	}
	object Supplier
	{
		get;
		set;
	}
	object ClassDiagram
	{
		get;
		set;
	}
	Rectangle InvocationRectangle
	{
		get;
		set;
	}
	void setInputParameter(string sName, object objValue);
	object getOutputParameter(string sName);
	Element CreatedElement
	{
		get;
	}
	ITemplet CalledTemplet
	{
		get;
	}
	bool IsLoaded
	{
		get;
	}
	bool IsCompiled
	{
		get;
	}
	int ErrorCount
	{
		get;
	}
	/// <summary>
	/// Errors are read by index alongside ErrorCount; each records its UPID, message, source,
	/// detail and stage.
	/// </summary>
	IPatternError getError(int nIndex);
}

internal interface IPatternEngine
{
	IPatternContext CreateContext(string sUPID);
	bool Compile(IPatternContext objContext);
	bool Execute(IPatternContext objContext);
	IPatternContext CreateTemporaryContext(string sFileName);
}

internal interface IPatternError
{
	string UPID
	{
		get;
	}
	string Message
	{
		get;
	}
	string Source
	{
		get;
	}
	string Detail
	{
		get;
	}
	PatternErrorStage Stage
	{
		get;
	}
}

internal interface IInputParameterContainer
{
	int InputParametersCount
	{
		get;
	}
	IInputParameter getInputParameter(int nIndex);
	IInputParameter getInputParameter(string sName);
}

/// <summary>
/// Extends the input container with outputs, variables and a statement list read by index.
/// </summary>
internal interface ITemplet : IInputParameterContainer
{
	IRegistryItem RegistryItem
	{
		get;
	}
	int OutputParametersCount
	{
		get;
	}
	IOutputParameter getOutputParameter(int nIndex);
	IOutputParameter getOutputParameter(string sName);
	int VariableCount
	{
		get;
	}
	IVariable getVariable(int nIndex);
	IVariable getVariable(string sName);
	int StatementCount
	{
		get;
	}
	IPatternStatement getStatement(int nIndex);
}

internal interface IVariable
{
	string Name
	{
		get;
	}
	ValueKind Type
	{
		get;
	}
	object Value
	{
		get;
		set;
	}
	bool IsAssigned
	{
		get;
	}
}

/// <summary>
/// An input parameter is a variable with display text, a default value, a settable validation
/// string and entities.
/// </summary>
internal interface IInputParameter : IVariable
{
	string DisplayName
	{
		get;
	}
	string Description
	{
		get;
	}
	object DefaultValue
	{
		get;
	}
	string Validation
	{
		get;
		set;
	}
	Entity[] Entities
	{
		get;
		set;
	}
}
