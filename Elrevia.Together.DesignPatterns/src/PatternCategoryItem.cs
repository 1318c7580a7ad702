using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

/// <summary>
/// Package visible class that holds a PatternCategory <br>
/// together with the text it is displayed with <br>
/// </summary>
internal class PatternCategoryItem
{
  private string text;
  private PatternCategory category;

  internal PatternCategoryItem( string text, PatternCategory category )
  {
    this.text = text;
    this.category = category;
  }

  public override string ToString()
  {
    return text;
  }

  internal PatternCategory Category()
  {
    return category;
  }
}
