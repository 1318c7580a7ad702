using System;
using System.Data;
using System.Collections;
using Starbase.CaliberRM.Interop;
using CaliberRmTgNet;

/// Wrapper class for a connection to CaliberRM server.
/// This defines convenience access to 'session' operations.
internal class CaliberClient
{
	/// <summary>
	/// The single instance is created when the type is initialized; the private constructor keeps
	/// it the only one.
	/// </summary>
	public static CaliberClient GetInstance()
	{
		return instance;
	}
	
	private Session session = null;
	private ICaliberSecurityManager securityManager = null;
    private RequirementTraceCache traceCache = new RequirementTraceCache();
    private IVendorIdFilter filter=null;

    private CaliberClient()
    {
    }

    public IVendorIdFilter Filter{get{return filter;} set{filter=value;}}

	/// <summary>Connect to a CaliberRM server.</summary>
	/// <param name="server">Server host name or IP.</param>
	/// <param name="id">User ID</param>
	/// <param name="pass">User password.</param>
	/// <exception cref="System.Exception">If login failed.</exception>
	public void Connect(String server, String id, string pass)
	{
		//make sure leftover connections are closed
		try
		{
		// A failed disconnect is only logged, so a new login still goes ahead after it.
		Disconnect();
		}
		catch(Exception ex)
		{
			ErrorLogger.LogError(this, "failed to disconnect from CaliberRM server", ex);
		}

        CaliberServerFactory serverFactory = new CaliberServerFactoryClass();
		CaliberServer caliberServer = serverFactory.Create(server);
		Logger.GetInstance().Debug(this, "created server obj, now connecting to server '" + server + "'...");
		// The session is assigned before the security manager is created because GetSession throws
		// while session is still null.
		session = caliberServer.login(id,pass);
        CaliberSecurityManagerFactory securityFactory = new CaliberSecurityManagerFactoryClass();
        securityManager = securityFactory.Create(GetSession());
		Logger.GetInstance().Debug(this, "connected to server '" + server + "'");
	}

	/// Whether the session is currently in connected state.
    public bool IsConnected()
	{
        return !(null == session);
	}

	/// Disconnect from server.
	public void Disconnect()
	{
		// The trace thread is stopped before logout, so it does not keep working against a session
		// that is about to be closed.
		traceCache.StopThread();

		if(null != session)
		{
			try{
				session.logout();
				Logger.GetInstance().Debug(this, "disconnected from server '" + Server + "'");
			}finally{
				session = null;
			}
		}
	}

	/// Clear cache from the CaliberRM Java client.
	public void ClearRequirementTreeCache()
	{
		CaliberObjectManager com = GetSession().getManager("com.starbase.caliber.RequirementTree");
		com.Cache.clear();
	}
		
	/// Clear cache from the CaliberRM Java client.
	public void ClearRequirementCache()
	{
		CaliberObjectManager com = GetSession().getManager("com.starbase.caliber.Requirement");
		com.Cache.clear();
	}

	public void ClearAllCaches()
	{
		// The trace thread is stopped before its cache is cleared so it cannot refill the cache
		// while clearing is under way.
		traceCache.StopThread();
		traceCache.ClearCache();
		ClearRequirementCache();
		ClearRequirementTreeCache();
		Logger.GetInstance().Debug(this, "cleared all caches");
	}
	
	public void CacheRequirementPair(String first, String second)
	{
        traceCache.StartTrace(first, second);
	}
	
	/// Server host name.
	public string Server
	{
		// Throws when not connected, because it goes through GetSession.
		get { return GetSession().CaliberServer.Host; }
	}
		
	/// Current CaliberRM user logged in with this session.
	public string CurrentUserId
	{
		get { return GetSession().CurrentUser.UserIDString; }
	}

	/// Get COM object corresponding to this session.
	public Session GetSession()
	{
		// Every server call goes through here, so all of them throw CacheException while
		// disconnected.
		if(null==session)
			throw new CacheException(StringResources.Instance().GetString("not_connected_to_caliberrm_server"));
		return session;
	}
    private static CaliberClient instance= new CaliberClient();

