using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Elrevia.Together.Integration;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.Core;
using Elrevia.Together.QAui.Core.ListModel;
using Elrevia.Stubs.Host;
using IdeLicense = Elrevia.Together.Integration.License;
using Xunit;

namespace Elrevia.Together.Tests.Integration
{
    public class IntegrationTests
    {
        private class RecordingAction : IAction
        {
            public bool Applicable = true, Applies = true;
            public ArrayList Calls = new ArrayList();
            public string Id { get { return "$refactoring.tools.Rename"; } }
            public ActionKind Kind { get { return ActionKind.Default; } }
            public IActionUIDescriptor GetUIDescriptor(IActionContext context) { return null; }
            public bool IsApplicable(IActionContext context) { return Applicable; }
            public bool CanApply(IActionContext context) { return Applies; }
            public bool Apply(IActionContext context) { Calls.Add("Apply " + context.UseArea); return true; }
            public void PostApply(IActionContext context) { Calls.Add("PostApply " + context.UseArea); }
        }

        [Fact]
        public void MenuIdReachesItsActionForStateAndExecution()
        {
            RecordingAction action = new RecordingAction();
            ActionExtensionProvider provider = new ActionExtensionProvider();
            provider.AddAction(action);
            BaseModule module = new BaseModule("Module.IntegrationTest");
            module.registerExtensionProvider("Module.ExtType.Action", provider);
            ModuleManagerAccess.Manager.Load(module);
            if (ActionsAccess.ActionRegistry == null)
                new Elrevia.Together.Actions.ActionManager();

            try
            {
                Assert.Equal(3u, MainMenuHelper.GetStateForMenu(787));
                action.Applies = false;
                Assert.Equal(1u, MainMenuHelper.GetStateForMenu(787));
                action.Applicable = false;
                Assert.Equal(17u, MainMenuHelper.GetStateForMenu(787));

                MainMenuHelper.ExecuteAction(787);
                Assert.Equal(new object[] { "Apply AREA_MAIN_MENU", "PostApply AREA_MAIN_MENU" }, action.Calls.ToArray());
                Assert.Throws<ArgumentException>(() => MainMenuHelper.ExecuteAction(1));
            }
            finally
            {
                provider.Actions.Remove(action);
            }
        }

        [Fact]
        public unsafe void ModelFileDoesNotOpenWhileTheLicenceRefuses()
        {
            IdeLicense.Start();
            Assert.False(IdeLicense.IsValid);

            fixed (char* file = "model.tgs")
                Assert.Equal(unchecked((int)0x80041FEA), Module.FictiveCreateEditorInstance(null, 0, file, null, null, 0, null, null, null, null, null, null));
            Assert.Equal(0, IdeNative.GetModelExplorer()->m_Shown);
        }

        [Fact]
        public void AProjectFolderThatDoesNotExistIsRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));
            HostSession.Start();
            Assert.Equal("No such project folder: " + folder, Assert.Throws<ArgumentException>(() => HostSession.OpenProject(folder)).Message);
        }

        [Fact]
        public void MessagePanesShareOneToolWindowPerType()
        {
            string folder = Path.Combine(Path.GetTempPath(), "panes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "A.cs"), "class A { }\n");
            try
            {
                HostSession.Start();
                AuditRunModel run = new AuditRunModel(null, new AuditListItems(new AuditListModel(null)), null, new ArrayList { HostSession.OpenProject(folder) }, null, "csharp", null);
                Assert.True(run.init());
                MessagePaneProvider provider = new MessagePaneProvider();
                MessagePaneManagerImpl manager = new MessagePaneManagerImpl(provider);
                AuditPaneType type = new AuditPaneType("Audit");

                manager.CreateEmptyPane(type.Guid);
                Window window = provider.CreateMessagePanesContainer("", type.Guid, null);
                Assert.False(window.Visible);

                manager.AddPane(new AuditTable(run), type);
                manager.AddPane(new AuditTable(run), type);
                Assert.Equal(2, manager.GetSize(type));
                Assert.True(window.Visible);
                Assert.Equal("Audit", window.Caption);
                Assert.Same(MessagePaneManager.Instance, manager);
            }
            finally
            {
                HostSession.CloseProject();
                Directory.Delete(folder, true);
            }
        }
    }
}
