/*
 * Runs the audit plugin. On load it starts the QA module and hands it to the module manager,
 * stores itself in PluginHolder and subscribes to project notifications. When one project closes,
 * it removes each audit pane whose selected element belongs to a project no longer in the open
 * group. When the group closes, or no projects remain, it removes every audit pane. Pane lookups
 * reach the pane type through PluginHolder, so SetInstance must run before any close handler. It
 * also opens the audits dialog for an element list or for an existing grid.
 */
using System.Collections;
using Elrevia.SCI.Logging;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.QAui;

internal class AuditPlugin : ITogetherPluginSimplImpl, INotificationListener 
{
	/// <summary>
	/// Created on the first GetAuditPaneType call and reused after that, so every pane lookup and
	/// removal uses the same type object.
	/// </summary>
	private AuditMessagePaneType auditPaneType;

	public override void OnLoad ()
	{
		QAuiModule _module = new QAuiModule();
		// The module is started before it is given to the manager's Load.
		_module.Startup();
		ModuleManagerAccess.Manager.Load(_module);
		
		// Only the first plugin passed in is kept, and the close handlers below reach the pane
		// type through it.
		PluginHolder.SetInstance (this);
		RegisterUpdateListener();
	}

	public override void OnUnload()
	{
		// Unsubscribes by PluginId, the full type name, while subscribing passed the listener
		// object itself.
		UnregisterUpdateListener();
	}

	//Corresponding INotificationListener implementation

	public void Notify(NotificationEventArgs Args) 
	{
		// for project close need to clean everything!
		if (EVENT_CATEGORY.EC_PROJECTS == Args.Category)
		{
			object _message = Args.Message;
			// The message is unboxed as SUPPORT_EVENTS, so within this category it must hold a
			// value of exactly that enum type, or the cast throws InvalidCastException.
			switch ((SUPPORT_EVENTS)_message)
			{
				case SUPPORT_EVENTS.PROJECT_CLOSED :
					CloseProject ();
					break;
				
				case SUPPORT_EVENTS.PROJECT_GROUP_CLOSED :
					CloseAllPanes ();
					break;
				
				default :
					break;
			}
		}
	}

	private void CloseProject ()
	{
		// If projects remain, only panes of closed projects are removed; otherwise every pane
		// goes.
		if (IdeCoreAccess.ProjectManager.SupportedGroup.ProjectCount > 0)
		{
			Hashtable _projects = new Hashtable ();
			IIdeProjectEnumerator _enumerator = IdeCoreAccess.ProjectManager.SupportedGroup.ProjectEnumerator;
			while (_enumerator.MoveNext ())
			{
				IIdeProject _p = _enumerator.CurrentProject;
				// Only the names are used, as a lookup set; projects with the same name overwrite
				// each other.
				_projects[_p.Name] = _p;
			}
			// walk throuhg all panes
			ArrayList _panes = new ArrayList ();
			// Snapshot the panes first, so removals below do not alter the bound or the indexes
			// being walked.
			for (int i = 0; i < MessagePaneManager.Instance.GetSize (PluginHolder.GetInstance ().GetAuditPaneType ()); ++i)
			{
				_panes.Add (MessagePaneManager.Instance.GetPane (PluginHolder.GetInstance ().GetAuditPaneType (), i));
			}
			
			// remove pane if associated project is closed
			if (_panes.Count > 0)
			{
				for (int i = 0; i < _panes.Count; ++i)
				{
					// Panes that are not an AuditTable holding an AuditGrid are left open.
					AuditTable _p = _panes[i] as AuditTable;
					if (_p != null)
					{
						AuditGrid _pc = _p.Content as AuditGrid;
						if (_pc != null)
						{
							string _projectName = _pc.AuditTableContent.SelectedElement.getProjectName ();
							// For example, with projects A and B still open, a pane showing an
							// element of project C is removed.
							if (!_projects.ContainsKey (_projectName))
							{
								MessagePaneManager.Instance.RemovePane (_p, PluginHolder.GetInstance ().GetAuditPaneType ());
							}
						}
					}
				}
			}
		}
		else // there is no projects at all so close every pane
		{
			CloseAllPanes ();
		}
	}