	public SettingsStore GetRequirementFields(RequirementId id, params string[] fields)
    {
        // Returns null when the requirement is on another server or cannot be read.
        if (!this.IsOnThisServer(id))
            return null;
        Requirement req = GetRequirement(id);
        if (req == null)
            return null;
        SettingsStore store = new SettingsStore();
        foreach (string field in fields)
        {
            if (field.Equals("ID"))
                store.Set(field, id.Id + "");
            else if (field.Equals("SERVER"))
                store.Set(field, Server);
            else if (field.Equals("Name"))
                store.Set(field, req.Name);
            else if (field.Equals("Desc"))
                store.Set(field, req.Description.Text);
            else if (field.Equals("TypeTag"))
                store.Set(field, req.RequirementType.Tag);
            else if (field.Equals("ProjectId"))
                store.Set(field, req.Project.ID.IDNumber + "");
            else if (field.Equals("ProjectName"))
                store.Set(field, req.Project.Name);
            else
                store.Set(field, (string)null);
        }
        return store;
    }

    public bool IsOnThisServer(RequirementId id)
    {
        // Checked first because Server goes through GetSession, which throws when not connected; a
        // disconnected client answers false instead.
        if (session == null)
            return false;
        // Host names are compared case-insensitively, so "HOST" and "host" count as the same
        // server.
        return id.Server.ToLower().Equals(Server.ToLower());
    }

    public RequirementTree GetRequirementTree(String project, string baseline)
    {
        Baseline found = FindBaseline(project, baseline);
        return (found != null) ? found.RequirementTree : null;
    }

    public IRequirement[] GetBaselineRequirements(String project, string baseline)
    {
        Baseline found = FindBaseline(project, baseline);
        // A missing project or baseline gives an empty array rather than null.
        if (found == null)
            return new Requirement[0];
        ArrayList list = new ArrayList();
        // Requirements are collected depth first, each parent before its children, so the result
        // holds the whole tree, not only the top level.
        this.CollectRequirements((IStCollection)found.Requirements, list);
        IRequirement[] result = new IRequirement[list.Count];
        int index = 0;
        foreach (IRequirement req in list)
            result[index++] = req;
        return result;
    }

	public Baseline FindBaseline(String project, string baseline)
	{
		Project proj = FindProject(project);
		if(null==proj)
		{
			Logger.GetInstance().Warning(this, "project " + project + " not found");
			return null;
		}
		Baseline found = FindBaselineInProject(proj, baseline);
		if(found==null)
		{
			Logger.GetInstance().Warning(this, "baseline " + baseline + " not found for project " + project);
			return null;			
		}
		return found;
	}

	public void ResolveProjectAndBaseline(ref String project, ref string baseline)
	{
		// Falls back to the first project, then to the named baseline or the first one. With no
		// projects both are set to null; with a project but no baselines only baseline is null.
		Project proj = FindProject(project); //project maybe null
        if (proj == null)
            proj = FirstProjectOrNull();
	
        Baseline found;
		if(null==proj)
			project=baseline=null;
		else
		{
            project=proj.Name;
			// A null or unknown baseline name finds nothing here and falls through to the first
			// baseline.
			found = FindBaselineInProject(proj, baseline); //this might be a new project
			if(found==null)
				found = GetFirstBaseline(proj);
            if (found == null)
                baseline = null;
            else
                baseline=found.Name;
		}
	}

	/// <summary>Create a new requirement.</summary>	
	/// <param name="id">Identifier of the requirement the new one is created from.</param>
	/// <param name="name">Name of the new requirement.</param>
	/// <param name="description">Description of the new requirement.</param>
	/// <exception cref="Exception">If failed for any reason.</exception>
	/// <returns>Information on the newly created CaliberRM requirement.</returns>
    public RequirementInfo CloneRequirement(RequirementId id, string name, string description)
    {
        Requirement source = CaliberClient.GetInstance().GetRequirement(id);

        if (source == null)
            throw new CacheException(StringResources.Instance().GetString("req_not_found") + id);

        RequirementFactory factory = new RequirementFactoryClass();
        // The clone is traced from the source requirement through SaveRequirement.
        Requirement created = factory.Create2(name, source, 0, CaliberClient.GetInstance().GetSession());

        return this.SaveRequirement(created, source, name, description);
    }

