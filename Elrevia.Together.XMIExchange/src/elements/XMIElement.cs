using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// An element of an XMI document: written on export, built into the model on import.
	/// </summary>
	public interface XMIElement
	{
		void writeXMI11Element();

		Entity createRwiElement(Entity parent);

		Entity setProperty(string name, string value);

		void setValue(string value);

		Entity getRwiElement();

		string getId();
	}
}
