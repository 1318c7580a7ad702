using System;

namespace CaliberRmTgNet
{
	/// <summary>
	/// how a requirement traces to objects
	/// </summary>
	[Flags]
	internal enum ReqTraceStatus
	{
		/// <summary>
		/// Values are distinct bits so statuses of several traces can be combined with OR.
		/// </summary>
		NotTraced = 0,
		Traced = 1,
		TracedSuspect = 2,
		TracedOther = 4,
		TracedSuspectOther = 8,
	}
}
