/*
 * After any property change, refreshes messages for the element as an entity; a non-entity element
 * is passed as null.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class PostPropertyRefreshPerformer : BasicPostPropertyPerformer
{
	protected override void PostSetValue(Element element, string propName, string newValue, string oldValue)
	{
		MethodSignatureRegex.UpdateMessagesForObject(element as Entity);
	}
}
