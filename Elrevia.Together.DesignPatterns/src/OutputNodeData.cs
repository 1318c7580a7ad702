/// <summary>
/// Named data for an output entry; its caption is the inherited Name.
/// </summary>
internal class OutputNodeData : NamedNodeData
{
	public OutputNodeData(string sName) : base(sName)
	{
	}

	public override string GetCaption()
	{
		return this.Name;
	}
}
