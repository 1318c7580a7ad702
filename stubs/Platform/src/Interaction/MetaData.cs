// Stands in for the platform's model metadata calls the interaction diagrams (DiagramInteraction) make: link
// kinds allowed to several kinds of destination, named one by one.
namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class MetaData
	{
		public void addOutgoing(string linkMetaclass, string destination1, string destination2)
		{
			addOutgoing(linkMetaclass, new string[] { destination1, destination2 });
		}

		public void addOutgoing(string linkMetaclass, string destination1, string destination2, string destination3)
		{
			addOutgoing(linkMetaclass, new string[] { destination1, destination2, destination3 });
		}
	}
}
