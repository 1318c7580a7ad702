namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
    public abstract partial class PatternImpl
    {
        //Error found at a given stage (2: check, 3: execute).
        internal void AddError(int stage, string msg, string param)
        {
            errors.Add(new PatternError(ErrorSeverity.Error, (PatternErrorStage)stage, UPID, msg, GetType().FullName, param));
        }
    }
}
