using System.Collections;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

internal partial class PropertyItem
{
	private ExecutionContext type;
}

internal partial class PropertyChecker
{
	private ExecutionContext GetPropertyType()
	{
		return property.Kind;
	}

	private bool CheckPropertyType(ExecutionContext enType)
	{
		if (property.Name.Length == 0)
		{
			property.GetLog().GetChecker().ReportError(PatternResources.GetString("$error_property_name"), "", property.Value);
			return false;
		}
		return true;
	}

	/// <summary>
	/// An out property must name one variable that can take the statement's result.
	/// </summary>
	private bool CheckValueType(ExecutionContext enType, TemplateValue objValue)
	{
		if (enType == ExecutionContext.Out &&
			(objValue.IsTemplate() || objValue.GetArgumentCount() != 1 || objValue.GetFirstArgument().IsReadOnly()))
		{
			property.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_out_not_variable", property.Name), "", property.Value);
			return false;
		}
		return true;
	}

	private bool CheckValueCount(ExecutionContext enType, TemplateValue objValue)
	{
		if (objValue.GetArgumentCount() == 0)
		{
			property.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_property_empty", property.Name), "", property.Value);
			return false;
		}
		return true;
	}
}

internal partial class StatementChecker
{
	public bool Check()
	{
		switch (statement.Kind)
		{
			case "create":
				return CheckNodeStatement();
			case "pattern":
				return CheckIdentityStatement();
			case "end":
				return CheckEndForeach();
			case "else":
				return CheckEndIfdef();
		}
		statement.GetLog().GetChecker().ReportError(PatternResources.GetFormattedString("$error_bad_statement", statement.Kind), statement.Number, statement.Kind);
		return false;
	}
}

internal partial class TemplateValue
{
	/// <summary>
	/// A value needs at least one argument, and a template one for each of its macros.
	/// </summary>
	internal bool IsValid()
	{
		return arguments.Count > 0 && (!isTemplate || namedArguments.Count == arguments.Count);
	}
}

internal abstract partial class ParameterValue
{
	protected abstract ValueKind DoGetValueType();
}

internal partial class VariableValueSource
{
	/// <summary>
	/// A single-valued variable takes no more than one value.
	/// </summary>
	protected override bool DoCanSetValue(object objValue)
	{
		return variable.Type == ValueKind.Multiple || !(objValue is object[]) || ((object[])objValue).Length <= 1;
	}
}

internal partial class CreateElementStatement
{
	private static readonly ArrayList statementProperties = new ArrayList(new string[] { "parent", "shapetype", "client", "supplier", "constructor", "destructor" });

	/// <summary>
	/// Sorts the in properties into model properties (by model name), diagram properties and the
	/// properties of the model link of a source element ("link." prefix).
	/// </summary>
	private void doProperties()
	{
		objProperties = new NameValueList();
		objDiagramProperties = new NameValueList();
		objLinkProperties = new NameValueList();
		for (int i = 0; i < GetStatement().InPropertyCount; i++)
		{
			IPatternProperty property = GetStatement().getInProperty(i);
			string id = property.Name;
			if (statementProperties.Contains(id))
				continue;
			object value = property.Operation.Value.Value;
			string sValue = value is Entity ? ((Entity)value).getPropertyValue("$name") : value as string;
			if (sValue != null && MetaInfoRegistry.IsBooleanProperty(id))
				sValue = bool.TrueString.Equals(sValue, System.StringComparison.OrdinalIgnoreCase) ? bool.TrueString : bool.FalseString;
			if ("positions".Equals(id))
				objDiagramProperties.SetEntry("positions", sValue);
			else if ("backgroundColor".Equals(id))
				objDiagramProperties.SetEntry("background_color", sValue);
			else if ("foregroundColor".Equals(id))
				objDiagramProperties.SetEntry("foreground_color", sValue);
			else if (id.StartsWith("link."))
				objLinkProperties.SetEntry(GetPropertyName(id.Substring("link.".Length)), sValue);
			else
				objProperties.SetEntry(GetPropertyName(id), sValue);
		}
	}

	private static string GetPropertyName(string sPersistentId)
	{
		string name = MetaInfoRegistry.GetPropertyName(sPersistentId);
		return name == null ? sPersistentId : name;
	}
}

