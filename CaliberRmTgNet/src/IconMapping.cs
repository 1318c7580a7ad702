/*
 * Read-only pair of a resource key and the icon id chosen when that key matches best.
 */
using Elrevia.Together.OpenAPI3.Resources;

	class IconMapping
{
	public IconMapping(ResourceKey Key, string IconId)
	{
		key = Key;
		iconId = IconId;
	}

	public ResourceKey Key
	{
		get { return key; }
	}

	public string IconId
	{
		get { return iconId; }
	}

	private ResourceKey key;
	private string iconId;
}
