using System;
using System.Collections;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;

/// <summary>
/// Analysis management
/// </summary>
internal partial class AuditRun
{
	/// <summary>
	/// Creates the audit run and initializes it
	/// </summary>
	public AuditRun( IStaticAnalyzer analizer, AuditLogListener items, AuditRegistryItem root, ArrayList modelSelection, string selection, string Language )
	{
		this.analyzer = analizer;
		this.items = items;
		this.root = root;
		this.modelSelection = modelSelection;
		this.selection = selection;
		this.language = Language;
		this.Initialize();
	}

	public void Initialize()
	{
		jobControl = new ProgressJobControl();

		project = new com.elrevia.velbero.core.Project();
		// The model is built on the project just created, so the two always belong together.
		aptModel = CreateAptModel( project );
	}

	/// <summary>
	/// Method to get SciElement from OpenAPI Entity
	/// </summary>
	private SciElement GetSciElement( Entity model )
	{
		SciHelper sciHelper = SciHelperAccess.SciHelper;
		if(sciHelper != null)
		{
			SciElement sciElement = sciHelper.FindSciElement( model );
			if( sciElement != null )
			{
				return sciElement;
			}
			else if("Project".Equals( model.getUniqueName().getMetaclass() ))
			{
				SciModel sciModel = SciModelAccess.Model;
				if(sciModel != null)
				{
					foreach(SciProject sciProject in sciModel.Projects())
					{
						// Throws if the project entity has no "$name" value; the first matching
						// name wins.
						if(model.getPropertyValue( "$name" ).Equals( sciProject.Name ))
						{
							return sciProject.RootNamespace;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the static analyzer
	/// </summary>
	public IStaticAnalyzer Analyzer
	{
		get { return analyzer; }
	}

	/// <summary>
	/// Gets or sets the listener collecting the audit results
	/// </summary>
	public AuditLogListener Items
	{
		get { return items; }
		set { items = value; }
	}

	/// <summary>
	/// Gets Root of component
	/// </summary>
	public AuditRegistryItem Root
	{
		get { return root; }
	}

	public AptModel Model
	{
		get { return aptModel; }
	}

	public com.elrevia.velbero.core.Project Project
	{
		get { return project; }
	}

	public string Selection
	{
		get { return selection; }
	}

	public ArrayList ModelSelection
	{
		get { return modelSelection; }
	}

	public string Language
	{
		get { return language; }
	}

	/// <summary>
	/// Gets currently analyzed project (based on current selection)
	/// </summary>
	/// <returns>currently analyzed project</returns>
	public Entity GetProjectEntity()
	{
		// Only the first selected element decides the project; an empty or null selection gives
		// null.
		if( modelSelection != null && modelSelection.Count > 0)
		{
			Entity entity = modelSelection[0] as Entity;
			if(entity != null)
			{
				if( "Project".Equals( entity.getUniqueName().getMetaclass() ) )
				{
					return entity;
				}

				return ModelSearchHelper.FindParentByMetaclass( entity, "Project", true );
			}
		}
		return null;
	}

	/// <summary>
	/// Runs the analysis
	/// </summary>
	/// <param name="files">Files to be analyzed</param>
	public void Run(java.util.List files)
	{
		// Listeners are attached just for the run and removed in finally, so a listener never
		// keeps collecting after the run.
		project.getLog().addLogListener( items );
		analyzer.getLog().addLogListener( items );
		try
		{
			// Initialize creates the job control, but finally clears it, so a repeated run needs a
			// fresh one here.
			if(jobControl == null)
			{
				jobControl = new ProgressJobControl();
			}
			analyzer.run( aptModel, project, files, jobControl );
		}
		catch(Exception)
		{
			if(Elrevia.Together.QAui.Tracer.Debug)
			{
				System.Diagnostics.Debug.WriteLine( "Error during static analysis" );
			}
			throw;
		}
		finally
		{
			// Stops the progress indicator even when the analysis failed.
			jobControl.Finish();
			if(Elrevia.Together.QAui.Tracer.Debug)
			{
				System.Diagnostics.Debug.WriteLine( "Static analysis finished" );
			}
			project.getLog().removeLogListener( items );
			analyzer.getLog().removeLogListener( items );
			jobControl = null;
		}
	}

	/// <summary>
	/// Holder of IStaticAnalyzer
	/// </summary>
	private IStaticAnalyzer analyzer;

	/// <summary>
	/// Listener collecting the audit results
	/// </summary>
	private AuditLogListener items;

	/// <summary>
	/// Root of this component
	/// </summary>
	private AuditRegistryItem root;
	private AptModel aptModel;
	private com.elrevia.velbero.core.Project project;
	private string selection;
	private string language;
	private ArrayList modelSelection;
	private ProgressJobControl jobControl;
}

/// <summary>
/// Job control reporting the analysis progress to the IDE progress indicator
/// </summary>
internal class ProgressJobControl : JobControl
{
	private IIdeProgress progress;

	public ProgressJobControl()
	{
		// Pumps pending window messages before the progress indicator starts so the UI is
		// repainted.
		System.Windows.Forms.Application.DoEvents();
		// The progress scale is 0 to 100 and cancellable; complete() sets the count directly on
		// that scale.
		progress = IdeCoreAccess.IdeProgressIndicator.Start( true, 100, ResourceStrings.GetText("audit.progress.completed"), 0 );
	}

	public override void complete(int completed)
	{
		System.Windows.Forms.Application.DoEvents();
		progress.Count = completed;
		// Cancellation is polled only when progress is reported, so a step that reports nothing
		// cannot be interrupted.
		if( progress.CancelRequested )
		{
			base.cancel();
		}
	}

	public override void start(string task)
	{
		System.Windows.Forms.Application.DoEvents();
	}

	public void Finish()
	{
		progress.Stop();
		// Cancels the base job so no further work continues after the run ends.
		base.cancel();
	}
}
