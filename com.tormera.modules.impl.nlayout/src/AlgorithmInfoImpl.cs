namespace com.tormera.modules.impl.nlayout
{
	public partial class AlgorithmInfoImpl
	{
		/// <summary>
		/// Reads the service's "layouttype" and "layoutquality" lists: the n-th quality belongs to
		/// the n-th diagram type name. Names that are no diagram type are left out.
		/// </summary>
		private void initQualityData()
		{
			quality = new java.util.HashMap();
			if (service_Renamed_Field == null)
			{
				return;
			}
			string types = service_Renamed_Field.getPropertyValue(Keys.AS_LAYTOU_TYPE_PN);
			string qualities = service_Renamed_Field.getPropertyValue(Keys.AS_LAYTOU_QUALITY_PN);
			if (types == null || qualities == null)
			{
				return;
			}
			string[] typeNames = types.Split(new string[] { Keys.AS_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);
			string[] typeQualities = qualities.Split(new string[] { Keys.AS_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < typeNames.Length && i < typeQualities.Length; i++)
			{
				com.tormera.modules.nlayout.uml.DiagramType diagramType = com.tormera.modules.nlayout.uml.DiagramType.getDiagramType(com.tormera.modules.nlayout.uml.DiagramType.getTypeForName(typeNames[i]));
				if (diagramType != null && !diagramType.isWrong())
				{
					quality.put(diagramType, new java.lang.Byte(sbyte.Parse(typeQualities[i])));
				}
			}
		}
	}
}