internal partial class PatternExecutor
{
	private static object GetId(object value)
	{
		return value is Entity ? (object)((Entity)value).getUniqueName().getID() : value;
	}

	/// <summary>
	/// Hands the statement's in properties to a code pattern: parent, client and supplier as its
	/// container and link ends, the others as its input parameters.
	/// </summary>
	private bool WriteInputParameters(PatternImpl objPattern)
	{
		for (int index = 0; index < GetStatement().InPropertyCount; index++)
		{
			IPatternProperty objProperty = GetStatement().getInProperty(index);
			object value = GetId(objProperty.Operation.Value.Value);
			switch (objProperty.Name)
			{
				case "upid":
					break;
				case "parent":
					objPattern.GetProperties()["$container"] = value;
					break;
				case "client":
					objPattern.GetProperties()["$in_linkclient"] = value;
					break;
				case "supplier":
					objPattern.GetProperties()["$in_linksupplier"] = value;
					break;
				default:
					IInputParameter objParameter = objPattern.InputParameters().getInputParameter(objProperty.Name);
					if (objParameter != null)
						objParameter.Value = value;
					else
						objPattern.GetProperties()[objProperty.Name] = value;
					break;
			}
		}
		return true;
	}

	/// <summary>
	/// Hands the statement's in properties to the called templet.
	/// </summary>
	private bool WriteInputParameters()
	{
		context.ClassDiagram = GetStatement().GetLog().ClassDiagram;
		context.InvocationRectangle = GetStatement().GetLog().InvocationRectangle;
		for (int index = 0; index < GetStatement().InPropertyCount; index++)
		{
			IPatternProperty objProperty = GetStatement().getInProperty(index);
			object value = objProperty.Operation.Value.Value;
			switch (objProperty.Name)
			{
				case "upid":
					break;
				case "parent":
					context.ApplyFor = value;
					break;
				case "client":
					context.Client = value;
					break;
				case "supplier":
					context.Supplier = value;
					break;
				default:
					context.setInputParameter(objProperty.Name, value);
					break;
			}
		}
		return true;
	}

	/// <summary>
	/// Fills each out property from the called templet's output of that name; "Result" takes the
	/// element the templet made when it has no such output.
	/// </summary>
	private bool ReadOutputParameters()
	{
		for (int index = 0; index < GetStatement().OutPropertyCount; index++)
		{
			IPatternProperty objProperty = GetStatement().getOutProperty(index);
			object value = context.getOutputParameter(objProperty.Name);
			if (value == null && "Result".Equals(objProperty.Name))
				value = context.CreatedElement;
			objProperty.Operation.Value.Value = value;
		}
		return true;
	}
}

internal enum DataKind
{
	Text,
	ModelElement
}

/// <summary>
/// How a templet element is shown: placed by the diagram (Auto) or as a shape at its position.
/// </summary>
internal enum ViewLocation
{
	Auto,
	Shape
}

/// <summary>
/// Whether a statement property is an input (None) or receives the statement's result.
/// </summary>
internal enum ContainerKind
{
	None,
	Result
}

internal partial class TemplateData
{
	public partial class TypedValue
	{
		private DataKind kind;
	}

	public partial class NamedItem
	{
		private ValueKind type;
	}

	public partial class ParameterCollection
	{
		private ViewLocation mode;
	}

	public partial class ParameterDefinition
	{
		private DirectionKind direction;

		public enum DirectionKind
		{
			In,
			Out
		}
	}
}

internal partial class NamedNodeData
{
	private ValueKind type;
}

internal partial class TypedNodeData
{
	private ContainerKind kind;

	public override string GetCaption()
	{
		return name + " = " + description;
	}
}

internal partial class ValueNodeData
{
	private ViewLocation kind;

	public override string GetCaption()
	{
		return offset + " (" + kind + ")";
	}
}

internal partial class DesignTreeNode
{
	public enum NodeKind
	{
		Root,
		General,
		Input,
		Output,
		Locals,
		Body,
		Item,
		Element,
		Property
	}

	private DesignTreeNode.NodeKind kind;