	/// <exception cref="Exception">If failed for any reason.</exception>
    public int GetRequirementTypeId(RequirementId id)
    {
        IRequirement req = this.GetRequirement(id);
        if (req == null)
            throw new CacheException(StringResources.Instance().GetString("req_not_found") + id);
        return req.RequirementType.RequirementTypeID.IDNumber;
    }

    /// <exception cref="Exception">If failed for any reason.</exception>
    public RequirementInfo CreateRequirement(string project, int typeId, string name, string description)
    {
        Project proj = FindProject(project);
        RequirementType type = this.FindRequirementType(typeId);
        if (type == null)
            throw new CacheException("Unknown requirement type " + typeId);
        RequirementFactory factory = new RequirementFactoryClass();
        Requirement created = factory.Create1(name, proj, type, 0, GetSession());
        return SaveRequirement(created, null, name, description);
    }

	/// Create a new trace between two CaliberRM requirements.
	/// <exception cref="Exception">If failed for any reason.</exception>	
    public void CreateTraceLink(IRequirement fromReq, IRequirement toReq, bool suspect)
    {
        TraceManager manager = GetSession().TraceManager;
        ITrace newTrace = manager.createTrace1(fromReq.ID, toReq.ID, suspect);
    }

	/// Create a new integration trace in CaliberRM corresponding to a vendor trace
	/// in the Together java code.
	/// <param name="id">Requirement id for the requirement object that traces to java object.</param>
	/// <param name="contextId">Vendor trace identifer [project, file name, level, line]</param>
	/// <exception cref="Exception">If failed for any reason.</exception>
    public void CreateIntegrationTrace(RequirementId id, string contextId)
    {
        IntegrationManager manager = GetSession().IntegrationManager;
        Requirement req = GetRequirement(id);
        if (req == null)
            throw new CacheException(StringResources.Instance().GetString("req_not_found") + id);
        ITrace newTrace = manager.createTrace2(req, true, "Elrevia.Together", contextId);

        // The new trace is added to the cache so a cached status includes it without another trip
        // to the server.
        traceCache.AddTrace(req.ID.IDNumber, newTrace.ID.IDNumber, new TraceSnapshot(newTrace.Suspect, contextId));
    }

	///<summary>Delete CaliberRM traces to a Together object.</summary>
	///<param name="id">CaliberRM requirement id.</param>
	///<param name="contextId">Context id to delete.</param>
	///<return>true if at least one trace was found and deleted.</return>
    public bool RemoveIntegrationTraces(RequirementId id, string contextId)
    {
        if (!this.IsOnThisServer(id))
            return false;
        bool deleted = false;
        TraceManager manager = GetSession().TraceManager;
        Requirement req = GetRequirement(id);
        if (req == null)
            return false;
        foreach (trace link in req.TracesTo)
        {
            // Links that are not Together traces, or that failed to read, are skipped before the
            // context id is compared.
            ReqTraceStatus status = this.GetTraceLinkStatus(link);
            if (status == ReqTraceStatus.NotTraced)
                continue;
            IntegrationObject obj = link.ToObject as IntegrationObject;
            if (obj == null || !obj.IntegrationContextID.Equals(contextId))
                continue;
            manager.deleteTrace(link);
            // The cache entry is dropped along with the server trace so a cached status does not
            // still show it.
            traceCache.RemoveTrace(req.ID.IDNumber, link.ID.IDNumber);
            deleted = true;
        }
        return deleted;
    }

	///<summary>Get trace status for a requirement.</summary>
    public ReqTraceStatus GetTraceStatus(RequirementId id)
    {
        // A cached entry is used first; a miss is computed from the server each time and is not
        // stored in the cache here.
        if (traceCache.IsCached(id.Id))
            return traceCache.GetTraceStatus(id.Id, filter);
        IRequirement req = GetRequirement(id);
        return (req == null) ? ReqTraceStatus.NotTraced : ComputeRequirementStatus(req);
    }

