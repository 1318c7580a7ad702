// Stands in for the requirements server and its client interop (Starbase.CaliberRM.Interop):
// an in-memory server loaded from an XML file the user names (environment variable CALIBERRM_DATA,
// or CaliberServerFactoryClass.DataFile). Only the types and members the requirements plug-in calls.
// Server errors are thrown with the server's exception class name in the message, as callers expect.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Starbase.CaliberRM.Interop
{
	public interface ICaliberObjectID { int IDNumber { get; } }

	public class CaliberObjectID : ICaliberObjectID
	{
		public CaliberObjectID(int id) { IDNumber = id; }
		public int IDNumber { get; private set; }
	}

	public interface IStCollection : IEnumerable
	{
		int Count { get; }
		object this[int index] { get; }
	}

	public class StCollection : IStCollection
	{
		private readonly ArrayList m_items = new ArrayList();
		public StCollection() { }
		public StCollection(IEnumerable items) { foreach (object o in items) m_items.Add(o); }
		public int Count { get { return m_items.Count; } }
		public object this[int index] { get { return m_items[index]; } }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
		internal void Add(object o) { m_items.Add(o); }
		internal void Remove(object o) { m_items.Remove(o); }
	}

	public interface IUser { string UserIDString { get; } string Name { get; } }
	public interface IGroup { string Name { get; } }
	public interface IGroupMemberAssignment { IGroup Group { get; } IStCollection AssignedMembers { get; } }
	public interface IAttribute { string Name { get; } ICaliberObjectID ID { get; } }
	public interface IUDAListEntry { object Object { get; } }
	public interface IUDAList : IAttribute { IStCollection ListEntries { get; } }
	public interface IUDAListValue { object SelectedValue { get; } }
	public interface IProject { string Name { get; } }
	public interface ITrace { ICaliberObjectID ID { get; } bool Suspect { get; } object FromObject { get; } object ToObject { get; } }

	public interface IRequirement
	{
		ICaliberObjectID ID { get; }
		ICaliberObjectID RequirementID { get; }
		string Name { get; }
		RequirementDescription Description { get; set; }
		RequirementType RequirementType { get; }
		Project Project { get; }
		IStCollection TracesTo { get; }
		IStCollection Responsibilities { get; }
		IStCollection ChildRequirements { get; }
		object Owner { get; }
		object Status { get; }
		object Priority { get; }
		void save(string comment);
	}

	public class User : IUser
	{
		internal string Password;
		internal bool Administrator;
		internal bool ReadOnly;
		public string UserIDString { get; internal set; }
		public string Name { get; internal set; }
	}

	public class Group : IGroup
	{
		internal readonly ArrayList Members = new ArrayList();
		public string Name { get; internal set; }
	}

	public class GroupMemberAssignment : IGroupMemberAssignment
	{
		public IGroup Group { get; internal set; }
		public IStCollection AssignedMembers { get; internal set; }
	}

	public class UDAListEntry : IUDAListEntry { public object Object { get; internal set; } }

	public class UDAList : IUDAList
	{
		public string Name { get; internal set; }
		public ICaliberObjectID ID { get; internal set; }
		public IStCollection ListEntries { get; internal set; }
	}

	public class UDAListValue : IUDAListValue { public object SelectedValue { get; internal set; } }

	public class RequirementDescription { public string Text { get; set; } }

	public class RequirementType
	{
		public string Tag { get; internal set; }
		public string Name { get; internal set; }
		public ICaliberObjectID RequirementTypeID { get; internal set; }
	}

	public class IntegrationObject
	{
		public string IntegrationName { get; internal set; }
		public string IntegrationContextID { get; internal set; }
	}

	public class trace : ITrace
	{
		public ICaliberObjectID ID { get; internal set; }
		public bool Suspect { get; internal set; }
		public object FromObject { get; internal set; }
		public object ToObject { get; internal set; }
	}

	public class Requirement : IRequirement
	{
		internal CaliberServer Server;
		internal Requirement Parent;
		internal readonly StCollection Children = new StCollection();
		internal readonly StCollection Traces = new StCollection();
		internal bool Saved;
		public ICaliberObjectID ID { get; internal set; }
		public ICaliberObjectID RequirementID { get { return ID; } }
		public string Name { get; internal set; }
		public RequirementDescription Description { get; set; }
		public RequirementType RequirementType { get; internal set; }
		public Project Project { get; internal set; }
		public IStCollection TracesTo { get { lock (Server) return new StCollection(Traces); } }
		public IStCollection Responsibilities { get; internal set; }
		public IStCollection ChildRequirements { get { lock (Server) return new StCollection(Children); } }
		public object Owner { get; internal set; }
		public object Status { get; internal set; }
		public object Priority { get; internal set; }

		/// <summary>Stores the requirement on the server; a new one joins its project (or parent).</summary>
		public void save(string comment)
		{
			lock (Server)
			{
				if (Saved)
					return;
				Saved = true;
				Server.Requirements[ID.IDNumber] = this;
				if (Parent != null)
					Parent.Children.Add(this);
				else
					Project.TopRequirements.Add(this);
			}
		}
	}

	public class Project : IProject
	{
		internal readonly StCollection TopRequirements = new StCollection();
		public string Name { get; internal set; }
		public ICaliberObjectID ID { get; internal set; }
		public ICaliberObjectID ProjectID { get { return ID; } }
		public bool SecurityDisabled { get; internal set; }
		public IStCollection Baselines { get; internal set; }
	}

	public class Baseline
	{
		public readonly int TYPE_DELETED = 2;
		public string Name { get; internal set; }
		public int Type { get; internal set; }
		internal Project Project;
		public IStCollection Requirements { get { return new StCollection(Project.TopRequirements); } }
		public RequirementTree RequirementTree { get { return new RequirementTree(this); } }
	}

	/// <summary>The baseline's tree: the project, its requirement types, their requirements and children.</summary>
	public class RequirementTree
	{
		public RequirementTree(Baseline baseline)
		{
			Project project = baseline.Project;
			Root = new RequirementTreeNode(project.ID, project.Name) { ProjectNode = true };
			Hashtable byType = new Hashtable();
			foreach (Requirement req in project.TopRequirements)
			{
				RequirementTreeNode typeNode = (RequirementTreeNode)byType[req.RequirementType];
				if (typeNode == null)
				{
					typeNode = new RequirementTreeNode(req.RequirementType.RequirementTypeID, req.RequirementType.Name) { RequirementTypeNode = true, RequirementTypeTag = req.RequirementType.Tag };
					byType[req.RequirementType] = typeNode;
					Root.Children.Add(typeNode);
				}
				typeNode.Children.Add(RequirementTreeNode.Of(req));
			}
		}

		public RequirementTreeNode Root { get; private set; }
	}

	public class RequirementTreeNode
	{
		internal RequirementTreeNode(ICaliberObjectID id, string name)
		{
			AssociatedObjectID = id;
			Name = name;
			Children = new StCollection();
		}

		internal static RequirementTreeNode Of(Requirement req)
		{
			RequirementTreeNode node = new RequirementTreeNode(req.ID, req.Name) { RequirementNode = true, RequirementTypeTag = req.RequirementType.Tag };
			foreach (Requirement child in req.Children)
				node.Children.Add(Of(child));
			return node;
		}

		public object AssociatedObjectID { get; private set; }
		public string Name { get; private set; }
		public bool ProjectNode { get; internal set; }
		public bool RequirementTypeNode { get; internal set; }
		public bool RequirementNode { get; internal set; }
		public string RequirementTypeTag { get; internal set; }
		public StCollection Children { get; private set; }
	}

	public interface ICache { void clear(); }

	public class CaliberObjectManager
	{
		/// <summary>
		/// Clearing does nothing here, and each read of Cache gives a new object, because the stub
		/// keeps no cache; the client's real cache clear drops the objects it has fetched from the
		/// server.
		/// </summary>
		private class ObjectCache : ICache { public void clear() { } }
		public ICache Cache { get { return new ObjectCache(); } }
	}

	public class TraceManager
	{
		internal Session Session;

		public ITrace createTrace1(ICaliberObjectID from, ICaliberObjectID to, bool suspect)
		{
			Requirement fromReq = Session.getRequirement(from.IDNumber);
			Requirement toReq = Session.getRequirement(to.IDNumber);
			return Session.Server.AddTrace(fromReq, toReq, suspect);
		}

		public void deleteTrace(trace link)
		{
			lock (Session.Server)
				((Requirement)link.FromObject).Traces.Remove(link);
		}
	}

	public class IntegrationManager
	{
		internal Session Session;

		public ITrace createTrace2(Requirement req, bool suspectFrom, string integrationName, string contextId)
		{
			IntegrationObject obj = new IntegrationObject { IntegrationName = integrationName, IntegrationContextID = contextId };
			return Session.Server.AddTrace(req, obj, false);
		}
	}

	public class Session
	{
		internal CaliberServer Server;
		private bool m_open = true;

		public CaliberServer CaliberServer { get { return Server; } }
		public User CurrentUser { get; internal set; }
		public TraceManager TraceManager { get { return new TraceManager { Session = Open() }; } }
		public IntegrationManager IntegrationManager { get { return new IntegrationManager { Session = Open() }; } }
		public IStCollection Users { get { return new StCollection(Open().Server.Users.Values); } }
		public IStCollection Groups { get { return new StCollection(Open().Server.Groups); } }
		public IStCollection Attributes { get { return new StCollection(Open().Server.Attributes); } }
		public IStCollection Projects { get { return new StCollection(Open().Server.Projects); } }
		public IStCollection RequirementTypes { get { return new StCollection(Open().Server.Types); } }

		/// <summary>
		/// The name is ignored, and every call gives a new object manager; the real session returns
		/// the manager registered under that name.
		/// </summary>
		public CaliberObjectManager getManager(string name) { Open(); return new CaliberObjectManager(); }

		public Requirement getRequirement(int id)
		{
			Requirement req = (Requirement)Open().Server.Requirements[id];
			if (req == null)
				throw new Exception("com.starbase.caliber.server.RemoteServerException: no requirement " + id);
			return req;
		}

		public void logout() { m_open = false; }

		private Session Open()
		{
			if (!m_open)
				throw new Exception("com.starbase.caliber.server.RemoteServerException: session closed");
			return this;
		}
	}

	public class CaliberServer
	{
		internal readonly Hashtable Users = new Hashtable();
		internal readonly ArrayList Groups = new ArrayList();
		internal readonly ArrayList Attributes = new ArrayList();
		internal readonly ArrayList Projects = new ArrayList();
		internal readonly ArrayList Types = new ArrayList();
		internal readonly Hashtable Requirements = new Hashtable();
		private int m_nextId = 1;

		public string Host { get; internal set; }

		public Session login(string id, string password)
		{
			User user = (User)Users[id];
			if (user == null || user.Password != password)
				throw new Exception("com.starbase.caliber.server.InvalidLoginException: " + id);
			return new Session { Server = this, CurrentUser = user };
		}

		internal int NextId()
		{
			lock (this)
			{
				while (Requirements.ContainsKey(m_nextId))
					m_nextId++;
				return m_nextId++;
			}
		}

		internal trace AddTrace(Requirement from, object to, bool suspect)
		{
			lock (this)
			{
				trace link = new trace { ID = new CaliberObjectID(NextTraceId++), FromObject = from, ToObject = to, Suspect = suspect };
				from.Traces.Add(link);
				return link;
			}
		}

		private int NextTraceId = 1;

		internal static CaliberServer Load(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlElement root = doc.DocumentElement;
			CaliberServer server = new CaliberServer { Host = root.GetAttribute("host") };
			foreach (XmlElement e in root.SelectNodes("user"))
				server.Users[e.GetAttribute("id")] = new User { UserIDString = e.GetAttribute("id"), Name = e.GetAttribute("name"), Password = e.GetAttribute("password"), Administrator = e.GetAttribute("admin") == "true", ReadOnly = e.GetAttribute("readonly") == "true" };
			foreach (XmlElement e in root.SelectNodes("group"))
			{
				Group group = new Group { Name = e.GetAttribute("name") };
				foreach (string member in Split(e.GetAttribute("members")))
					group.Members.Add(server.Users[member]);
				server.Groups.Add(group);
			}
			int attrId = 1;
			foreach (XmlElement e in root.SelectNodes("attribute"))
			{
				StCollection entries = new StCollection();
				foreach (string value in Split(e.GetAttribute("values")))
					entries.Add(new UDAListEntry { Object = value });
				server.Attributes.Add(new UDAList { Name = e.GetAttribute("name"), ID = new CaliberObjectID(attrId++), ListEntries = entries });
			}
			foreach (XmlElement e in root.SelectNodes("type"))
				server.Types.Add(new RequirementType { Tag = e.GetAttribute("tag"), Name = e.GetAttribute("name"), RequirementTypeID = new CaliberObjectID(int.Parse(e.GetAttribute("id"))) });
			foreach (XmlElement e in root.SelectNodes("project"))
			{
				Project project = new Project { Name = e.GetAttribute("name"), ID = new CaliberObjectID(int.Parse(e.GetAttribute("id"))), SecurityDisabled = e.GetAttribute("security") == "disabled" };
				StCollection baselines = new StCollection();
				foreach (XmlElement b in e.SelectNodes("baseline"))
					baselines.Add(new Baseline { Name = b.GetAttribute("name"), Type = b.GetAttribute("deleted") == "true" ? 2 : 0, Project = project });
				project.Baselines = baselines;
				server.Projects.Add(project);
				foreach (XmlElement r in e.SelectNodes("requirement"))
					server.LoadRequirement(r, project, null);
			}
			return server;
		}

		private void LoadRequirement(XmlElement e, Project project, Requirement parent)
		{
			Requirement req = new Requirement { Server = this, Parent = parent, Project = project, ID = new CaliberObjectID(int.Parse(e.GetAttribute("id"))), Name = e.GetAttribute("name") };
			foreach (RequirementType type in Types)
				if (type.RequirementTypeID.IDNumber == int.Parse(e.GetAttribute("type")))
					req.RequirementType = type;
			XmlNode desc = e.SelectSingleNode("description");
			req.Description = new RequirementDescription { Text = desc == null ? "" : desc.InnerText };
			req.Owner = Users[e.GetAttribute("owner")];
			req.Status = new UDAListValue { SelectedValue = e.GetAttribute("status") };
			req.Priority = new UDAListValue { SelectedValue = e.GetAttribute("priority") };
			StCollection assignments = new StCollection();
			foreach (string entry in Split(e.GetAttribute("responsible")))
			{
				string[] parts = entry.Split(':');
				Group group = null;
				foreach (Group g in Groups)
					if (g.Name == parts[0])
						group = g;
				StCollection members = new StCollection();
				for (int i = 1; i < parts.Length; i++)
					members.Add(Users[parts[i]]);
				assignments.Add(new GroupMemberAssignment { Group = group, AssignedMembers = members });
			}
			req.Responsibilities = assignments;
			req.save(null);
			foreach (XmlElement child in e.SelectNodes("requirement"))
				LoadRequirement(child, project, req);
		}

		private static string[] Split(string list)
		{
			return list.Length == 0 ? new string[0] : list.Split(',');
		}
	}

	public interface CaliberServerFactory { CaliberServer Create(string host); }

	public class CaliberServerFactoryClass : CaliberServerFactory
	{
		private static readonly Hashtable s_servers = new Hashtable();

		/// <summary>The server's data file; by default the file named by CALIBERRM_DATA.</summary>
		public static string DataFile = Environment.GetEnvironmentVariable("CALIBERRM_DATA");

		/// <summary>The server of the data file, kept for the process once loaded; another host name is unknown.</summary>
		public CaliberServer Create(string host)
		{
			if (DataFile == null || !File.Exists(DataFile))
				throw new Exception("java.net.UnknownHostException: " + host);
			string path = Path.GetFullPath(DataFile);
			CaliberServer server;
			lock (s_servers)
			{
				server = (CaliberServer)s_servers[path];
				if (server == null)
					s_servers[path] = server = CaliberServer.Load(path);
			}
			if (!string.Equals(server.Host, host, StringComparison.OrdinalIgnoreCase))
				throw new Exception("java.net.UnknownHostException: " + host);
			return server;
		}
	}

	public interface RequirementFactory
	{
		Requirement Create1(string name, Project project, RequirementType type, int parentId, Session session);
		Requirement Create2(string name, Requirement sibling, int parentId, Session session);
	}

	/// <summary>New requirements stay off the server until saved; Create2 places the new one beside the given one.</summary>
	public class RequirementFactoryClass : RequirementFactory
	{
		public Requirement Create1(string name, Project project, RequirementType type, int parentId, Session session)
		{
			CaliberServer server = session.CaliberServer;
			Requirement parent = parentId == 0 ? null : session.getRequirement(parentId);
			return new Requirement { Server = server, Parent = parent, Project = project, RequirementType = type, Name = name, ID = new CaliberObjectID(server.NextId()), Description = new RequirementDescription { Text = "" }, Responsibilities = new StCollection(), Status = new UDAListValue(), Priority = new UDAListValue(), Owner = session.CurrentUser };
		}

		public Requirement Create2(string name, Requirement sibling, int parentId, Session session)
		{
			Requirement created = Create1(name, sibling.Project, sibling.RequirementType, parentId, session);
			if (parentId == 0)
				created.Parent = sibling.Parent;
			return created;
		}
	}

	public interface RequirementDescriptionFactory { RequirementDescription Create(string text); }

	public class RequirementDescriptionFactoryClass : RequirementDescriptionFactory
	{
		public RequirementDescription Create(string text) { return new RequirementDescription { Text = text }; }
	}

	public interface ICaliberSecurityManager
	{
		void checkUserIsAdministrator();
		void checkReqReadPermission(ICaliberObjectID reqId);
		void checkReqCreatePermission(ICaliberObjectID typeId, ICaliberObjectID projectId);
		void checkReqModPermission2(IRequirement req, int permission);
	}

	public interface CaliberSecurityManagerFactory { ICaliberSecurityManager Create(Session session); }

	public class CaliberSecurityManagerFactoryClass : CaliberSecurityManagerFactory
	{
		public ICaliberSecurityManager Create(Session session) { return new SecurityManager { Session = session }; }

		/// <summary>Administrators may do everything; read-only users may read; others read and write.</summary>
		private class SecurityManager : ICaliberSecurityManager
		{
			internal Session Session;

			private User User { get { return Session.CurrentUser; } }

			public void checkUserIsAdministrator()
			{
				if (!User.Administrator)
					Deny();
			}

			/// <summary>
			/// This only checks that the requirement exists, throwing for a missing one, and checks
			/// no user right; the real security manager also refuses a user who lacks read access,
			/// with a security exception.
			/// </summary>
			public void checkReqReadPermission(ICaliberObjectID reqId) { Session.getRequirement(reqId.IDNumber); }

			/// <summary>
			/// The type and project arguments are ignored, so only the user's read-only and
			/// administrator flags decide; the real check looks at the user's rights for that
			/// requirement type in that project.
			/// </summary>
			public void checkReqCreatePermission(ICaliberObjectID typeId, ICaliberObjectID projectId)
			{
				if (User.ReadOnly && !User.Administrator)
					Deny();
			}

			public void checkReqModPermission2(IRequirement req, int permission)
			{
				if (User.ReadOnly && !User.Administrator && !req.Project.SecurityDisabled)
					Deny();
			}

			private void Deny()
			{
				throw new Exception("com.starbase.caliber.security.CaliberSecurityException: " + User.UserIDString);
			}
		}
	}
}
