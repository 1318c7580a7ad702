/// <summary>
/// Package visible class that holds a Language string <br>
/// together with the text it is displayed with <br>
/// </summary>
internal class LanguageItem
{
	private string text;
	private string language;

	internal LanguageItem( string text, string language )
	{
		this.text = text;
		this.language = language;
	}

	public override string ToString()
	{
		return text;
	}

	internal string Language()
	{
		return language;
	}
}