	///<summary>Get trace status for a requirement.</summary>
    public ReqTraceStatus GetTraceStatus(IRequirement req)
    {
        if (traceCache.IsCached(req.ID.IDNumber))
            return traceCache.GetTraceStatus(req.ID.IDNumber, filter);
        return ComputeRequirementStatus(req);
    }

    public static ReqTraceStatus ComputeTraceStatus(TraceSnapshot snapshot, IVendorIdFilter vendorFilter)
    {
        ReqTraceStatus status = ReqTraceStatus.NotTraced;
        // A vendor id that passes the filter, or no filter at all, gives TracedSuspect or Traced; one
        // rejected by the filter gives TracedSuspectOther or TracedOther. The suspect flag picks which of
        // each pair.
        if (vendorFilter==null || vendorFilter.Test(snapshot.VendorObjectId))
            status |= ((snapshot.Suspect) ? ReqTraceStatus.TracedSuspect : ReqTraceStatus.Traced);
        else
            status |= ((snapshot.Suspect) ? ReqTraceStatus.TracedSuspectOther : ReqTraceStatus.TracedOther);
        return status;
    }

	///<summary>Get trace status for a requirement by examining the CaliberRM traces.</summary>
    public ReqTraceStatus ComputeRequirementStatus(IRequirement req)
    {
        // Link statuses are ORed together, so a requirement with no Together links stays NotTraced
        // and one with several reports every state that occurs.
        ReqTraceStatus status = ReqTraceStatus.NotTraced;

        foreach (trace link in req.TracesTo)
        {
            ReqTraceStatus linkStatus = this.GetTraceLinkStatus(link);
            status |= linkStatus;
        }
        Logger.GetInstance().Debug(null, "req " + req.ID.IDNumber + " status=" + status);
        return status;
    }

	///<summary>Whether the given CaliberRM trace is for a vendor trace and its status.</summary>
    public ReqTraceStatus GetTraceLinkStatus(trace link)
    {
        ReqTraceStatus status = ReqTraceStatus.NotTraced;
        // Any failure while reading a link is logged and the link counts as NotTraced, so one bad
        // link does not stop a whole requirement's status.
        try
        {
            IntegrationObject obj = link.ToObject as IntegrationObject;
            if (IsTogetherObject(obj))
                status = ComputeTraceStatus(new TraceSnapshot(link.Suspect, obj.IntegrationContextID), filter);
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Error(null, "failed to get trace status for trace " + link.ID.IDNumber + ": " + ex.Message);
        }
        return status;
    }
	
	///<summary>Get a list of user names.</summary>
    public String[] GetUserNames()
    {
        ArrayList names = new ArrayList();
        foreach (IUser user in GetSession().Users)
            names.Add(user.Name);
        return (String[]) names.ToArray(typeof(String));
    }

	///<summary>Get a list of group names.</summary>
    public String[] GetGroupNames()
    {
        ArrayList names = new ArrayList();
        foreach (IGroup group in GetSession().Groups)
            names.Add(group.Name);
        return (String[]) names.ToArray(typeof(String));
    }

	///<summary>Get requirement responsibilities based on people.</summary>
    public String[] GetResponsibleUserNames(IRequirement req)
    {
        if (req.Responsibilities == null)
            return new String[0];
        ArrayList names = new ArrayList();
        // A user assigned through several groups appears once per assignment, so the result can
        // contain duplicates.
        foreach (IGroupMemberAssignment assignment in req.Responsibilities)
            foreach (IUser user in assignment.AssignedMembers)
                names.Add(user.Name);

        return (String[]) names.ToArray(typeof(String));
    }

	///<summary>Get requirement responsibilities based on groups.</summary>
    public String[] GetResponsibleGroupNames(IRequirement req)
    {
        if (req.Responsibilities == null)
            return new String[0];
        ArrayList names = new ArrayList();
        foreach (IGroupMemberAssignment assignment in req.Responsibilities)
            names.Add(assignment.Group.Name);

        return (String[]) names.ToArray(typeof(String));
    }

	///<summary>Get all statuses.</summary>
    public String[] GetRequirementStatusValues()
    {
        return GetListAttributeValues("Requirement Status");
    }

