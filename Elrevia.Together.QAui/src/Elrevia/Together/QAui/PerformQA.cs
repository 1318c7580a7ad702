/*
 * One piece of QA work: a run of the chosen analyzers on a run model, or the load of a saved audit
 * report. Run converts the scope (init), runs the analyzers into the model's listener and shows
 * the results: in the view that asked for the run when there is one, otherwise in a new audit or
 * metric pane. Load converts the scope the same way and reads the report's findings on it into
 * a new audit pane.
 */
using System;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.MetricView;

namespace Elrevia.Together.QAui
{
  internal class PerformQA
  {
    private CommonRunModel runModel;
    private FactoryQAModel factory;
    private IViewQA view;
    private bool isAudit;
    private string file;

    internal PerformQA(CommonRunModel runModel, FactoryQAModel factory, IViewQA view, bool isAudit)
    {
      this.runModel = runModel;
      this.factory = factory;
      this.view = view;
      this.isAudit = isAudit;
    }

    internal PerformQA(AuditLoadModel loadModel, string file, bool isAudit)
    {
      this.runModel = loadModel;
      this.file = file;
      this.isAudit = isAudit;
    }

    internal CommonRunModel RunModel
    {
      get { return runModel; }
    }

    /// <summary>
    /// The pane that shows the results, once they are shown in a new one.
    /// </summary>
    internal IMessagePane Pane;

    internal void Run()
    {
      if (!runModel.init())
        return;
      runModel.Start(factory.getAnalizers());
      Show();
    }

    internal void Load()
    {
      if (!runModel.init())
        return;
      ((AuditLoadModel)runModel).Load(file);
      Show();
    }

    private void Show()
    {
      if (view != null && !view.IsDisposed)
      {
        view.Refresh(runModel);
        return;
      }
      IMessagePaneType type;
      if (isAudit)
      {
        Pane = new AuditTable((AuditRunModel)runModel);
        type = QAManagerAccess.Manager.AuditType;
      }
      else
      {
        Pane = new MetricTable((MetricRunModel)runModel);
        type = QAManagerAccess.Manager.MetricType;
      }
      if (MessagePaneManager.Instance != null)
      {
        MessagePaneManager.Instance.AddPane(Pane, type);
        MessagePaneManager.Instance.ActivatePane(Pane, type);
      }
    }
  }
}
