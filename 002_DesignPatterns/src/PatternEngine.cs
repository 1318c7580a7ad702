using System;

/// <summary>
/// The engine that loads, compiles and runs templets. The templet compiler is not part of this
/// build, so each step refuses.
/// </summary>
internal class PatternEngine : IPatternEngine
{
	public IPatternContext CreateContext(string sUPID)
	{
		throw new NotSupportedException("The templet compiler is not part of this build.");
	}

	public bool Compile(IPatternContext objContext)
	{
		throw new NotSupportedException("The templet compiler is not part of this build.");
	}

	public bool Execute(IPatternContext objContext)
	{
		throw new NotSupportedException("The templet compiler is not part of this build.");
	}

	public IPatternContext CreateTemporaryContext(string sFileName)
	{
		throw new NotSupportedException("The templet compiler is not part of this build.");
	}
}
