using System.Collections;
using Elrevia.Together.InternalAPI.Util.XmlUtil;

/// <summary>
/// A name and a value: a condition of a transform mapping or a parameter of its pattern.
/// </summary>
internal class TransformPair
{
	private string name;
	private string value;

	public TransformPair(string name, string value)
	{
		this.name = name;
		this.value = value;
	}

	public string GetName() { return name; }
	public string GetValue() { return value; }

	internal static ArrayList Read(XDocNode node, string childName)
	{
		ArrayList pairs = new ArrayList();
		XDocNodes childList = node.GetChilds(childName);
		for (int childIndex = 0; childIndex < childList.Count; childIndex++)
		{
			XDocNode child = childList[childIndex];
			pairs.Add(new TransformPair(child.GetAttribute("name", ""), child.GetAttribute("value", "")));
		}
		return pairs;
	}
}

/// <summary>
/// The pattern a transform mapping applies, with the values of its parameters.
/// </summary>
internal class PatternBinding
{
	private string upid;
	private ArrayList pairs;

	public PatternBinding(XDocNode node)
	{
		upid = node.GetAttribute("upid", "");
		pairs = TransformPair.Read(node, "parameter");
	}

	public PatternBinding(string upid)
	{
		this.upid = upid;
		pairs = new ArrayList();
	}

	public string GetUPID() { return upid; }
	public int NameValuePairSize() { return pairs.Count; }
	public TransformPair GetNameValuePair(int index) { return pairs[index] as TransformPair; }
}

/// <summary>
/// Maps the elements of one metaclass that meet all its conditions to a pattern.
/// </summary>
internal class TransformNode
{
	private string metaclass;
	private ArrayList conditions;
	private PatternBinding pattern;

	public TransformNode(XDocNode node)
	{
		metaclass = node.GetAttribute("metaclass", "");
		conditions = TransformPair.Read(node, "property");
		XDocNodes patterns = node.GetChilds("pattern");
		if (patterns.Count > 0)
		{
			pattern = new PatternBinding(patterns[0]);
		}
	}

	public string GetMetaclass() { return metaclass; }
	public int GetConditionsSize() { return conditions.Count; }
	public TransformPair GetCondition(int index) { return conditions[index] as TransformPair; }
	public PatternBinding GetPattern() { return pattern; }

	/// <summary>
	/// Maps the elements to another pattern, which starts with no parameter values.
	/// </summary>
	public void SetPattern(string upid)
	{
		pattern = new PatternBinding(upid);
	}
}

/// <summary>
/// A named transform for one language: the mappings tried, in order, on each element.
/// </summary>
internal class Transform
{
	private string name;
	private string language;
	private ArrayList mappings = new ArrayList();

	public Transform(XDocNode node)
	{
		name = node.GetAttribute("name", "");
		language = node.GetAttribute("language", "");
		XDocNodes childList = node.GetChilds("node");
		for (int childIndex = 0; childIndex < childList.Count; childIndex++)
		{
			XDocNode child = childList[childIndex];
			mappings.Add(new TransformNode(child));
		}
	}

	public string GetName() { return name; }
	public string GetLanguage() { return language; }
	public int NodeMappingSize() { return mappings.Count; }
	public TransformNode GetNodeMapping(int index) { return mappings[index] as TransformNode; }

	public override string ToString()
	{
		return name;
	}
}

/// <summary>
/// The transforms of Transforms.xml, read from the user's copy when there is one.
/// </summary>
internal class TransformTable
{
	private ArrayList transforms = new ArrayList();

	public static TransformTable Load()
	{
		TransformTable table = new TransformTable();
		XDocument document = new XDocument(AppEnvironment.GetInstance().ResolveFile("Transforms.xml"), "table");
		XDocNodes nodeList = document.Root.GetChilds("transform");
		for (int nodeIndex = 0; nodeIndex < nodeList.Count; nodeIndex++)
		{
			XDocNode node = nodeList[nodeIndex];
			table.transforms.Add(new Transform(node));
		}
		return table;
	}

	public int Size() { return transforms.Count; }
	public Transform GetTransform(int index) { return transforms[index] as Transform; }
}
