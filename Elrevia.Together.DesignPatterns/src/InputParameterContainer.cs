/// <summary>
/// Keeps input parameters in a ParameterMap under each parameter's Name, so they can be fetched by
/// position or by that name; a stored object that is not an IInputParameter comes back as null.
/// </summary>
internal class InputParameterContainer : IInputParameterContainer
{
	private ParameterMap m_objInputParameters = new ParameterMap();

	public InputParameterContainer() : base()
	{
	}

	public int InputParametersCount
	{
		get
		{
			return m_objInputParameters.GetCount();
		}
	}

	public IInputParameter getInputParameter( int nIndex )
	{
		return m_objInputParameters.Get( nIndex ) as IInputParameter;
	}

	public IInputParameter getInputParameter( string sName )
	{
		return m_objInputParameters.Get( sName ) as IInputParameter;
	}

	public void AddInputParameter( IInputParameter objParameter )
	{
		m_objInputParameters.Add(
			objParameter.Name, objParameter );			
	}
}
