	/// <summary> 
	/// Provides syntax node assigned to the special expression "else". 
	/// </summary> 
  internal class NoOpStatement : StatementExecutor
	{
		public NoOpStatement(Statement objStatement):base(objStatement)
		{
		}
        /// <summary>
        /// Runs as an empty step that always succeeds.
        /// </summary>
        protected internal override bool DoExecute()
        {
			// do nothing
			return true;
		}
	}
