/// <summary>
/// Text generator with only a parameterless constructor and no members of its own.
/// </summary>
internal class PlainBlockTextGenerator:TextGenerator
{
    public PlainBlockTextGenerator()
        {
        }
}
