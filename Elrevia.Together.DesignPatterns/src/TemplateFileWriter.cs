/*
 * Writes a template to an XML file. The root carries the application version, a patternheader
 * element holds the general data, and a templet element holds the input, output, locals and body
 * sections of the design tree. WriteFile owns the document and turns any exception into a false
 * result. WriteHeader writes each setting as a child with a value attribute and joins the
 * metaclass sets into comma-separated lists. WriteBody walks the root's sections by fixed index.
 */
using System;
using Elrevia.Together.InternalAPI.Util.XmlUtil;

internal partial class TemplateFileWriter
{
	private TemplateData.PatternGeneralData generalData;
	private DesignTreeNode designTree;
	private string fileName;

	public TemplateFileWriter(TemplateData.PatternGeneralData objGeneralData, DesignTreeNode objDesignTree, string sFileName)
	{
		generalData = objGeneralData;
		designTree = objDesignTree;
		fileName = sFileName;
	}

	public bool WriteFile()
	{
		bool result = false;
		try
		{
			XDocument designTreeFile = new XDocument(fileName, "tgroot", "UTF-8");
			// Clearing the root means the file holds only what is added below, whatever the
			// document held at first.
			designTreeFile.Root.Clear();
			designTreeFile.Root.SetAttribute("version", AppEnvironment.GetInstance().GetVersion());
			XDocNode objHeader = designTreeFile.Root.AddNode("patternheader");
			this.WriteHeader(objHeader);
			XDocNode objBody = designTreeFile.Root.AddNode("templet");
			this.WriteBody(objBody);
			// The save result is passed on; a false return and an exception both end as false.
			result = designTreeFile.Save();
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	private void WriteHeader(XDocNode objHeader)
	{
		XDocNode node = null;
		string nodeValue = null;
		System.Collections.IEnumerator iter = null;
		// general attributes
		node = objHeader.AddNode("upid");
		node.SetAttribute("value", generalData.Upid);
		node = objHeader.AddNode("name");
		node.SetAttribute("value", generalData.Name);
		node = objHeader.AddNode("description");
		node.SetAttribute("value", generalData.Description);
		node = objHeader.AddNode("goal");
		node.SetAttribute("value", PatternNameMap.GetGoalName(generalData.Goal));
		node = objHeader.AddNode("category");
		node.SetAttribute("value", PatternNameMap.GetCategoryName(generalData.Category));
		node = objHeader.AddNode("language");
		node.SetAttribute("value", generalData.Language);
		node = objHeader.AddNode("default");
		node.SetAttribute("value", PatternNameMap.GetBoolName(generalData.IsDefault));
		// diagrams
		nodeValue = "";
		// Hashtable keys come out in no defined order, so list order in the file can change
		// between runs. Each metaclass is mapped to its registry key, and a comma goes only
		// between entries, so two diagrams give "key1,key2" with no trailing comma.
		iter = generalData.DiagramMetaclasses.Keys.GetEnumerator();
		string metaclass;
		while (iter.MoveNext())
		{
			metaclass = iter.Current as string;
			metaclass = MetaInfoRegistry.GetKeyByMetaclass(metaclass);
			if (nodeValue.Length > 0)
			{
				nodeValue = nodeValue + ',';
			}
			nodeValue = nodeValue + metaclass;
		}
		node = objHeader.AddNode("diagrams");
		node.SetAttribute("value", nodeValue);
		// The joined diagram list is kept so that the generic "diagram" container can be expanded
		// into it below.
		string metaclasses = nodeValue;
		// containers
		nodeValue = "";
		iter = generalData.ContainerMetaclasses.Keys.GetEnumerator();
		while (iter.MoveNext())
		{
			metaclass = iter.Current as string;
			// A "diagram" container becomes the whole diagram key list. Example: diagrams "d1,d2"
			// and containers diagram and Class give "d1,d2" plus Class's key, in either order.
			// With no diagrams, "diagram" is mapped like any other key.
			if ("diagram".Equals(metaclass) && metaclasses.Length > 0)
			{
				metaclass = metaclasses;
			}
			else
			{
				metaclass = MetaInfoRegistry.GetKeyByMetaclass(metaclass);
			}
			if (nodeValue.Length > 0)
			{
				nodeValue = nodeValue + ',';
			}
			nodeValue = nodeValue + metaclass;
		}
		node = objHeader.AddNode("containerMetaclasses");
		node.SetAttribute("value", nodeValue);
		// created shapes
		nodeValue = "";
		iter = generalData.CreatedMetaclasses.Keys.GetEnumerator();
		while (iter.MoveNext())
		{
			metaclass = iter.Current as string;
			metaclass = MetaInfoRegistry.GetKeyByMetaclass(metaclass);
			if (nodeValue.Length > 0)
			{
				nodeValue = nodeValue + ',';
			}
			nodeValue = nodeValue + metaclass;
		}
		node = objHeader.AddNode("createdMetaclasses");
		node.SetAttribute("value", nodeValue);
	}

	/// <summary>
	/// Sections are read at root indexes 1 to 4 (Input, Output, Locals, Body), in CreateRoot's
	/// order. Each child's data must be the type cast for its section, or the attribute reads fail.
	/// </summary>
	private void WriteBody(XDocNode objBody)
	{
		XDocNode subnode = null;
		XDocNode node = null;
		DesignTreeNode header;
		DesignTreeNode data;
		// in
		subnode = objBody.AddNode("input");
		header = designTree.GetChild(1);
		for (int i = 0; i < header.ChildCount; i++)
		{
			data = header.GetChild(i);
			ParameterNodeData _in = data.Data as ParameterNodeData;
			node = subnode.AddNode("parameter");
			// The cast reaches the hidden base Name, which is the identifier, while _in.Name gives
			// the display name.
			node.SetAttribute("name", ((NamedNodeData)_in).Name);
			node.SetAttribute("type", ValueKindNames.GetName(_in.Type));
			node.SetAttribute("displayname", _in.Name);
			node.SetAttribute("description", _in.Description);
			node.SetAttribute("defaultvalue", _in.DefaultValue);
			// The valid attribute is written only when it is set to a non-empty string.
			if (_in.Valid != null && _in.Valid.Length > 0)
			{
				node.SetAttribute("valid", _in.Valid);
			}
		}
		// out
		subnode = objBody.AddNode("output");
		header = designTree.GetChild(2);
		for (int i = 0; i < header.ChildCount; i++)
		{
			data = header.GetChild(i);
			OutputNodeData _out = data.Data as OutputNodeData;
			node = subnode.AddNode("parameter");
			node.SetAttribute("name", _out.Name);
			node.SetAttribute("type", ValueKindNames.GetName(_out.Type));
		}
		// local
		subnode = objBody.AddNode("locals");
		header = designTree.GetChild(3);
		for (int i = 0; i < header.ChildCount; i++)
		{
			data = header.GetChild(i);
			NamedNodeData local = data.Data as NamedNodeData;
			node = subnode.AddNode("local");
			node.SetAttribute("name", local.Name);
			node.SetAttribute("type", ValueKindNames.GetName(local.Type));
		}
		// body
		subnode = objBody.AddNode("body");
		header = designTree.GetChild(4);
		for (int i = 0; i < header.ChildCount; i++)
		{
			data = header.GetChild(i);
			// Each top-level body child is handed to WriteBodyNode along with the body element.
			WriteBodyNode(subnode, data);
		}
	}
}
