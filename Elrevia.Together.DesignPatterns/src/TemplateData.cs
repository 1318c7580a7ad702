/*
 * Holds the data objects of a template being built. PatternGeneralData derives the pattern header
 * from the selected UI parameters. It records the diagram, container and created metaclasses
 * involved, and picks the category, goal, language and source-code flag. The other nested classes
 * are plain holders: a kind with a payload, named items with multiplicity, parameter details, and
 * a parameter collection with a view mode and a limit.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.UI.Templet;

internal partial class TemplateData
{
	public class PatternGeneralData
	{
		private bool linkPattern;
		private string upid;
		private string fileName;
		private string name;
		private string description;
		private PatternGoal goal;
		private PatternCategory category;
		private bool hasSourceCode;
		private string language;
		private bool isDefault;
		/// <summary>
		/// These Hashtables are used as sets: only the keys matter, and assigning an existing key
		/// again changes nothing, so repeated metaclasses collapse into one entry.
		/// </summary>
		private Hashtable diagramMetaclasses = new Hashtable();
		private Hashtable containerMetaclasses = new Hashtable();
		private Hashtable createdMetaclasses = new Hashtable();

		/// <summary>
		/// Each entry of UIParameters must be a TemplateUIParameter; the as-cast gives null for any
		/// other type, and the Entity access then throws.
		/// </summary>
		public PatternGeneralData(ArrayList UIParameters, bool linkPattern)
		{
			this.linkPattern = linkPattern;
			upid = PatternUPIDGenerator.Generate();
			fileName = "Pattern1.xml";
			name = PatternResources.GetString("$dlg_save_template_new_name");
			description = PatternResources.GetString("$dlg_save_template_new_description");
			// Goal stays Design unless some parameter lies on a package or class diagram.
			goal = PatternGoal.Design;
			// This starting category is kept only when none of the level counters below ends up
			// positive.
			if (linkPattern)
			{
				category = PatternCategory.Link;
			}
			else
			{
				category = PatternCategory.Unused;
			}
			hasSourceCode = false;
			language = "";
			isDefault = false;
			// Each counter counts parameters of one family: source top nodes, operations and
			// properties, or attributes. Any parameter outside all three families sets every
			// counter to -1, and the >= 0 guards keep them there. Example: Operation and Attribute
			// give memberLevel 1 and attributeLevel 1, but adding any other metaclass makes all
			// three -1.
			int topLevel = 0;
			int memberLevel = 0;
			int attributeLevel = 0;
			for (int i = 0; i < UIParameters.Count; i++)
			{
				TemplateUIParameter parameter = UIParameters[i] as TemplateUIParameter;
				string metaclass = parameter.Entity.getUniqueName().getMetaclass();
				// The parent entity must exist for every parameter; only a null parent metaclass
				// skips the container step.
				string metaclassParent = parameter.Entity.getParent().getUniqueName().getMetaclass();
				if (metaclassParent != null)
				{
					bool isTopNode = false;
					foreach (string topMetaclass in MetaclassLists.GetDiagramMetaclasses())
					{
						if (metaclassParent.Equals(topMetaclass))
						{
							isTopNode = true;
						}
					}
					// A parent that is one of the diagram metaclasses is recorded under the
					// generic key "diagram" rather than its own name.
					if (!isTopNode)
					{
						containerMetaclasses[metaclassParent] = "";
					}
					else	// add also diagram
					{
						containerMetaclasses["diagram"] = "";
					}
				}
				createdMetaclasses[metaclass] = "";
				// The language comes from the first source metaclass only; later ones fail the
				// Length check and leave it as it is.
				if (SourceMetaclasses.IsSource(metaclass) && language.Length == 0)
				{
					language = parameter.Entity.getPropertyValue("$language");
				}
				// A Project or Package is asked for its source language only while no language and
				// no source code have been found; a non-empty answer sets both.
				if ("Project".Equals(metaclass) || "Package".Equals(metaclass))
				{
					if (!hasSourceCode && language.Length == 0)
					{
						string codeLanguage = SourceMetaclasses.hasSourceCode(parameter.Entity);
						if (codeLanguage != null && codeLanguage.Length > 0)
						{
							hasSourceCode = true;
							language = codeLanguage;
						}
					}
				}

				// check container's
				if (SourceMetaclasses.IsSourceTopNode(metaclass))
				{
					containerMetaclasses["diagram"] = "";
					containerMetaclasses["Project"] = "";
					containerMetaclasses["Package"] = "";
					if (topLevel >= 0)
					{
						topLevel++;
					}
				}
				else if ("Operation".Equals(metaclass) || "Property".Equals(metaclass))
				{
					containerMetaclasses["Class"] = "";
					containerMetaclasses["Interface"] = "";
					if (memberLevel >= 0)
					{
						memberLevel++;
					}
				}
				else if ("Attribute".Equals(metaclass))
				{
					containerMetaclasses["Class"] = "";
					containerMetaclasses["Interface"] = "";
					if (attributeLevel >= 0)
					{
						attributeLevel++;
					}
				}
				else
				{
					topLevel = -1;
					memberLevel = -1;
					attributeLevel = -1;
				}
				// Package and class diagrams are treated as one group: finding either registers
				// both and switches the goal to SourceCode.
				Entity diagram = ModelSearchHelper.FindDiagramForEntity(parameter.Entity);
				if (diagram != null)
				{
					diagramMetaclasses[diagram.getUniqueName().getMetaclass()] = "";
					if ("Package Diagram".Equals(diagram.getUniqueName().getMetaclass()) ||
						"Class Diagram".Equals(diagram.getUniqueName().getMetaclass()))
					{
						diagramMetaclasses["Package Diagram"] = "";
						diagramMetaclasses["Class Diagram"] = "";
						goal = PatternGoal.SourceCode;
					}
				}
			}
			// The first positive counter, checked in the order top, member, attribute, decides the
			// category. Example: a single top-level element gives Class, sets hasSourceCode and
			// also allows Class as a container. Attributes alone give Member without setting
			// hasSourceCode.
			if (topLevel > 0)
			{
				category = PatternCategory.Class;
				hasSourceCode = true;
				if (topLevel == 1)
				{
					containerMetaclasses["Class"] = "";
				}
			}
			else if (memberLevel > 0)
			{
				category = PatternCategory.Member;
				hasSourceCode = true;
			}
			else if (attributeLevel > 0)
			{
				category = PatternCategory.Member;
			}
		}

		/// <summary>
		/// Only FileName and Name have setters; the other header values are fixed once the
		/// constructor has run.
		/// </summary>
		[Description("PatternUPID"), ReadOnly(true)]
		public string Upid
		{
			get
			{
				return upid;
			}
		}
		[Description("PatternLocation")]
		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		[Description("PatternName"), Category("Description")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		[Description("PatternDescription"), Category("Description")]
		public string Description
		{
			get
			{
				return description;
			}
		}
		[Description("PatternGoal"), Category("Description")]
		public PatternGoal Goal
		{
			get
			{
				return goal;
			}
		}
		/// <summary>
		/// EnumConverter lets the property grid show and parse the category by its enum member
		/// names.
		/// </summary>
		[Description("PatternCategory"), Category("Description"), TypeConverter(typeof(EnumConverter))]
		public PatternCategory Category
		{
			get
			{
				return category;
			}
		}
		[Description("PatternPlatformDependent"), Category("Description")]
		public bool HasSourceCode
		{
			get
			{
				return hasSourceCode;
			}
		}
		[Description("PatternLanguage"), Category("Description")]
		public string Language
		{
			get
			{
				return language;
			}
		}
		[Description("PatternIsDefault"), Category("Description")]
		public bool IsDefault
		{
			get
			{
				return isDefault;
			}
		}
		/// <summary>
		/// The Hashtables are returned by reference, so callers read and change the same sets that
		/// the header writer later writes out.
		/// </summary>
		public Hashtable DiagramMetaclasses
		{
			get
			{
				return diagramMetaclasses;
			}
		}
		public Hashtable ContainerMetaclasses
		{
			get
			{
				return containerMetaclasses;
			}
		}
		public Hashtable CreatedMetaclasses
		{
			get
			{
				return createdMetaclasses;
			}
		}
		public bool LinkPattern
		{
			get
			{
				return linkPattern;
			}
		}
	}

	public partial class TypedValue
	{
		/// <summary>
		/// Pairs a kind with an untyped payload; nothing here checks that the payload fits the
		/// kind.
		/// </summary>
		private object data;

		public TypedValue(DataKind enKind, object objData)
		{
			kind = enKind;
			data = objData;
		}

		public DataKind Kind
		{
			get
			{
				return kind;
			}
		}
		public object Data
		{
			get
			{
				return data;
			}
		}
	}

	public partial class NamedItem
	{
		private string name;

		public NamedItem(string sName)
		{
			name = sName;
			// New items start single-valued.
			type = ValueKind.Single;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
			   name = value;
			}
		}

		public ValueKind Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
	}

	/// <summary>
	/// Name is hidden to expose the display name, while the base NamedItem.Name keeps the
	/// identifier; valid starts as an empty string, not null.
	/// </summary>
	public class ParameterDetails : TemplateData.NamedItem
	{
		private string displayName;
		private string description;
		private string defaultValue;
		private string valid;

		public ParameterDetails(string sName) : base(sName)
		{
			displayName = "Enter display name here...";
			description = "Enter description here...";
			defaultValue = "";
			valid = "";
		}

		public new string Name
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}
		public string DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				defaultValue = value;
			}
		}
		public string Valid
		{
			get
			{
				return valid;
			}
			set
			{
				valid = value;
			}
		}
	}

	/// <summary>
	/// Adds nothing to NamedItem; it serves only as a separate type.
	/// </summary>
	public class SimpleNamedItem : TemplateData.NamedItem
	{
		public SimpleNamedItem(string sName) : base(sName)
		{
		}
	}

	public partial class ParameterCollection
	{
		private int limit;
		private ArrayList parameters;

		public ParameterCollection()
		{
			parameters = new ArrayList();
			mode = ViewLocation.Auto;
			// The limit starts at 10, but AddParameter does not check it, so any cap has to be
			// enforced by callers comparing Count() with Limit.
			limit = 10;
		}

		public ViewLocation Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}
		public int Limit
		{
			get
			{
				return limit;
			}
			set
			{
				limit = value;
			}
		}

		public int Count()
		{
			return parameters.Count;
		}

		/// <summary>
		/// Valid indexes run from 0 to Count() - 1; ArrayList throws for any other index.
		/// </summary>
		public ParameterDefinition GetParameter(int index)
		{
			return parameters[index] as ParameterDefinition;
		}

		public void AddParameter(ParameterDefinition data)
		{
			parameters.Add(data);
		}
		public void ClearParameters()
		{
			parameters.Clear();
		}
	}

	public partial class ParameterDefinition
	{
		private string name;
		private string description;

		public ParameterDefinition()
		{
			name = "";
			description = "";

			// A new definition has an empty name and description and the In direction.
			direction = DirectionKind.In;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
			   name = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public TemplateData.ParameterDefinition.DirectionKind Direction
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}
	}
}
