/// <summary>
/// How serious an error found while applying a code pattern or template is.
/// </summary>
internal enum ErrorSeverity
{
	Error,
	Warning
}

/// <summary>
/// The step of applying a pattern at which an error was found.
/// </summary>
internal enum PatternErrorStage
{
	Load,
	Prepare,
	Check,
	Execute
}

/// <summary>
/// An error collected by a code pattern or template under "$out_errors".
/// </summary>
internal class PatternError
{
	private ErrorSeverity severity;
	private string upid;
	private string message;
	private string source;
	private string detail;
	private PatternErrorStage stage;

	public PatternError(ErrorSeverity severity, string upid, string message, string source, string detail)
		: this(severity, PatternErrorStage.Execute, upid, message, source, detail)
	{
	}

	public PatternError(ErrorSeverity severity, PatternErrorStage stage, string upid, string message, string source, string detail)
	{
		this.severity = severity;
		this.stage = stage;
		this.upid = upid;
		this.message = message;
		this.source = source;
		this.detail = detail;
	}

	public ErrorSeverity Severity { get { return severity; } }
	public string UPID { get { return upid; } }
	public string Message { get { return message; } }
	public string Source { get { return source; } }
	public string Detail { get { return detail; } }
	public PatternErrorStage Stage { get { return stage; } }
}

/// <summary>
/// Shows a code pattern's error as a pattern error.
/// </summary>
internal class PatternErrorAdapter : IPatternError
{
	private PatternError error;

	public PatternErrorAdapter(PatternError error)
	{
		this.error = error;
	}

	public string UPID { get { return error.UPID; } }
	public string Message { get { return error.Message; } }
	public string Source { get { return error.Source; } }
	public string Detail { get { return error.Detail; } }
	public PatternErrorStage Stage { get { return error.Stage; } }
}
