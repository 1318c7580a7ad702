// Stands in for the platform's design-pattern API (Elrevia.Together.OpenAPI3.DesignPatterns):
// the pattern contract, the manager access point and the pattern meta-information the
// templet engine reads. Only the members the pattern module calls.
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.DesignPatterns
{
	public partial interface IPattern
	{
		bool Prepare();
		bool CanApply();
		bool Apply();
		Hashtable GetProperties();
	}

	public partial interface IPatternManager
	{
		IPattern GetPattern(string UniquePatternID);
		bool CanCreateLinkByPattern(IPattern pattern, Element source, Element destination);
		Element CreateLinkByPattern(IPattern pattern, Element source, Element destination);
		bool CanCreateNodeByPattern(IPattern pattern, Entity container);
		Element CreateNodeByPattern(IPattern pattern, Entity parent);
		Templet.IPatternMetaInfo PatternMetaInfo { get; }
	}

	/// <summary>Where the pattern module installs its manager.</summary>
	public partial class PatternManagerAccess
	{
		public static IPatternManager Manager { get; set; }
	}
}

namespace Elrevia.Together.OpenAPI3.DesignPatterns.Templet
{
	public partial interface IPatternMetaInfo
	{
		IPatternMetaMetaclass this[string metaclass] { get; }
		IPatternMetaMetaclass this[int i] { get; }
		int Count { get; }
	}

	public partial interface IPatternMetaMetaclass
	{
		string Metaclass { get; }
		string DisplayName { get; }
		string PersistentId { get; }
		bool IsDiagram { get; }
		bool IsContainer { get; }
		bool IsLink { get; }
		int Count { get; }
		IPatternMetaProperty this[int index] { get; }
	}

	public partial interface IPatternMetaProperty
	{
		string Name { get; }
		string PersistentId { get; }
		bool IsSourceCodeProperty { get; }
		bool IsDefaultValue(string value);
		string GetPersistentValue(string value);
	}

	/// <summary>A model metaclass as the templets see it: its name, label, name in templet files, kind and properties.</summary>
	public partial class PatternMetaMetaclass : IPatternMetaMetaclass
	{
		private readonly ArrayList m_properties = new ArrayList();
		private readonly string m_metaclass, m_displayName, m_persistentId;
		private readonly bool m_diagram, m_container, m_link;

		public PatternMetaMetaclass(string metaclass, string displayName, string persistentId, bool diagram, bool container, bool link)
		{
			m_metaclass = metaclass; m_displayName = displayName; m_persistentId = persistentId;
			m_diagram = diagram; m_container = container; m_link = link;
		}

		public string Metaclass { get { return m_metaclass; } }
		public string DisplayName { get { return m_displayName; } }
		public string PersistentId { get { return m_persistentId; } }
		public bool IsDiagram { get { return m_diagram; } }
		public bool IsContainer { get { return m_container; } }
		public bool IsLink { get { return m_link; } }
		public int Count { get { return m_properties.Count; } }
		public IPatternMetaProperty this[int index] { get { return (IPatternMetaProperty)m_properties[index]; } }

		public void Add(IPatternMetaProperty property)
		{
			m_properties.Add(property);
		}
	}

	/// <summary>A property of a metaclass: model name, label, name in templet files, and whether it is written.</summary>
	public abstract partial class PatternMetaProperty : IPatternMetaProperty
	{
		private readonly string m_name, m_displayName, m_persistentId;
		private readonly bool m_flag;

		protected PatternMetaProperty(string name, string displayName, string persistentId, bool flag)
		{
			m_name = name; m_displayName = displayName; m_persistentId = persistentId; m_flag = flag;
		}

		public string Name { get { return m_name; } }
		public string DisplayName { get { return m_displayName; } }
		public string PersistentId { get { return m_persistentId; } }
		public bool Flag { get { return m_flag; } }
		public virtual bool IsSourceCodeProperty { get { return false; } }

		public virtual bool IsDefaultValue(string value)
		{
			return value == null || value.Length == 0;
		}

		public virtual string GetPersistentValue(string value)
		{
			return value;
		}
	}

	public partial class StringProperty : PatternMetaProperty
	{
		public StringProperty(string name, string displayName, string persistentId, bool flag) : base(name, displayName, persistentId, flag) { }
	}

	/// <summary>A flag, at its default unset or as a new element has it: false, but a property's or indexer's accessors, which it has both of.</summary>
	public partial class BooleanProperty : PatternMetaProperty
	{
		public BooleanProperty(string name, string displayName, string persistentId, bool flag) : base(name, displayName, persistentId, flag) { }

		public override bool IsDefaultValue(string value)
		{
			return base.IsDefaultValue(value) || "false".Equals(value, StringComparison.OrdinalIgnoreCase) && Name != "Getter" && Name != "Setter";
		}

		public override string GetPersistentValue(string value)
		{
			return value.ToLower();
		}
	}

	public partial class SourceCodeProperty : PatternMetaProperty
	{
		public SourceCodeProperty(string name, string displayName, string persistentId, bool flag) : base(name, displayName, persistentId, flag) { }

		public override bool IsSourceCodeProperty { get { return true; } }
	}
}