	///<summary>Get all priorities.</summary>
    public String[] GetRequirementPriorityValues()
    {
        return GetListAttributeValues("Requirement Priority");
    }
	
    private String[] GetListAttributeValues(string attributeName)
    {
        IAttribute attr = this.FindAttribute(attributeName);
        IUDAList list = attr as IUDAList;
        // A missing attribute throws in FindAttribute; one that exists but is not a list throws
        // here.
        if (list == null)
            throw new CacheException("Invalid attribute " + attributeName + ": not a list");
        ArrayList values = new ArrayList();
        foreach (IUDAListEntry entry in list.ListEntries)
            values.Add((string)entry.Object);
        return (String[]) values.ToArray(typeof(String));
    }
	
	///<summary>Get a list of project names.</summary>	
    public String[] GetProjectNames()
    {
        ArrayList names = new ArrayList();
        foreach (Project proj in GetSession().Projects)
            names.Add(((IProject)proj).Name);
        return (String[]) names.ToArray(typeof(String));
    }

	///<summary>Get a list of baseline names.</summary>
    public String[] GetBaselineNames(string project)
    {
        Project proj = FindProject(project);
        if (proj == null)
            return new String[0];
        ArrayList names = new ArrayList();
        foreach (Baseline baseline in proj.Baselines)
        {
            // Deleted baselines are left out of the names offered.
            if (baseline.TYPE_DELETED == baseline.Type)
                continue;
            names.Add(baseline.Name);
        }
        return (String[]) names.ToArray(typeof(String));
    }
	
	///<summary>Get a CaliberRM project with a given name or null if not found.</summary>
    public Project FindProject(string name)
    {
        foreach (Project proj in GetSession().Projects)
            if (proj.Name.Equals(name))
                return proj;
        return null;
    }
	
	///<summary>Get the first project.</summary>
	///<return>The first project or null if no projects.</return>
    public Project FirstProjectOrNull()
    {
        // Returns null when the session has no projects.
        return (GetSession().Projects.Count == 0) ? null : GetSession().Projects[0] as Project;
    }
	
	///<summary>Get a CaliberRM baseline with a given name or null if not found.</summary>
	public Baseline FindBaselineInProject(Project project, string name)
	{
		foreach (Baseline baseline in project.Baselines)
			if (baseline.Name.Equals(name))
				return baseline;
		return null;
	}
	
	///<summary>Get the first baseline for a project.</summary>
	///<return>The first baselines or null if the project doesn't have baseliens.</return>
	public Baseline GetFirstBaseline(Project project)
    {
        // Returns null when the project has no baselines.
        return (project.Baselines.Count == 0) ? null : project.Baselines[0] as Baseline;
    }

	///<summary>Get whether user is CaliberRM admin.</summary>
	///<return>true if user is admin for this session.</return>
    public bool IsUserAdministrator()
    {
        // The security manager reports denial by throwing, so any exception, denial or otherwise,
        // answers false.
        try
        {
            securityManager.checkUserIsAdministrator();
            return true;
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Warning(this, "checking whether user is admin: " + ex.Message);
            return false;
        }
    }

	/// Get whether security for a project is disabled.
	///<exception cref="System.Exception">If failed for any reason.</exception>
	///<return>true if security for a project is disabled.</return>
    public bool IsSecurityDisabled(string project)
    {
        Project proj = FindProject(project);
        // An unknown project is reported as security enabled.
        return (proj == null) ? false : proj.SecurityDisabled;
    }

	///<summary>Whether the user has read permission for a requirement.</summary>
    public bool CanReadRequirement(RequirementId id)
    {
        // A requirement on another server or one that cannot be read is reported as not readable
        // without asking the security manager.
        if (!this.IsOnThisServer(id))
            return false;
        IRequirement req = GetRequirement(id);
        if (req == null)
            return false;
        try
        {
            securityManager.checkReqReadPermission(req.RequirementID);
            return true;
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Warning(this, "checking read perm for req " + id.Id + ": " + ex.Message);
            return false;
        }
    }

