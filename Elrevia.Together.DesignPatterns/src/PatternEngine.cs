/// <summary>
/// The engine that loads, compiles and runs templets.
/// </summary>
internal class PatternEngine : IPatternEngine
{
	/// <summary>
	/// A context for the registered templet; a UPID the registry does not know gives a context
	/// that is not loaded.
	/// </summary>
	public IPatternContext CreateContext(string sUPID)
	{
		IRegistryItem objItem = PatternRegistry.GetRegistry().FindItem(sUPID);
		return new CompileContext(sUPID, objItem == null ? null : objItem.Path);
	}

	public bool Compile(IPatternContext objContext)
	{
		return objContext.IsLoaded && ((CompileContext)objContext).Compile();
	}

	public bool Execute(IPatternContext objContext)
	{
		return objContext.IsCompiled && ((CompileContext)objContext).Execute();
	}

	public IPatternContext CreateTemporaryContext(string sFileName)
	{
		return new CompileContext(null, sFileName);
	}
}
