using System;
using System.Collections;
using System.Windows.Forms;
using EnvDTE;
using Elrevia.Together.Integration;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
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

        private class PaneType : IMessagePaneType
        {
            public string Name { get { return "Audit"; } }
            public Guid Guid { get; } = Guid.NewGuid();
        }

        private class Pane : IMessagePane
        {
            public string Title { get { return "Results"; } }
            public string ToolTip { get { return null; } }
            public Control Content { get; } = new Label();
            public ToolBar ToolBar { get { return null; } }
            public void OnClose() { }
        }

        [Fact]
        public void MessagePanesShareOneToolWindowPerType()
        {
            MessagePaneProvider provider = new MessagePaneProvider();
            MessagePaneManagerImpl manager = new MessagePaneManagerImpl(provider);
            PaneType type = new PaneType();

            manager.CreateEmptyPane(type.Guid);
            Window window = provider.CreateMessagePanesContainer("", type.Guid, null);
            Assert.False(window.Visible);

            manager.AddPane(new Pane(), type);
            manager.AddPane(new Pane(), type);
            Assert.Equal(2, manager.GetSize(type));
            Assert.True(window.Visible);
            Assert.Equal("Audit", window.Caption);
            Assert.Same(MessagePaneManager.Instance, manager);
        }
    }
}
