namespace CaliberRmTgNet
{
	/// <summary>
	/// whether a requirement still exists
	/// </summary>
	public enum ReqLivingStatus
	{
		/// <summary>
		/// Numeric values are part of the contract; keep them stable.
		/// </summary>
		Dead = 0,
		Alive = 1,
	}
}
