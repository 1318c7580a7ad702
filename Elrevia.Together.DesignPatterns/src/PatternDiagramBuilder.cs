/*
 * Fills the parameter, output and element sections of a pattern design tree from template
 * parameters and the model entities behind them. GeneratePattern runs the steps in a fixed order.
 * Each parameter gets a parameter node and a Result_ output, and its entity is added as an element
 * under "#Container". Child entities are then added recursively. Links with both ends inside the
 * pattern become link elements, while links to outside source types become extends, implements or
 * instantiates text. Branching-anchor links are tied together, an optional pattern shape is added,
 * and stored positions are shifted so the smallest left and top become 0.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;

using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;
using Elrevia.Together.OpenAPI3.Utils;

using Elrevia.SCI;

using Elrevia.Together.ModelPerformers.Basics;
using Elrevia.Together.DesignPatterns.UI.Templet;

using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.MetaInfo;

partial class PatternDiagramBuilder
{
	private DesignTreeNode designTree;
	private DesignTreeNode parametersNode;
	private DesignTreeNode outputsNode;
	private DesignTreeNode elementsNode;

	private ArrayList parameterEntities; // Entity
	private Hashtable entityValues; // Entity, ValueName
	/// <summary>
	/// Filled only for entities added with useExistent; AddLink marks a link checked when its
	/// container is listed here.
	/// </summary>
	private Hashtable existentEntities; // Entity, isUseExistent
	private Hashtable parameterNames; // Entity, ValueName
	private Hashtable resultValues; // Entity, UINParameterName
	private ArrayList typeReplacements; // DictionaryEntry(Name, UINPropertyName)
	private TemplateData.PatternGeneralData generalData;
	/// <summary>
	/// Holds each entity AddElement created a node for, mapped to that node; AddLinkText uses it to
	/// find where to attach link text.
	/// </summary>
	private Hashtable elementNodes; // ValueName, Entity
	/// <summary>
	/// Holds each link entity AddLink handled, mapped to its created node; LinkBranchingAnchors
	/// walks these.
	/// </summary>
	private Hashtable linkNodes; // Entity, XML
	/// <summary>
	/// Holds only shapes whose diagram reference sits directly in a ReferenceCollection; these are
	/// the ones GeneratePattern rebases.
	/// </summary>
	private ArrayList placements; // ElementPlacement

	public PatternDiagramBuilder(DesignTreeNode objDesignTree, TemplateData.PatternGeneralData generalData)
		: base()
	{
		parameterEntities = new ArrayList();
		entityValues = new Hashtable();
		existentEntities = new Hashtable();
		parameterNames = new Hashtable();
		resultValues = new Hashtable();
		typeReplacements = new ArrayList();
		this.elementNodes = new Hashtable();
		this.linkNodes = new Hashtable();
		placements = new ArrayList();

		this.designTree = objDesignTree;
		this.generalData = generalData;

		// The children at positions 1, 2 and 4 are used as the parameters, outputs and elements
		// sections; positions 0 and 3 are not touched here.
		this.parametersNode = this.designTree.GetChild(1);
		this.outputsNode = this.designTree.GetChild(2);
		this.elementsNode = this.designTree.GetChild(4);
	}

	private String GetResultReference(TemplateUIParameter parameter)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append('$');
		builder.Append('@');
		builder.Append(this.GetResultName(parameter));
		builder.Append('$');
		return builder.ToString();
	}

	private String GetResultName(TemplateUIParameter parameter)
	{
		return "Result_" + parameter.Name;
	}

	public void GeneratePattern(TemplateParameterList parameters, bool addPatternShape)
	{
		// Generation only runs into an empty tree; if any of the three sections already has a
		// child, nothing is added or changed.
		if ((this.parametersNode.ChildCount + this.outputsNode.ChildCount + this.elementsNode.ChildCount) > 0)
		{
			return;
		}
		// Records every parameter entity and its "@<name>" value before any element is built, and
		// adds a replacement for each qualified type name found.
		for (int index = 0; index < parameters.Count(); index++)
		{
			TemplateUIParameter parameter = parameters.GetParameter(index);
			Entity entity = parameter.Entity;
			this.parameterEntities.Add(entity);
			this.parameterNames[entity] = '@' + parameter.Name;
			entity.getUniqueName().getMetaclass();
			if (entity.getPropertyValue("$name") != null)
			{
				String fullName = SourceMetaclasses.getFQN(entity);
				if (fullName != null)
				{
					this.typeReplacements.Add(new DictionaryEntry(fullName, this.GetResultReference(parameter)));
				}
			}
		}
		// Short-name replacements are appended in a separate pass, so they follow every
		// qualified-name entry in typeReplacements.
		for (int index = 0; index < parameters.Count(); index++)
		{
			TemplateUIParameter parameter = parameters.GetParameter(index);
			Entity entity = parameter.Entity;
			if (entity.getPropertyValue("$name") != null)
			{
				this.typeReplacements.Add(new DictionaryEntry(entity.getPropertyValue("$name"), this.GetResultReference(parameter)));
			}
		}
		// For each parameter, creates its parameter node and a single-valued output named
		// "Result_<name>", then adds the entity itself as an element whose parent is "#Container".
		for (int index = 0; index < parameters.Count(); index++)
		{
			TemplateUIParameter parameter = parameters.GetParameter(index);
			Entity entity = parameter.Entity;
			DesignTreeNode node = this.parametersNode.AddChild();
			ParameterNodeData parameterData = (node.Data as ParameterNodeData);
			parameterData.DefaultValue = parameter.DefaultValue;
			parameterData.Description = parameter.Description;
			parameterData.Name = parameter.DisplayName;
			((NamedNodeData)parameterData).Name = parameter.Name;
			((NamedNodeData)parameterData).Type = ValueKind.Single;
			node = this.outputsNode.AddChild();
			OutputNodeData outputData = (node.Data as OutputNodeData);
			outputData.Name = this.GetResultName(parameter);
			outputData.Type = ValueKind.Single;
			// These entries are set before AddElement runs, so its "#Get(...)" default is skipped
			// and other nodes refer to a parameter entity through its output, e.g.
			// "@Result_Subject".
			this.resultValues[entity] = "@" + outputData.Name;
			this.entityValues[entity] = '@' + outputData.Name;
			this.AddElement('#' + "Container", entity, parameter.Reference, parameter.UseExistent);
		}
		// Children are processed only after every parameter entity has a value in entityValues,
		// since each child uses its container's value as its parent.
		for (int index = 0; index < parameters.Count(); index++)
		{
			TemplateUIParameter parameter = parameters.GetParameter(index);
			Entity entity = parameter.Entity;
			this.ProcessChildren(entity, parameter.UseExistent);
		}
		// Links are handled only after all elements exist, because AddLink needs values for both
		// ends. Hashtable key order is unspecified, so link nodes are not created in parameter
		// order.
		IEnumerator entityEnumerator = this.entityValues.Keys.GetEnumerator();
		while (entityEnumerator.MoveNext())
		{
			this.ProcessLinks(entityEnumerator.Current as Entity);
		}
		// Must follow ProcessLinks, since it only sees links that AddLink recorded in linkNodes.
		this.LinkBranchingAnchors();
		if (addPatternShape)
		{
			this.AddPatternShape(parameters);
		}

		// Rebases the recorded shapes: with shapes at (120,80) and (100,150), the origin is
		// (100,80), so they become (20,0) and (0,70). With no placements, both loops do nothing.
		int minLeft = int.MaxValue;
		int minTop = int.MaxValue;
		for (int ndx = 0; ndx < this.placements.Count; ndx++)
		{
			ElementPlacement placement = this.placements[ndx] as ElementPlacement;
			if (minLeft > placement.Left())
			{
				minLeft = placement.Left();
			}
			if (minTop > placement.Top())
			{
				minTop = placement.Top();
			}
		}
		for (int ndx = 0; ndx < this.placements.Count; ndx++)
		{
			ElementPlacement placement = placements[ndx] as ElementPlacement;
			placement.Offset(minLeft, minTop);
		}
	}

	/// <summary>
	/// Pairs links that name a branching anchor with the anchor link. The first pass gives each
	/// referring link "branchingAnchorUin" = "&lt;uid&gt;_old_uin". The second pass gives the link
	/// whose own uin is that uid an "oldUin" child with the same text. For example, if a link
	/// refers to "L1", the link with uin "L1" gets oldUin "L1_old_uin", matching the referrer.
	/// </summary>
	private void LinkBranchingAnchors()
	{
		Hashtable anchors = new Hashtable();
		IEnumerator linkEnumerator = this.linkNodes.Keys.GetEnumerator();
		while (linkEnumerator.MoveNext())
		{
			Entity link = linkEnumerator.Current as Entity;
			String anchorUid = link.getPropertyValue("branchingAnchorUid");
			if (anchorUid != null && anchorUid.Length > 0)
			{
				anchors[anchorUid] = link;
				DesignTreeNode linkNode = this.linkNodes[link] as DesignTreeNode;
				this.SetPropertyValue(linkNode, "branchingAnchorUin", anchorUid + "_old_uin");
			}
		}
		// Runs as a second pass so every referenced uid is collected first, whatever the hashtable
		// order. The HasProperty check avoids a duplicate child when several links refer to the
		// same anchor.
		linkEnumerator = this.linkNodes.Keys.GetEnumerator();
		while (linkEnumerator.MoveNext())
		{
			Entity link = linkEnumerator.Current as Entity;
			String uin = link.getUniqueName().getUin();
			if (anchors.ContainsKey(uin))
			{
				DesignTreeNode linkNode = this.linkNodes[link] as DesignTreeNode;
				if (!this.HasProperty(linkNode, "oldUin"))
				{
					DesignTreeNode propertyNode = linkNode.AddChild();
					TypedNodeData propertyData = (propertyNode.Data as TypedNodeData);
					propertyData.Name = "oldUin";
					propertyData.Description = uin + "_old_uin";
				}
			}
		}
	}

	/// <summary>
	/// Looks at the link children of one entity. A link becomes a link element when both its source
	/// and destination are in entityValues. When only the source is inside, it becomes text on the
	/// source element. When the source is outside, the link is dropped.
	/// </summary>
	private void ProcessLinks(Entity container)
	{
		EntityEnumeration childEnumeration = container.childEntities();
		while (childEnumeration.hasMoreElements())
		{
			Entity child = childEnumeration.next();
			String metaclass = child.getUniqueName().getMetaclass();
			if (child != null && MetaInfoRegistry.IsLinkMetaclass(metaclass))
			{
				// Association and aggregation links are ignored when they belong to a source
				// element.
				if ("Association Link".Equals(metaclass) || "Aggregates Link".Equals(metaclass))
				{
					if (SourceMetaclasses.IsSource(container))
					{
						continue;
					}
				}
				if ("Dependency Link".Equals(metaclass))
				{
					if (SciUtils.IsAutoDependencyLink(child))
					{
						continue;
					}
				}
				// Ends are read through the Link interface; a link whose source or destination is
				// not an Entity is skipped by the null check below.
				Entity sourceEntity = ((Link)child).Source as Entity;
				Entity destinationEntity = ((Link)child).Destination as Entity;
				if (sourceEntity != null && destinationEntity != null)
				{
					if (this.entityValues.Contains(sourceEntity))
					{
						if (this.entityValues.Contains(destinationEntity))
						{
							this.AddLink(child, container, sourceEntity, destinationEntity);
						}
						else
						{
							this.AddLinkText(sourceEntity, destinationEntity, metaclass);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a link to a type outside the pattern into text on the source element. Only
	/// Generalization, Implementation and Dependency links whose destination is a source top node
	/// qualify; they map to ExtendsText, ImplementsText and Instantiates. AddElement never writes
	/// these three properties, so this is their only writer here.
	/// </summary>
	private void AddLinkText(Entity source, Entity destination, String linkMetaclass)
	{
		if (!SourceMetaclasses.IsSourceTopNode(destination))
		{
			return;
		}
		String propertyName = null;
		if ("Generalization Link".Equals(linkMetaclass))
		{
			propertyName = "ExtendsText";
		}
		else
		{
			if ("Implementation Link".Equals(linkMetaclass))
			{
				propertyName = "ImplementsText";
			}
			else
			{
				if ("Dependency Link".Equals(linkMetaclass))
				{
					propertyName = "Instantiates";
				}
				else
				{
					return;
				}
			}
		}
		// Uses the source-code element's qualified name when one is found, otherwise the entity's
		// "$name".
		Elrevia.SCI.SciElement sciElement = SciModelBridge.FindSciElement(destination);
		String typeName = destination.getPropertyValue("$name");
		if (sciElement != null)
		{
			typeName = sciElement.QualifiedName;
		}
		// Nothing is written when the source entity never got an element node, e.g. because its
		// metaclass has no pattern meta info.
		DesignTreeNode sourceNode = this.elementNodes[source] as DesignTreeNode;
		if (sourceNode == null)
		{
			return;
		}
		String sourceMetaclass = source.getUniqueName().getMetaclass();
		IPatternMetaMetaclass patternMetaMetaclass = this.GetPatternMetaclass(sourceMetaclass);
		for (int index = 0; index < patternMetaMetaclass.Count; index++)
		{
			IPatternMetaProperty patternMetaProperty = patternMetaMetaclass[index];
			if (propertyName.Equals(patternMetaProperty.Name))
			{
				TypedNodeData propertyData = this.GetOrCreateProperty(sourceNode, patternMetaProperty);
				if (patternMetaProperty.IsSourceCodeProperty)
				{
					typeName = StringUtil.replaceTypeReference(typeName, this.typeReplacements);
				}
				// Several links of the same kind accumulate: two Implementation links to IA and IB
				// give "IA, IB".
				if (propertyData.Description.Length == 0)
				{
					propertyData.Description = typeName;
				}
				else
				{
					propertyData.Description = propertyData.Description + ", " + typeName;
				}
			}
		}
	}

	private String GetParameterName(Entity entity)
	{
		return this.parameterNames[entity] as String;
	}

	private String GetResultValue(Entity entity)
	{
		return this.resultValues[entity] as String;
	}

	/// <summary>
	/// Creates a link element whose parent, client and supplier are the entityValues expressions of
	/// the container and the two ends, plus its shape type. Only properties that differ from their
	/// defaults are copied, under their persistent ids. Links whose metaclass has no pattern meta
	/// info are skipped.
	/// </summary>
	private void AddLink(Entity link, Entity container, Entity client, Entity supplier)
	{
		String metaclass = link.getUniqueName().getMetaclass();
		IPatternMetaMetaclass patternMetaMetaclass = this.GetPatternMetaclass(metaclass);
		if (patternMetaMetaclass == null)
		{
			return;
		}
		DesignTreeNode linkNode = this.elementsNode.AddChild();
		this.linkNodes[link] = linkNode;
		ValueNodeData linkData = linkNode.Data as ValueNodeData;
		linkData.Kind = ViewLocation.Shape;
		// A link is checked when its container was added with useExistent.
		linkData.IsChecked = this.existentEntities.ContainsKey(container);
		DesignTreeNode propertyNode = linkNode.AddChild();
		TypedNodeData propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "parent";
		propertyData.Description = this.entityValues[container] as String;
		propertyNode = linkNode.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "client";
		propertyData.Description = this.entityValues[client] as String;
		propertyNode = linkNode.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "supplier";
		propertyData.Description = this.entityValues[supplier] as String;
		propertyNode = linkNode.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "shapetype";

		propertyData.Description = MetaInfoRegistry.GetKeyByMetaclass(metaclass);
		for (int index = 0; index < patternMetaMetaclass.Count; index++)
		{
			IPatternMetaProperty patternMetaProperty = patternMetaMetaclass[index];
			String persistentId = patternMetaProperty.PersistentId;
			String value = PropertyFactory.GetPropertyValue(link, patternMetaProperty.Name);
			if (!patternMetaProperty.IsDefaultValue(value))
			{
				value = patternMetaProperty.GetPersistentValue(value);
				propertyNode = linkNode.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = persistentId;
				propertyData.Description = value;
			}
		}
	}

	/// <summary>
	/// Adds a pattern shape under "#Container" carrying the pattern's name and UPID, with a result
	/// exposed as output "Result_FirstClassCitizen". Nothing is added when there are no parameters.
	/// </summary>
	private void AddPatternShape(TemplateParameterList parameters)
	{
		if (parameterEntities.Count == 0)
		{
			return;
		}
		DesignTreeNode node = this.elementsNode.AddChild();
		ValueNodeData nodeData = node.Data as ValueNodeData;
		nodeData.Kind = ViewLocation.Shape;
		DesignTreeNode propertyNode = node.AddChild();
		TypedNodeData propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "parent";
		propertyData.Description = '#' + "Container";
		propertyNode = node.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "shapetype";
		propertyData.Description = MetaInfoRegistry.GetKeyByMetaclass("Pattern");
		propertyNode = node.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "name";
		propertyData.Description = this.generalData.Name;
		propertyNode = node.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "patternUPID";
		propertyData.Description = this.generalData.Upid;
		// The shape's Result child and the new output share this name, so the pattern links below
		// can use "@Result_FirstClassCitizen" as their parent and client.
		String resultName = "Result_FirstClassCitizen";
		propertyNode = node.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Kind = ContainerKind.Result;
		propertyData.Name = "Result";
		propertyData.Description = '@' + resultName;
		node = this.outputsNode.AddChild();
		OutputNodeData outputData = node.Data as OutputNodeData;
		outputData.Name = resultName;
		outputData.Type = ValueKind.Single;
		// Only Class and Interface parameters get a pattern link from the pattern shape to the
		// parameter's result. Its supplier role is "_" plus the parameter name.
		for (int j = 0; j < parameters.Count(); j++)
		{
			TemplateUIParameter now = parameters.GetParameter(j);
			Entity entity = now.Entity;
			if ("Class".Equals(entity.getUniqueName().getMetaclass())
					|| "Interface".Equals(entity.getUniqueName().getMetaclass()))
			{
				node = this.elementsNode.AddChild();
				nodeData = node.Data as ValueNodeData;
				nodeData.Kind = ViewLocation.Shape;
				propertyNode = node.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "parent";
				propertyData.Description = '@' + resultName;
				propertyNode = node.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "client";
				propertyData.Description = '@' + resultName;
				propertyNode = node.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "supplier";
				propertyData.Description = this.GetResultValue(entity);
				propertyNode = node.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "shapetype";
				propertyData.Description = MetaInfoRegistry.GetKeyByMetaclass("Pattern Link");
				propertyNode = node.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "supplierRole";
				propertyData.Description = "_" + now.Name;
			}
		}
	}

	/// <summary>
	/// Adds the non-link children of an entity as elements parented to that entity's entityValues
	/// expression, then recurses into children whose metaclass is a known name. All siblings are
	/// added before any of their descendants, so each child's entityValues entry exists before it
	/// is used as a parent.
	/// </summary>
	private void ProcessChildren(Entity container, bool useExistent)
	{
		ArrayList children = new ArrayList();
		EntityEnumeration childEnumeration = container.childEntities();
		while (childEnumeration.hasMoreElements())
		{
			Entity child = childEnumeration.next();
			if (child != null && !MetaInfoRegistry.IsLinkMetaclass(child.getUniqueName().getMetaclass()))
			{
				children.Add(child);
			}
		}
		// Children of a source top node are ordered by the entities' own comparison; other
		// containers keep enumeration order.
		this.SortChildren(container, children);
		for (int index = 0; index < children.Count; index++)
		{
			Entity child = children[index] as Entity;
			Reference reference = this.FindReference(container, child);
			this.AddElement(this.entityValues[container] as String, child, reference, useExistent);
		}
		// The recursion passes useExistent down unchanged, so the whole subtree of a parameter
		// shares its setting.
		for (int index = 0; index < children.Count; index++)
		{
			Entity child = children[index] as Entity;
			if (MetaInfoRegistry.IsKnownName(child.getUniqueName().getMetaclass()))
			{
				this.ProcessChildren(child, useExistent);
			}
		}
	}

	private void SortChildren(Entity container, ArrayList children)
	{
		if (SourceMetaclasses.IsSourceTopNode(container))
		{
			children.Sort();
		}
	}

	/// <summary>
	/// Builds one element node: parent, shape type, the entity's non-default pattern properties,
	/// linked-model properties for source nodes, and diagram position and colours from the
	/// reference. It also records the entity in elementNodes, entityValues and existentEntities.
	/// Entities whose metaclass has no pattern meta info are skipped entirely.
	/// </summary>
	private void AddElement(String parentValue, Entity entity, Reference reference, bool useExistent)
	{
		String metaclass = entity.getUniqueName().getMetaclass();
		IPatternMetaMetaclass patternMetaMetaclass = this.GetPatternMetaclass(metaclass);
		if (patternMetaMetaclass == null)
		{
			return;
		}
		DesignTreeNode elementNode = this.elementsNode.AddChild();
		ValueNodeData elementData = elementNode.Data as ValueNodeData;
		elementData.Kind = ViewLocation.Shape;
		elementData.IsChecked = useExistent;
		// An existing entityValues entry is kept, so parameter entities keep "@Result_<name>";
		// others get e.g. "#Get(E3,default)" if the node's Value is "E3".
		this.elementNodes[entity] = elementNode;
		if (!this.entityValues.ContainsKey(entity))
		{
			// elementData.Value is read right after the node is created, so it must already be
			// set by AddChild.
			this.entityValues.Add(entity, "#Get(" + elementData.Value + ",default)");
		}
		if (useExistent)
		{
			this.existentEntities[entity] = useExistent;
		}
		DesignTreeNode propertyNode = elementNode.AddChild();
		TypedNodeData propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "parent";
		propertyData.Description = parentValue;
		propertyNode = elementNode.AddChild();
		propertyData = propertyNode.Data as TypedNodeData;
		propertyData.Name = "shapetype";
		propertyData.Description = MetaInfoRegistry.GetKeyByMetaclass(metaclass);
		// For a link element, the client is the parent itself and the supplier is the "#Supplier"
		// placeholder.
		if (MetaInfoRegistry.IsLinkMetaclass(entity.getUniqueName().getMetaclass()))
		{
			propertyNode = elementNode.AddChild();
			propertyData = propertyNode.Data as TypedNodeData;
			propertyData.Name = "client";
			propertyData.Description = parentValue;
			propertyNode = elementNode.AddChild();
			propertyData = propertyNode.Data as TypedNodeData;
			propertyData.Name = "supplier";
			propertyData.Description = '#' + "Supplier";
		}
		for (int index = 0; index < patternMetaMetaclass.Count; index++)
		{
			IPatternMetaProperty patternMetaProperty = patternMetaMetaclass[index];
			// Link text properties are skipped here and filled by AddLinkText.
			if (!"ExtendsText".Equals(patternMetaProperty.Name) && !"ImplementsText".Equals(patternMetaProperty.Name)
					&& !"Instantiates".Equals(patternMetaProperty.Name))
			{
				String persistentId = patternMetaProperty.PersistentId;
				String value = PropertyFactory.GetPropertyValue(entity, patternMetaProperty.Name);
				// TypeName is omitted for subroutines ("$issubroutine" equal to "True"). Otherwise
				// a non-empty "$shortType" takes precedence over the full value.
				if ("TypeName".Equals(patternMetaProperty.Name))
				{
					if (bool.TrueString.Equals(entity.getPropertyValue("$issubroutine")))
					{
						continue;
					}
					Property shortType = entity.getProperty("$shortType");
					if (shortType != null)
					{
						if (shortType.getValue() != null && shortType.getValue().Length > 0)
						{
							value = shortType.getValue();
						}
					}
				}
				if (!patternMetaProperty.IsDefaultValue(value))
				{
					value = patternMetaProperty.GetPersistentValue(value);
					if (persistentId.Equals("name"))
					{
						if (parameterEntities.Contains(entity))
						{
							value = this.GetParameterName(entity);
						}
						else
						{
							value = StringUtil.replaceTypeReference(value, this.typeReplacements);
						}
					}
					else
					{
						if (patternMetaProperty.IsSourceCodeProperty)
						{
							value = StringUtil.replaceTypeReference(value, this.typeReplacements);
						}
						else
						{
							// A "public" visibility is not written for members whose parent is an
							// Interface.
							if (persistentId.Equals("visibility"))
							{
								if ("Interface".Equals(entity.getParent().getUniqueName().getMetaclass()))
								{
									if ("public".Equals(value))
									{
										continue;
									}
								}
							}
						}
					}
					propertyNode = elementNode.AddChild();
					propertyData = propertyNode.Data as TypedNodeData;
					propertyData.Name = persistentId;
					propertyData.Description = value;
				}
			}
		}
		// When a source element maps to a different model entity, that entity's non-default
		// properties, except "$name", are added with a "link." prefix. The element's tags are
		// collected first so the "@link" property can be filtered.
		if (SourceMetaclasses.IsSourceNode(metaclass))
		{
			SciElement sciElement = SciHelper.FindSciElement(entity);
			Entity linkedEntity = SciHelper.FindModelLink(sciElement) as Entity;
			if (linkedEntity != null)
			{
				if (linkedEntity.getUniqueName().getID() != entity.getUniqueName().getID())
				{
					Hashtable tags = new Hashtable();
					SciTagList sciTagList = sciElement.TagList;
					if (sciTagList != null)
					{
						IEnumerator tagEnumerator = sciTagList.Tags().GetEnumerator();
						while (tagEnumerator.MoveNext())
						{
							SciTag sciTag = tagEnumerator.Current as SciTag;
							String tagName = sciTag.Name;
							String tagValue = sciTag.Value;
							if (tagName != null)
							{
								tags[tagName] = tagValue;
							}
						}
					}
					String linkedMetaclass = linkedEntity.getUniqueName().getMetaclass();
					IPatternMetaMetaclass linkedMetaMetaclass = this.GetPatternMetaclass(linkedMetaclass);
					// The loop is skipped when linkedMetaMetaclass is null.
					for (int index = 0; linkedMetaMetaclass != null && index < linkedMetaMetaclass.Count; index++)
					{
						IPatternMetaProperty patternMetaProperty = linkedMetaMetaclass[index];
						if (!"$name".Equals(patternMetaProperty.Name))
						{
							String linkedPersistentId = patternMetaProperty.PersistentId;
							String linkedValue = PropertyFactory.GetPropertyValue(linkedEntity, patternMetaProperty.Name);
							if (!patternMetaProperty.IsDefaultValue(linkedValue))
							{
								// "@link" is copied only when the source element has a tag named
								// either "link_<name>" or "<name>", with non-XML characters
								// replaced.
								if ("@link".Equals(patternMetaProperty.Name))
								{
									String linkTagName = "link_" + SciUtils.ReplaceNonXmlChars(patternMetaProperty.Name);
									if (!tags.ContainsKey(linkTagName)
											&& !tags.ContainsKey(SciUtils.ReplaceNonXmlChars(patternMetaProperty.Name)))
									{
										continue;
									}
								}
								linkedValue = patternMetaProperty.GetPersistentValue(linkedValue);
								propertyNode = elementNode.AddChild();
								propertyData = propertyNode.Data as TypedNodeData;
								propertyData.Name = "link." + linkedPersistentId;
								propertyData.Description = linkedValue;
							}
						}
					}
				}
			}
		}
		// "positions" first holds the raw bounds text. It is rewritten later by Offset only when
		// the reference sits directly in a ReferenceCollection; nested shapes keep their original
		// bounds.
		if (reference != null)
		{
			String boundsText = reference.getPropertyValue("bounds");
			if (boundsText != null)
			{
				Rectangle bounds = BoundsUtil.createPositionsFromBounds(boundsText);
				String size = "," + bounds.Width + "," + bounds.Height;
				propertyNode = elementNode.AddChild();
				propertyData = propertyNode.Data as TypedNodeData;
				propertyData.Name = "positions";
				propertyData.Description = boundsText;
				if (reference.getParent() is ReferenceCollection)
				{
					this.placements.Add(new ElementPlacement(propertyData, bounds.Left, bounds.Top, size));
				}
			}
			String backgroundColor = reference.getPropertyValue("background_color");
			if (backgroundColor != null)
			{
				if (backgroundColor.Length > 0)
				{
					propertyNode = elementNode.AddChild();
					propertyData = propertyNode.Data as TypedNodeData;
					propertyData.Name = "backgroundColor";
					propertyData.Description = backgroundColor;
				}
			}
			String foregroundColor = reference.getPropertyValue("foreground_color");
			if (foregroundColor != null)
			{
				if (foregroundColor.Length > 0)
				{
					propertyNode = elementNode.AddChild();
					propertyData = propertyNode.Data as TypedNodeData;
					propertyData.Name = "foregroundColor";
					propertyData.Description = foregroundColor;
				}
			}
		}
		// Only top-level parameter elements get a Result child, which exposes the element through
		// "@Result_<name>".
		if (parentValue.Equals('#' + "Container"))
		{
			propertyNode = elementNode.AddChild();
			propertyData = propertyNode.Data as TypedNodeData;
			propertyData.Kind = ContainerKind.Result;
			propertyData.Name = "Result";
			propertyData.Description = this.GetResultValue(entity);
		}
	}

	/// <summary>
	/// Locates the diagram reference that shows an entity inside its container. A
	/// ReferenceCollection is searched directly. A source top node gives no reference. A Package or
	/// Project uses its first "Package Diagram" collection, searched only one level deep. Any other
	/// container uses the diagram found for it and searches nested references. Null means no
	/// position or colours are copied.
	/// </summary>
	private Reference FindReference(Entity container, Entity entity)
	{
		if (container is ReferenceCollection)
		{
			return this.FindReference((ReferenceCollection)container, entity, false);
		}
		else
		{
			if (SourceMetaclasses.IsSourceTopNode(container))
			{
				return null;
			}
			else
			{
				if ("Package".Equals(container.getUniqueName().getMetaclass()) || "Project".Equals(container.getUniqueName().getMetaclass()))
				{
					ReferenceCollectionEnumeration referenceCollectionEnumeration = container.childReferenceCollections();
					while (referenceCollectionEnumeration.hasMoreElements())
					{
						ReferenceCollection referenceCollection = referenceCollectionEnumeration.next();
						if ("Package Diagram".Equals(referenceCollection.getUniqueName().getMetaclass()))
						{
							return this.FindReference(referenceCollection, entity, false);
						}
					}
				}
				else
				{
					ReferenceCollection referenceCollection =
							ModelSearchHelper.FindDiagramForEntity(container) as ReferenceCollection;
					if (referenceCollection != null)
					{
						return this.FindReference(referenceCollection, entity, true);
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Depth-first search by entity ID: each reference is compared before its nested references are
	/// searched, and the first match wins.
	/// </summary>
	private Reference FindReference(Reference parent, Entity entity, bool recursive)
	{
		ReferenceEnumeration referenceEnumeration = parent.references();
		while (referenceEnumeration.hasMoreElements())
		{
			Reference reference = referenceEnumeration.next();
			if (reference != null)
			{
				Entity referencedEntity = reference.getEntity();
				if (referencedEntity != null
						&& referencedEntity.getUniqueName().getID() == entity.getUniqueName().getID())
				{
					return reference;
				}
			}
			if (recursive)
			{
				Reference found = this.FindReference(reference, entity, recursive);
				if (found != null)
				{
					return found;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Callers treat a null result as "no pattern support" and skip the element or link.
	/// </summary>
	private IPatternMetaMetaclass GetPatternMetaclass(String metaclass)
	{
		return MetaInfoConverter.PatternMetaInfo[metaclass];
	}
}
