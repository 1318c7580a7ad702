/// <summary>
/// Base for the data that a design tree node holds; each subclass supplies its caption text.
/// </summary>
internal abstract class NodeData
{
    public abstract string GetCaption();
}
