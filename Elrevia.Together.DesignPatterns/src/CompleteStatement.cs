	/// <summary> 
	/// Provides syntax node assigned to the special expression "end". 
	/// </summary> 
  internal class CompleteStatement : StatementExecutor
	{
		public CompleteStatement(Statement objStatement):base(objStatement)
		{
		}
        protected internal override bool DoExecute()
        {
			// do nothing
			return true;
		}
    /// <summary>
    /// Always reports End, so the run stops after this statement.
    /// </summary>
    public override StepResult Next
		{
        get
        {
            return StepResult.End;
        }            
    }
  }