	///<summary>Whether the user can create a new requirement in a project and of a type.</summary>
    public bool CanCreateRequirement(string project, int typeId)
    {
        // A missing project or type answers false, as does any exception from the permission
        // check.
        try
        {
            Project proj = FindProject(project);
            if (proj == null)
                return false;
            RequirementType type = FindRequirementType(typeId);
            if (type == null)
                return false;
            securityManager.checkReqCreatePermission(type.RequirementTypeID, proj.ProjectID);
            return true;
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Warning(this, "check create req perm: " + ex.Message);
            return false;
        }
    }
	
	///<summary>Whether the user can create a new integration trace.</summary>
    public bool CanModifyTrace(RequirementId id)
    {
        Requirement req = GetRequirement(id);
        if (req == null)
            return false;
        // Denial comes back as an exception and is turned into false.
        try
        {
            securityManager.checkReqModPermission2(req, 2000009); //E_CHANGE_EXTERNAL_TRACE_REQ
            return true;
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Warning(this, "check trace perm: " + ex.Message);
            return false;
        }
    }

    /// <summary>Whether the given CaliberRM integration object refers to a Together object.</summary>
    public static bool IsTogetherObject(IntegrationObject obj)
    {
        // An object counts as Together only when the integration name matches, the context id is
        // present and parses, and its tool id matches; a parse failure is logged and answers
        // false.
        if (obj == null)
            return false;
        if (!obj.IntegrationName.Equals("Elrevia.Together"))
            return false;

        string contextId = obj.IntegrationContextID;
        if (contextId == null)
            return false;

        TraceData data = null;
        try
        {
            data = VendorObjectIdPacker.ParseTraceString(contextId);
        }
        catch (System.Exception ex)
        {
            ErrorLogger.LogError(null, "failed to parse object id " + contextId, ex);
            return false;
        }
        return object.Equals(data.ToolId, "TogetherVS.NET");
    }
	
	/// Save a requirement.
    private RequirementInfo SaveRequirement(IRequirement req, IRequirement parent, string name, string description)
    {
        // A null description leaves the description untouched; an empty string is still set.
        if (description != null)
        {
            RequirementDescriptionFactory factory = new RequirementDescriptionFactoryClass();
            req.Description = (factory.Create(description));
        }
        // The requirement is saved before the trace from the parent is created; with no parent no
        // trace is created.
        req.save(StringResources.Instance().GetString("exported_from_together"));

        if (parent != null)
            CreateTraceLink(parent, req, false);
        return new RequirementInfo(Server, req.RequirementID.IDNumber, name);
    }
	
	///<summary>Get requirement type by id or null.</summary>
    private RequirementType FindRequirementType(int typeId)
    {
        foreach (RequirementType type in GetSession().RequirementTypes)
            if (type.RequirementTypeID.IDNumber == typeId)
                return type;
        return null;
    }
	
	///<summary>Gather all requirements recursively into an array list.</summary>
    private void CollectRequirements(IStCollection reqs, ArrayList result)
    {
        foreach (IRequirement req in reqs)
        {
            result.Add(req);
            if (req.ChildRequirements != null)
                CollectRequirements((IStCollection)req.ChildRequirements, result);
        }
    }
	
	///<summary>Get a CaliberRM attribute by name.</summary>
    private IAttribute FindAttribute(string name)
    {
        IAttribute found = null;
        foreach (IAttribute attr in GetSession().Attributes)
        {
            Logger.GetInstance().Debug(this, "checking attr " + attr.Name + ",id=" + attr.ID.IDNumber);
            if (object.Equals(attr.Name, name))
            {
                found = attr;
                break;
            }
        }
        // Throws instead of returning null, so callers always get an attribute back.
        if (found == null)
            throw new CacheException("Attribute " + name + " not found");
        return found;
    }

	///<summary>Get requirement object or null if not found.</summary>
    private Requirement GetRequirement(RequirementId id)
    {
        // Returns null both for a requirement on another server and for any fetch failure; the
        // failure is logged, not thrown.
        if (!this.IsOnThisServer(id))
            return null;
        Requirement req = null;
        try
        {
            req = GetSession().getRequirement(id.Id);
        }
        catch (System.Exception ex)
        {
            Logger.GetInstance().Error(this, "failed to get requirement " + id + " from server: " + ex.Message);
        }
        return req;
    }
}
