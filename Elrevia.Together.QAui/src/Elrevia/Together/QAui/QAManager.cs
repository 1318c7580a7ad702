/*
 * Wires the QA user interface into the IDE. On load it starts the action module, publishes itself
 * through QAManagerAccess and subscribes to support notifications. The dialog entry points show a
 * modal AuditsDialog and pass the runner it produces to RunQA, while LoadQA calls a runner's Load
 * step instead. Both go through the single runner field, which is set only while work executes, so
 * a second run is blocked. Support events close audit panes whose project has left the supported
 * group, or close every audit pane.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.JbuilderInterop;
using Elrevia.Together.OpenAPI3.IDECore.Editors;
using Elrevia.Together.OpenAPI3.QwhelIntAcc;

using Elrevia.Together.QAui.Actions;
using Elrevia.Together.QAui.Core;
using Elrevia.Together.QAui.QADialog;

using Elrevia.Together.Persistence.TogetherLink;
using Elrevia.Together.Util;
using Elrevia.Together.Model;
using VFS;

using com.elrevia.velbero.core;
using com.elrevia.velbero.jbaudit;
using com.elrevia.velbero.core.runner;
using Elrevia.Together.RuntimeParts;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.MetricView;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.IDECore.Project;

namespace Elrevia.Together.QAui {
    public class QAManager : TogetherPlugin, INotificationListener {
        public QAManager() {
        }

        public override void OnLoad() {
            (new QAuiModule()).OnLoad();
            // The access setter keeps only the first manager it receives. If another instance was
            // stored earlier, QAManagerAccess.Manager still refers to that one, and the pane code
            // below uses it.
            QAManagerAccess.Manager = this;
            RegisterListeners();
            OpenAPI3.ServiceProvider.ServiceProvider.Instance.AddService(typeof(Elrevia.Together.InternalAPI.QA.IQADocumentManager), new QADocumentManager());
        }

        public override void OnUnload() {
            NotificationDispatcher.Instance.UnsubscribeToCategory(EVENT_CATEGORY.SUPPORT, Id);
        }

        #region -- INotificationListener interface --

        /// <summary>
        /// Only SUPPORT-category events are handled. Message is cast to SUPPORT_EVENTS, and any
        /// value other than the two cases below is ignored.
        /// </summary>
        public void Notify(NotificationEventArgs Args) {
            if (Args.Category == EVENT_CATEGORY.SUPPORT) {
                switch ((SUPPORT_EVENTS)Args.Message) {
                    case SUPPORT_EVENTS.SUPPORTED_GROUP_CLOSING:
                        removeAll();
                        break;
                    case SUPPORT_EVENTS.PROJECTS_CHANGED:
                        checkProjects();
                        break;
                }
            }
        }

        /// <summary>
        /// Matches open audit panes to the supported group by project name. Projects are keyed by
        /// Name and each pane by its run model project's getProjectName, so a pane stays open only
        /// while a project with the same name is present. With zero projects it closes everything
        /// instead.
        /// </summary>
        private void checkProjects() {
            if (IdeCoreAccess.ProjectManager.SupportedGroup.ProjectCount > 0) {
                Hashtable projectsList = new Hashtable();
                // Make a list of all projects in the current Supported Group.
                IIdeProjectEnumerator e = IdeCoreAccess.ProjectManager.SupportedGroup.ProjectEnumerator;
                for (; e.MoveNext(); ) {
                    IIdeProject project = e.CurrentProject;
                    // A duplicate name overwrites the earlier entry, which does no harm because
                    // only the keys are checked.
                    projectsList[project.Name] = project;
                }
                // Get all audit panes
                ArrayList auditPanes = new ArrayList();
                // Panes are copied into a list first, so the removal loop walks a fixed snapshot
                // rather than the manager's count and indices while panes are being removed.
                for (int i = 0; i < MessagePaneManager.Instance.GetSize(QAManagerAccess.Manager.AuditType); ++i) {
                    auditPanes.Add(MessagePaneManager.Instance.GetPane(QAManagerAccess.Manager.AuditType, i));
                }
                // If there are audit windows for projects not in the current supported group close them.
                if (auditPanes.Count > 0) {
                    for (int i = 0; i < auditPanes.Count; ++i) {
                        // A pane that is not an AuditTable, or whose content is not an
                        // AuditViewTable, is never closed here.
                        AuditTable auditTable = auditPanes[i] as AuditTable;
                        if (auditTable != null) {
                            AuditViewTable table = auditTable.Content as AuditViewTable;
                            if (table != null) {
                                string projectName = table.RunModel.Project.getProjectName();
                                if (!projectsList.ContainsKey(projectName)) {
                                    // Close the pane for this project
                                    MessagePaneManager.Instance.RemovePane(auditTable, QAManagerAccess.Manager.AuditType);
                                }
                            }
                        }
                    }
                }
            }
            else {
                // No supported group open
                removeAll();
            }
            return;
        }

        /// <summary>
        /// Closes every pane registered under the audit pane type. It runs when the group closes or
        /// has no projects, and metric panes are left alone.
        /// </summary>
        private void removeAll() {
            // Get all audit panes
            ArrayList auditPanes = new ArrayList();
            for (int i = 0; i < MessagePaneManager.Instance.GetSize(QAManagerAccess.Manager.AuditType); ++i) {
                auditPanes.Add(MessagePaneManager.Instance.GetPane(QAManagerAccess.Manager.AuditType, i));
            }
            // Close all audit windows.
            if (auditPanes.Count > 0) {
                for (int i = 0; i < auditPanes.Count; ++i) {
                    IMessagePane messagePane = auditPanes[i] as IMessagePane;
                    if (messagePane != null) {
                        MessagePaneManager.Instance.RemovePane(messagePane, QAManagerAccess.Manager.AuditType);
                    }
                }
            }
        }

        #endregion

        #region -- Private methods --
        /// <summary>
        /// Uses the runtime type's full name, so a subclass would report its own name.
        /// </summary>
        public String Id {
            // Return the type name of this Plugin as the ID.
            get { return this.GetType().FullName; }
        }

        // Registers this plugin as a notification listener
        private void RegisterListeners() {
            // Subscribe this plugin to be notified of changes in
            // projects.
            NotificationDispatcher.Instance.SubscribeToCategory(
                EVENT_CATEGORY.SUPPORT, this);
        }

        /// <summary>
        /// Throwing while a run is in progress only reaches the catch below, which traces the error
        /// when debug tracing is on at error level; the user sees no message. The dialog is modal
        /// over the main IDE window and is disposed before the run starts.
        /// </summary>
        public void RunQADialog(ArrayList selection, bool isAudit) {
            try {
                if (isQAinProgress) {
                    throw new Exception("QA already in progress.");
                }
                // This local shadows the runner field, so holding the dialog's result does not
                // mark a run in progress; RunQA sets the field.
                PerformQA runner = null;
                using(AuditsDialog qaPanel = new AuditsDialog(null, selection, isAudit)) {
                    qaPanel.ShowDialog(IdeService.Instance.MainIDEWindow);
                    runner = qaPanel.Runner;
                }
                // If the dialog's Runner is null, RunQA returns at once and nothing runs.
                RunQA(runner);
            }
            catch (Exception ex) {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
            }
            return;            
        }

        /// <summary>
        /// Same flow for an existing audit view table: the table goes to the dialog with no
        /// selection and audit mode on.
        /// </summary>
        internal void RunQADialog(AuditViewTable table) {
            try {
                if (isQAinProgress) {
                    throw new Exception("QA already in progress.");
                }
                PerformQA runner = null;
                using(AuditsDialog qaPanel = new AuditsDialog(table, null, true)) {
                    qaPanel.ShowDialog(IdeService.Instance.MainIDEWindow);
                    runner = qaPanel.Runner;
                }
                RunQA(runner);
            }
            catch (Exception ex) {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
            }
            return;
        }

        internal bool isQAinProgress {
            get {
                return runner != null;
            }
        }
        #endregion
        
        #region -- Metric --
        /// <summary>
        /// Metric counterpart of the flow above: passes the metric view table with audit mode off.
        /// </summary>
        internal void RunQADialog(MetricViewTable table)
        {
            try
            {
                if (isQAinProgress)
                {
                    throw new Exception("QA already in progress.");
                }
                PerformQA runner = null;
                using (AuditsDialog qaPanel = new AuditsDialog(table, null, false))
                {
                    qaPanel.ShowDialog(IdeService.Instance.MainIDEWindow);
                    runner = qaPanel.Runner;
                }
                RunQA(runner);
            }
            catch (Exception ex)
            {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
            }
            return;
        }
        #endregion

        #region -- Global Instances --

        /// <summary>
        /// Runs the work synchronously while it is held in the runner field. The finally clears the
        /// field even when Run throws, so a failed run does not block later runs. Errors, including
        /// a rejected second run, are traced and shown to the user.
        /// </summary>
        internal void RunQA(PerformQA work) {
            if( work == null ) {
                return;
            }

            try {
                if( this.isQAinProgress ) {
                    throw new Exception("QA already in progress.");
                }
                this.runner = work;
                
                try {
                    this.runner.Run();
                }
                finally {
                    this.runner = null;
                }
            }
            catch (Exception ex) {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
                IdeService.Instance.ShowErrorMessageBox(null, ex.Message);
            }
        }
        
        /// <summary>
        /// Same guard and cleanup as RunQA, but calls Load on the work instead of Run.
        /// </summary>
        internal void LoadQA(PerformQA work) {
            if (work == null) {
                return;
            }
            
            try {
                if (this.isQAinProgress) {
                    throw new Exception("QA already in progress.");
                }
                this.runner = work;
                
                try {
                    this.runner.Load();
                }
                finally {
                    this.runner = null;
                }
            }
            catch (Exception ex) {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
                    Tracer.Trace(Tracer.ERROR, ex);
                }
            }
        }
                
        /// <summary>
        /// Non-null only while RunQA or LoadQA is executing work; isQAinProgress reads it.
        /// </summary>
        private PerformQA runner = null;
        
        /// <summary>
        /// Created on first use with the localized pane name, then the same instance is returned.
        /// This way pane lookups and removals always use one audit type object.
        /// </summary>
        internal AuditPaneType AuditType {
            get {
                if (m_objAuditType == null) {
                    m_objAuditType = new AuditPaneType(QAResources.GetString("audit.pane.name"));
                }
                return m_objAuditType;
            }
        }

        /// <summary>
        /// Created lazily like AuditType, with its own localized name.
        /// </summary>
        internal MetricPaneType MetricType {
            get {
                if (m_objMetricType == null) {
                    m_objMetricType = new MetricPaneType(QAResources.GetString("metric.pane.name"));
                }
                return m_objMetricType;
            }
        }

        private AuditPaneType m_objAuditType = null;
        private MetricPaneType m_objMetricType = null;
        
        #endregion
    }
}