	/// <summary>
	/// Removes every pane of the audit type that is an IMessagePane, using the same
	/// snapshot-then-remove order as CloseProject.
	/// </summary>
	private void CloseAllPanes ()
	{
		ArrayList _panes = new ArrayList ();
		for (int i = 0; i < MessagePaneManager.Instance.GetSize (PluginHolder.GetInstance ().GetAuditPaneType ()); ++i)
		{
			_panes.Add (MessagePaneManager.Instance.GetPane (PluginHolder.GetInstance ().GetAuditPaneType (), i));
		}
		
		// remove pane
		if (_panes.Count > 0)
		{
			for (int i = 0; i < _panes.Count; ++i)
			{
				IMessagePane _p = _panes[i] as IMessagePane;
				if (_p != null)
				{
					MessagePaneManager.Instance.RemovePane (_p, PluginHolder.GetInstance ().GetAuditPaneType ());
				}
			}
		}
	}
	
	// unique id of this object - currently used type name for simplicity
	public string PluginId {
		get {
			return this.GetType ().FullName;
		}
	}
	
	// register requests for notifications
	private void RegisterUpdateListener ()
	{
		NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.EC_PROJECTS, this);
	}
	
	// unregister notifications
	private void UnregisterUpdateListener ()
	{
		NotificationDispatcher.Instance.UnsubscribeToCategory (EVENT_CATEGORY.EC_PROJECTS, PluginId);
	}

	
	public void ShowElementsDialog (ArrayList elements)
	{
		AuditsDialog _dlg = new AuditsDialog (null, elements);
		_dlg.ShowDialog ();
	}

	/// <summary>
	/// Returns true at the first top-level entity without a "$libraryImport" value, and false when
	/// there is no model or every entity has one.
	/// </summary>
	private bool AreMultipleProjects() 
	{
		Elrevia.Together.OpenAPI3.Model.Elements.Model model = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance ();
		if (null == model) 
		{
			return false;
		}
		EntityEnumeration entities = model.childEntities ();
		while (entities.hasMoreElements ()) 
		{
			Entity ent = entities.next ();
			if (null == ent.getPropertyValue ("$libraryImport"))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A Reference is resolved to its entity; the entity is added only when its metaclass is in the
	/// list below, and null entities add nothing.
	/// </summary>
	private void AddElement(ArrayList list, Element element)
	{
		Entity entity = null;
		if (element is Entity)
		{
			entity = element as Entity;
		}
		else if (element is Reference) 
		{
			entity = ((Reference)element).getEntity ();
		}
		if (null != entity) 
		{
			string metaClass = entity.getUniqueName().getMetaclass ();
			// Matching is exact and case-sensitive: "Class" is added, "class" is not.
			if ("Project".Equals (metaClass) || "Package".Equals (metaClass) || "Class".Equals (metaClass) || "Interface".Equals (metaClass) || "Struct".Equals (metaClass) || "Enum".Equals (metaClass)
				|| "Delegate".Equals (metaClass) || "Constructor".Equals (metaClass) || "Destructor".Equals (metaClass) || "Attribute".Equals (metaClass) || "Operation".Equals (metaClass) || "Operator".Equals (metaClass)
				|| "Property".Equals (metaClass) || "Indexer".Equals (metaClass) || "Event".Equals (metaClass) || "EnumValue".Equals (metaClass)) 
			{
				list.Add (entity);
			}
		}
	}

	/// <summary>
	/// Opens the dialog on an existing grid with no element list, the reverse of
	/// ShowElementsDialog.
	/// </summary>
	internal void ShowAuditDialog (AuditGrid content)
	{
		AuditsDialog _dlg = new AuditsDialog (content, null);
		_dlg.ShowDialog ();
	}

	internal AuditMessagePaneType GetAuditPaneType ()
	{
		if (auditPaneType == null)
		{
			// The pane name comes from the "audit.pane.name" resource text.
			auditPaneType = new AuditMessagePaneType (ResourceStrings.GetText ("audit.pane.name"));
		}
		return auditPaneType;
	}
}
