/*
 * Holds a value belonging to a TemplateValue owner together with a source string. Each public
 * accessor forwards to a protected Do method that subclasses implement. The owner's log is exposed
 * as the compile context.
 */
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Registry;

internal abstract partial class ParameterValue
{
	private TemplateValue m_owner;
	private string m_source;
	
	protected ParameterValue(TemplateValue objOwner, string sSource)
	{
		m_owner = objOwner;
		m_source = sSource;
	}
	
    /// <summary>
	/// Return the source of this value.
	/// </summary>
	/// <returns>the source of this value.</returns>
	public string GetSource()
	{
		return m_source;
	}

	public object GetValue()
	{
		return DoGetValue();
	}

	public void SetValue(object objValue)
	{
		DoSetValue(objValue);
	}

	public object[] GetValues()
	{
		return DoGetValues();
	}

	public ValueKind GetValueType()
	{
		return DoGetValueType();
	}

	public bool IsReadOnly()
	{
		return DoIsReadOnly();
	}
	
	public bool CanSetValue(object objValue)
	{
		return DoCanSetValue(objValue);
	}

	/// <summary>
	/// Returns the owner's log, typed as a CompileContext.
	/// </summary>
	internal CompileContext GetModel()
	{
		return m_owner.GetLog();
	}

	internal TemplateValue GetOwner()
	{
		return m_owner;
	}

	protected abstract object DoGetValue();
	
	protected abstract object[] DoGetValues();
	
	protected abstract void DoSetValue(object objValue);

	protected abstract bool DoCanSetValue(object objValue);

	protected abstract bool DoIsReadOnly();

}