	public string GetCaption()
	{
		return data != null ? data.GetCaption() : kind.ToString();
	}

	/// <summary>
	/// The four branches of the root stay; everything below them can go.
	/// </summary>
	public bool CanDelete()
	{
		return parent != null && parent.kind != NodeKind.Root;
	}

	public bool CanRename()
	{
		return data is NamedNodeData;
	}

	/// <summary>
	/// Adds the child that fits this node: a parameter, output or local to its branch, a statement
	/// numbered after the last one to the body, a property to a statement.
	/// </summary>
	public DesignTreeNode AddChild()
	{
		NodeData objData = null;
		NodeKind enKind = NodeKind.Item;
		string sNumber = (ChildCount + 1).ToString();
		switch (kind)
		{
			case NodeKind.Input:
				objData = new ParameterNodeData("Parameter" + sNumber);
				break;
			case NodeKind.Output:
				objData = new OutputNodeData("Output" + sNumber);
				break;
			case NodeKind.Locals:
				objData = new NamedNodeData("Local" + sNumber);
				break;
			case NodeKind.Body:
				ValueNodeData objStatement = new ValueNodeData();
				objStatement.Value = GetNextOffset().ToString();
				objData = objStatement;
				enKind = NodeKind.Element;
				break;
			case NodeKind.Element:
				objData = new TypedNodeData();
				enKind = NodeKind.Property;
				break;
			default:
				return null;
		}
		DesignTreeNode child = new DesignTreeNode(this, enKind, objData);
		children.Add(child);
		return child;
	}
}

internal partial class DesignTreeBuilder
{
	private static void SetVisibility(DesignTreeNode node, int index)
	{
		ValueNodeData data = node.Data as ValueNodeData;
		if (data != null && index >= 0)
		{
			data.Kind = (ViewLocation)index;
		}
	}
}

internal partial class TemplateFileWriter
{
	/// <summary>
	/// A statement with an "upid" applies a pattern, one with a "shapetype" creates an element,
	/// one with neither ends the run; result properties are written as out properties.
	/// </summary>
	private void WriteBodyNode(XDocNode objBody, DesignTreeNode element)
	{
		ValueNodeData data = element.Data as ValueNodeData;
		string kind = "end";
		for (int i = 0; i < element.ChildCount; i++)
		{
			string name = (element.GetChild(i).Data as TypedNodeData).Name;
			if ("upid".Equals(name))
				kind = "pattern";
			else if ("shapetype".Equals(name) && kind != "pattern")
				kind = "create";
		}
		XDocNode node = objBody.AddNode(kind);
		node.SetAttribute("number", data.Value);
		node.SetAttribute("existent", data.IsChecked.ToString());
		for (int i = 0; i < element.ChildCount; i++)
		{
			TypedNodeData property = element.GetChild(i).Data as TypedNodeData;
			XDocNode propertyNode = node.AddNode(property.Kind == ContainerKind.Result ? "out" : "in");
			propertyNode.SetAttribute("name", property.Name);
			propertyNode.SetAttribute("value", property.Description);
		}
	}
}

partial class PatternDiagramBuilder
{
	private TypedNodeData FindProperty(DesignTreeNode node, string name)
	{
		for (int i = 0; i < node.ChildCount; i++)
		{
			TypedNodeData property = node.GetChild(i).Data as TypedNodeData;
			if (property != null && name.Equals(property.Name))
			{
				return property;
			}
		}
		return null;
	}

	private bool HasProperty(DesignTreeNode node, string name)
	{
		return FindProperty(node, name) != null;
	}

	private TypedNodeData GetOrCreateProperty(DesignTreeNode node, string name)
	{
		TypedNodeData property = FindProperty(node, name);
		if (property == null)
		{
			property = node.AddChild().Data as TypedNodeData;
			property.Name = name;
		}
		return property;
	}

	private TypedNodeData GetOrCreateProperty(DesignTreeNode node, IPatternMetaProperty metaProperty)
	{
		return GetOrCreateProperty(node, metaProperty.PersistentId);
	}

	private void SetPropertyValue(DesignTreeNode node, string name, string value)
	{
		GetOrCreateProperty(node, name).Description = value;
	}
}
