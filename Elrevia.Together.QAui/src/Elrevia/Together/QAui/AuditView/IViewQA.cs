/*
 * Contract for a QA result view: it exposes its CommonRunModel, can be refreshed with a new model,
 * and reports whether it has been disposed.
 */
using TDrawingSurfacePackage;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.IDECore.Id;
using Elrevia.Together.InternalAPI.Persistence.ModelRepositories;
using Elrevia.Together.QAui.Core;
using Elrevia.Together.QAui.Correction;

namespace Elrevia.Together.QAui.AuditView
{
	internal interface IViewQA
	{
        void Refresh(CommonRunModel model);
        CommonRunModel RunModel { get; }
        bool IsDisposed { get; }
	}
}
