namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// XMINames under the short names the attribute writer uses.
	/// </summary>
	public class XMIHeader : XMINames
	{
		public const string UML = NAMESPACE_UML;
		public const string FOUNDATION = "Foundation";
		public const string OWNER_SCOPE = OWNERSCOPE;
		public const string MULTIPLICITY = STRUCTURALFEATURE_MULTIPLICITY;
		public const string DATATYPE = "DataType";
		public const string STRUCTURAL_FEATURETYPE = STRUCTURALFEATURE_TYPE;
	}
}
