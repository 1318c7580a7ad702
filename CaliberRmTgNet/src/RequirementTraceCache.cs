using System;
using System.Collections;
using System.Threading;
using Starbase.CaliberRM.Interop;
using CaliberRmTgNet;

/// <summary>
/// represents req trace cache
/// </summary>
	class RequirementTraceCache
{
	public RequirementTraceCache()
	{
		traceMap = new Hashtable();
		thread = null;
		stopRequested = false;
		reqProject = reqFolder = null;
	}

	#region methods - must be called from user thread

	/// <summary>
	/// add an req-class trace to cache 
	/// </summary>
	/// <remarks>
	/// must be called from user thread
	/// </remarks>
	public void AddTrace(
		int ReqId,
		int ClassMcmId,
		TraceSnapshot Trace)
	{
		// Locks on this because the cache thread fills traceMap concurrently; the same monitor
		// guards stopRequested.
		lock (this)
		{
			// make sure the map for ReqId exists
			Hashtable clsMap = (Hashtable)traceMap[ReqId];
			if (null == clsMap)
				traceMap[ReqId] = clsMap = new Hashtable();

			// insert the trace
			clsMap[ClassMcmId] = Trace;
		}
	}
	/// <summary>
	/// get a req-class trace from cache 
	/// </summary>
	/// <remarks>
	/// must be called from user thread
	/// </remarks>
	public TraceSnapshot GetTrace(
		int ReqId,
		int ClassMcmId
		)
	{
		lock (this)
		{
			Hashtable clsMap = (Hashtable)traceMap[ReqId];
			if (null == clsMap)
				return null;

			// Missing class id yields null from the Hashtable indexer, same as a missing req.
			return (TraceSnapshot)clsMap[ClassMcmId];
		}
	}

	/// <summary>
	/// remove req-class trace from cache 
	/// </summary>
	/// <remarks>
	/// must be called from user thread
	/// </remarks>
	public bool RemoveTrace(int ReqId, int ClassMcmId)
	{
		lock (this)
		{
			// locate class map
			Hashtable clsMap = (Hashtable)traceMap[ReqId];
			if (null == clsMap)
				return false;
			// remove class from map if it's there, return false if not
			if (!clsMap.Contains(ClassMcmId))
				return false;
			clsMap.Remove(ClassMcmId);
			return true;
		}
	}

	/// <summary>
	/// clear the cache
	/// </summary>
	public void ClearCache()
	{
		// Refuses while the thread runs because the thread writes traceMap; the clear itself takes
		// no lock, so it relies on the thread being finished.
		if (IsThreadAlive())
			throw new CacheException(
				"Cannot clear cache, stop cache thread first");
		traceMap.Clear();
	}

	/// <summary>
	/// get req trace status
	/// </summary>
	/// <param name="ReqId">the req Id</param>
	/// <param name="Filter">the vendor object id filter</param>
	/// <returns>whether and how the req traces to the filtered objects</returns>
	public ReqTraceStatus GetTraceStatus(int ReqId, IVendorIdFilter Filter)
	{
		lock (this)
		{
			// locate req map, return not found if none
			Hashtable clsMap = (Hashtable)traceMap[ReqId];
			if (null == clsMap)
				return ReqTraceStatus.NotTraced;

			// Statuses are flags, so each trace's result is ORed in; a req with an empty map stays
			// NotTraced.
			ReqTraceStatus res = ReqTraceStatus.NotTraced;
			foreach (TraceSnapshot trace in clsMap.Values)
				res |= CaliberClient.ComputeTraceStatus(trace,Filter);
			return res;
		}
	}

	#endregion

	#region start/stop

	/// <summary>
	/// start the cache maintenance thread
	/// </summary>
	public void StartTrace(string ReqProj, string ReqFolder)
	{
		// stop thread if already running
		StopThread();

		// check all reqs and all their traces
		stopRequested = false;
		// Cleared only after StopThread has joined, so no stale writes from the old thread land in
		// the new map.
		traceMap.Clear();
		reqProject = ReqProj;
		reqFolder = ReqFolder;
		thread = new Thread(new ThreadStart(_start));
		thread.Start();
	}

	/// <summary>
	/// stop the cache maintenance thread
	/// </summary>
	public void StopThread()
	{
		if (null == thread)
			return;

		lock (this)
		{
			stopRequested = true;
		}

		// Join waits for the loop to notice stopRequested at the next req, so stopping can take as
		// long as one req's traces.
		thread.Join();
		thread = null;
		Logger.GetInstance().Debug(
			this,"stopped trace cache thread");
	}

	/// <summary>
	/// whether the req has been cached yet or not
	/// </summary>
	public bool IsCached(int ReqId)
	{
		// Without a started thread nothing is cached, even if AddTrace put entries in the map.
		if (null == thread)
			return false;

		lock (this)
		{
			// True once the thread has visited the req, even when its stored map is null because
			// it had no UML traces.
			return traceMap.Contains(ReqId);
		}
	}

	/// <summary>
	/// whether the thread has finished checking or not
	/// </summary>
	public bool IsThreadAlive()
	{
		return null != thread && thread.IsAlive;
	}
	#endregion

	#region thread

	/// <summary>
	/// start caching thread
	/// </summary>
	private void _start()
	{
		// retrieve all reqs in project, 
		IRequirement[] reqs = CaliberClient.GetInstance().GetBaselineRequirements(
			reqProject,reqFolder);

		Logger log = Logger.GetInstance();
		log.Debug(this, 
			"checking " + reqs.Length + " req(s) for " + 
			reqProject + "/" + reqFolder);

		// main loop - for each req check it's traces
		int cTotalTraces = 0;
		for (int iReq=0; iReq<reqs.Length; ++iReq)
		{
			// quit if asked to stop
			lock (this)
			{
				// Checked once per req under the lock, so a stop request ends the scan between
				// reqs, never mid-req.
				if (stopRequested)
					break;
			}

			// load all the iRequirements's class traces into a map
			// and squash any duplicates that may be there
			Hashtable traces = null;
			
			foreach (trace cvTrc in reqs[iReq].TracesTo)
			{
				// skip non UML traces
				IntegrationObject obj = cvTrc.ToObject 
					as IntegrationObject;
				if (!CaliberClient.IsTogetherObject(obj))
					continue;

				// insert trace
				if (null == traces)
					traces = new Hashtable();
				// Keyed by trace id, so a repeated trace id overwrites the earlier snapshot; this
				// squashes duplicates.
				traces[cvTrc.ID.IDNumber] = new TraceSnapshot(
					cvTrc.Suspect,
					obj.IntegrationContextID);
				++cTotalTraces;
				Logger.GetInstance().Debug(this,"added trace " + 
					cvTrc.ID.IDNumber +
					" from req " +
					reqs[iReq].ID.IDNumber +
					", objid=" + obj.IntegrationContextID);
			}

			// insert req traces map into res
			lock (this)
			{
				// A req with no UML traces stores null, which lookups treat the same as absent,
				// while IsCached still reports it.
				traceMap[reqs[iReq].ID.IDNumber] = traces;
			}			
		}

		Logger.GetInstance().Debug(this,"found " + cTotalTraces + " trace(s)");
	}
	#endregion

	#region fields
	private Hashtable traceMap;
	private Thread thread = null;
	private bool stopRequested;
	private string reqProject;
	private string reqFolder;
	#endregion
}
