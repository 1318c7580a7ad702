using Elrevia.Together.ModelPerformers.Properties;

/// <summary>
/// Adds nothing; all delegate properties use the shared delegate handling.
/// </summary>
internal class PlainDelegatePropertyPerformer : DelegatePropertyPerformer 
{
} // End of internal class PlainDelegatePropertyPerformer.
