using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;

namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Collects the data types that attributes, parameters and return values refer to; each type is
	/// written once, as a UML:DataType under the model ID that its references use.
	/// </summary>
	public class DataTypeCollector : XMIElementCollector
	{
		private java.util.Hashtable myIds = new java.util.Hashtable();

		public DataTypeCollector(XMLWriter writer) : base(true)
		{
			myWriter = writer;
		}

		public virtual string addDataType(Entity dataType)
		{
			if (dataType == null)
			{
				return null;
			}
			string id = XMI11Export.getModelID(dataType);
			if (!myIds.containsKey(id))
			{
				myIds.put(id, dataType);
				addXMIElement(new XMIDataType(myWriter, dataType));
			}
			return id;
		}

		public virtual string addDataType(string dataTypeName)
		{
			if (dataTypeName == null || dataTypeName.Length == 0)
			{
				return null;
			}
			string id = XMI11Export.getModelID(dataTypeName);
			if (!myIds.containsKey(id))
			{
				myIds.put(id, dataTypeName);
				addXMIElement(new XMIDataType(myWriter, dataTypeName));
			}
			return id;
		}
	}
}
