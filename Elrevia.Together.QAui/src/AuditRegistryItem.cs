/*
 * Builds a tree that mirrors an analyzer registry: the registry and its categories become Folder
 * nodes, and each analyzer descriptor becomes a Shortcut leaf holding its parameters. Construction
 * filters by language, keeping only descriptors that support the given language and only
 * categories left with at least one child. Leaves read and write named parameters for severity,
 * language support, dataflow use and the enabled flag, while folders answer those queries with
 * fixed defaults.
 */
using System;
using System.Collections;
using System.Reflection;
using Elrevia.Together.QAui.Core.Registry;
using com.elrevia.velbero.core;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class AuditRegistryItem
{
	/// <summary>
	/// Localized severity names, looked up once for the type and used by SeverityLabel.
	/// </summary>
	private static string infoText = ResourceStrings.GetText("audit.severity.Info");

	private static string warningText = ResourceStrings.GetText("audit.severity.Warning");

	private static string errorText = ResourceStrings.GetText("audit.severity.Error");

	private static string fatalText = ResourceStrings.GetText("audit.severity.Fatal");

	private string analyzerId;

	private string name;

	private AuditItemType itemType;

	private AuditParameters parameters;

	private AuditRegistryItem parent;

	private ArrayList children = new ArrayList();

	/// <summary>
	/// The registry, category or descriptor the node was built from; Refresh uses it to reread a
	/// leaf.
	/// </summary>
	private object source;

	/// <summary>
	/// Creates an empty node with no source, name or parameters; the caller fills these in through
	/// the setters.
	/// </summary>
	public AuditRegistryItem(AuditRegistryItem objParent)
	{
		this.parent = objParent;
	}

	public AuditRegistryItem(AuditRegistryItem objParent, IAnalyzerRegistry registry, string lang)
	{
		this.parent = objParent;
		this.source = registry;
		this.itemType = AuditItemType.Folder;
		foreach (IAnalyzerCategory current in registry.getCategories())
		{
			AuditRegistryItem registryNode = new AuditRegistryItem(this, current, lang);
			// Categories with no analyzers for the language are dropped, so empty folders do not
			// appear under the registry node.
			if (registryNode.ChildCount() > 0)
			{
				this.AddChild(registryNode);
			}
		}
	}

	public AuditRegistryItem(AuditRegistryItem objParent, IAnalyzerCategory category, string lang)
	{
		this.parent = objParent;
		this.source = category;
		this.name = category.getName();
		this.itemType = AuditItemType.Folder;
		this.analyzerId = category.getId();
		foreach (IAnalyzerDescriptor current in category.getDescriptors())
		{
			AuditRegistryItem registryNode = new AuditRegistryItem(this, current);
			// Leaves are kept only when their language parameter allows lang.
			if (registryNode.SupportsLanguage(lang))
			{
				this.AddChild(registryNode);
			}
		}
	}

	public AuditRegistryItem(AuditRegistryItem objParent, IAnalyzerDescriptor analyzer)
	{
		this.parent = objParent;
		// Invokes Object.MemberwiseClone through reflection to take a shallow copy of the
		// descriptor, so this node holds its own descriptor object; if the copy is not a
		// descriptor, the original is kept.
		IAnalyzerDescriptor analyzerDescriptor = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(analyzer, null) as IAnalyzerDescriptor;
		if (analyzerDescriptor != null)
		{
			analyzer = analyzerDescriptor;
		}
		this.source = analyzer;
		this.name = analyzer.getName();
		this.itemType = AuditItemType.Shortcut;
		this.analyzerId = analyzer.getId();
		IParameterRegistry parameterRegistry = analyzer.getParameterRegistry();
		this.parameters = new AuditParameters(parameterRegistry);
	}

	/// <summary>
	/// Rereads name, id and parameters from a descriptor source; folder nodes, whose source is a
	/// registry or a category, are left unchanged.
	/// </summary>
	public void Refresh()
	{
		IAnalyzerDescriptor analyzerDescriptor = this.source as IAnalyzerDescriptor;
		if (analyzerDescriptor != null)
		{
			this.name = analyzerDescriptor.getName();
			this.itemType = AuditItemType.Shortcut;
			this.analyzerId = analyzerDescriptor.getId();
			IParameterRegistry parameterRegistry = analyzerDescriptor.getParameterRegistry();
			this.parameters = new AuditParameters(parameterRegistry);
		}
	}

	public string Name()
	{
		return this.name;
	}

	public void Name(string name)
	{
		this.name = name;
	}

	public AuditItemType ItemType()
	{
		return this.itemType;
	}

	public void ItemType(AuditItemType type)
	{
		this.itemType = type;
	}

	public string AnalyzerId()
	{
		return this.analyzerId;
	}

	public void AnalyzerId(string id)
	{
		this.analyzerId = id;
	}

	public AuditRegistryItem Parent()
	{
		return this.parent;
	}

	public int ChildCount()
	{
		return this.children.Count;
	}

	public AuditParameters Parameters()
	{
		return this.parameters;
	}

	public void Parameters(AuditParameters param)
	{
		this.parameters = param;
	}

	public object Source()
	{
		return this.source;
	}

	public AuditRegistryItem GetChild(int no)
	{
		return this.children[no] as AuditRegistryItem;
	}

	public void AddChild(AuditRegistryItem itemModel)
	{
		this.children.Add(itemModel);
	}

	/// <summary>
	/// Returns the value of the first top-level parameter named "severity", or an empty string for
	/// folders, a missing parameter list or no such parameter.
	/// </summary>
	public string Severity()
	{
		if (this.ItemType() == AuditItemType.Folder)
		{
			return "";
		}
		if (this.Parameters() != null)
		{
			for (int i = 0; i < this.Parameters().Count; i++)
			{
				AuditParameter auditParameter = this.Parameters()[i];
				if ("severity".Equals(auditParameter.Name))
				{
					return auditParameter.Value;
				}
			}
		}
		return "";
	}

	public string SeverityLabel()
	{
		// Numeric codes 0 to 3 get a localized name appended, e.g. "2" becomes "2 (" plus the
		// error text plus ")". Any other value, including an empty one, is returned as is.
		string a = this.Severity();
		if ("0".Equals(a))
		{
			return a + " (" + AuditRegistryItem.infoText + ")";
		}
		if ("1".Equals(a))
		{
			return a + " (" + AuditRegistryItem.warningText + ")";
		}
		if ("2".Equals(a))
		{
			return a + " (" + AuditRegistryItem.errorText + ")";
		}
		if ("3".Equals(a))
		{
			return a + " (" + AuditRegistryItem.fatalText + ")";
		}
		return a;
	}

	/// <summary>
	/// A leaf with no "language" parameter supports every language. With one, the first
	/// sub-parameter named lang decides the answer: the value "true" gives true, any other value
	/// gives false, and no matching sub-parameter gives false.
	/// </summary>
	public bool SupportsLanguage(string lang)
	{
		if (this.ItemType() == AuditItemType.Folder)
		{
			return true;
		}
		if (this.Parameters() != null)
		{
			AuditParameters parameters = this.Parameters();
			for (int i = 0; i < parameters.Count; i++)
			{
				AuditParameter auditParameter = parameters[i];
				if ("language".Equals(auditParameter.Name))
				{
					for (int j = 0; j < auditParameter.Count; j++)
					{
						AuditParameter auditParameter2 = auditParameter[j];
						if (lang.Equals(auditParameter2.Name))
						{
							return "true".Equals(auditParameter2.Value);
						}
					}
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// True only when a leaf's "use-dataflow" parameter is exactly "true"; folders and missing
	/// parameters give false.
	/// </summary>
	public bool UsesDataflow()
	{
		if (this.ItemType() == AuditItemType.Folder)
		{
			return false;
		}
		AuditParameters parameters = this.Parameters();
		if (parameters != null)
		{
			for (int i = 0; i < parameters.Count; i++)
			{
				AuditParameter auditParameter = parameters[i];
				if ("use-dataflow".Equals(auditParameter.Name))
				{
					return auditParameter.Value.Equals("true");
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reads the first "enabled" parameter; only the exact value "true" counts as enabled, and
	/// folders are never enabled.
	/// </summary>
	public bool IsEnabled()
	{
		if (this.ItemType() == AuditItemType.Folder)
		{
			return false;
		}
		AuditParameters parameters = this.Parameters();
		if (parameters != null)
		{
			for (int i = 0; i < parameters.Count; i++)
			{
				AuditParameter auditParameter = parameters[i];
				if ("enabled".Equals(auditParameter.Name))
				{
					return auditParameter.Value.Equals("true");
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Writes "true" or "false" into the first "enabled" parameter. Folders, and leaves without
	/// that parameter, are left unchanged, because no parameter is added.
	/// </summary>
	public void IsEnabled(bool value)
	{
		if (this.ItemType() == AuditItemType.Folder)
		{
			return;
		}
		if (this.Parameters() != null)
		{
			for (int i = 0; i < this.Parameters().Count; i++)
			{
				AuditParameter auditParameter = this.Parameters()[i];
				if ("enabled".Equals(auditParameter.Name))
				{
					if (value)
					{
						auditParameter.Value = "true";
						break;
					}
					auditParameter.Value = "false";
					break;
				}
			}
		}
	}
}
