using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// An input parameter of a pattern: its name, kind (1: text, 2: model element), the label and
/// description the user sees, its default value and validation; the value starts as the default.
/// </summary>
internal class InputParameterInfo : IInputParameter
{
	private string m_sName;
	private int m_nKind;
	private string m_sDisplayName;
	private string m_sDescription;
	private object m_objDefaultValue;
	private string m_sValidation;
	private object m_objValue;
	private bool m_bAssigned;
	private Entity[] m_arrEntities;

	public InputParameterInfo(string sName, int nKind, string sDisplayName, string sDescription, object objDefaultValue, string sValidation)
	{
		m_sName = sName;
		m_nKind = nKind;
		m_sDisplayName = sDisplayName;
		m_sDescription = sDescription;
		m_objDefaultValue = objDefaultValue;
		m_sValidation = sValidation;
		m_objValue = objDefaultValue;
	}

	public string Name { get { return m_sName; } }
	public int Kind { get { return m_nKind; } }
	public ValueKind Type { get { return m_nKind == 2 ? ValueKind.ModelElement : ValueKind.String; } }
	public string DisplayName { get { return m_sDisplayName; } }
	public string Description { get { return m_sDescription; } }
	public object DefaultValue { get { return m_objDefaultValue; } }

	public string Validation
	{
		get { return m_sValidation; }
		set { m_sValidation = value; }
	}

	public Entity[] Entities
	{
		get { return m_arrEntities; }
		set { m_arrEntities = value; }
	}

	public object Value
	{
		get { return m_objValue; }
		set { m_objValue = value; m_bAssigned = true; }
	}

	public bool IsAssigned { get { return m_bAssigned; } }
}
