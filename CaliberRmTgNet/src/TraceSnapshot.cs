using System;
using Starbase.CaliberRM.Interop;

/// <summary>
/// class Trace - holds trace info
/// </summary>
	class TraceSnapshot // Trace
{
	// constructor
	public TraceSnapshot(bool Suspect, string VendorObjectId)
	{
		suspect = Suspect;
		vendorObjectId = VendorObjectId;
	}

	#region fields
	private bool suspect = false;
	private string vendorObjectId = null;
	#endregion

	#region properties

	/// <summary>
	/// whetehr the trace is suspected
	/// </summary>
	public bool Suspect { get { return suspect; } }

	/// <summary>
	/// the packed UIN, Id and name
	/// </summary>
	public string VendorObjectId { get { return vendorObjectId; } }

	#endregion

	#region equals
	public override bool Equals(object o)
	{
		if (null == o || !(o is TraceSnapshot))
			return false;

		TraceSnapshot t = o as TraceSnapshot;
		// Equality needs both the suspect flag and the packed id to match, so the same object
		// traced once as suspect and once not counts as two different snapshots.
		return (Suspect == t.Suspect) && (Object.Equals(vendorObjectId,t.VendorObjectId));
	}
	
	public override int GetHashCode()
	{
		// Null id hashes as 0; both fields use the same weight 37, consistent with Equals
		// comparing the same two fields.
		return 17 +
			37 * (suspect ? 1 : 0) +
			37 * (null == vendorObjectId ? 0 : vendorObjectId.GetHashCode())
			;
	}
	#endregion
}
