namespace Elrevia.Together.DiagramStateChart
{
  using Viewmap;
  using ModelPerformers;
  using Properties;
  using Actions;
  using DiagramBasics.Sorting;
  using OpenAPI3.Extensibility;
  using OpenAPI3.ModuleManager;
  using OpenAPI3.ModuleManager.Basics;
  using OpenAPI3.Resources;

	/// <summary>
	/// <p><code>DiagramModule</code> is the module declaration of the
  /// UML statechart diagram component.</p>
	/// </summary>
	public class DiagramModule: BaseModule, ITogetherPlugin
	{
    /// <summary>
    /// <p><code>DiagramModule</code> creates the module under its
    /// module name.</p>
    /// </summary>
    public DiagramModule() : base("Module.Diagram.StateChart")
    {
    }

    /// <summary>
    /// <p><code>OnLoad</code> is the plugin method which is called by
    /// Together at static load time. It allows setup of the module state
    /// when the module is loaded.</p>
    /// </summary>
	  public void OnLoad()
	  {
		  // Startup registers the resources, viewmaps and model data before the module is handed
		  // to the manager.
		  Startup();
		  ModuleManagerAccess.Manager.Load(this);
	  }

    /// <summary>
    /// <p><code>OnUnload</code> is the plugin method which is called by
    /// Together at static unload time. Now the module does not need to
    /// do anything in this method as starup and setup are symetrical.</p>
    /// </summary>
	  public void OnUnload()
	  {
	  }

    /// <summary>
    /// <p><code>Install</code> is the plugin method which is called by
    /// Together upon explicit installation of a module. Now the module
    /// does not differentiate between install and automatic load via
    /// the plugin interface.</p>
    /// </summary>
	  public void Install()
	  {
      // Install runs Setup instead of Startup, so it registers only the action provider before
      // loading.
      this.Setup();
		  ModuleManagerAccess.Manager.Load(this);
	  }

	  /// <summary>
	  /// <p><code>Setup</code> is the declaration point for contributed
    /// setups. The method 'registers' all module setups using the
    /// <code>Load()</code> call-back.</p>
	  /// </summary>
	  public override void Setup()
	  {
      // The same action provider type is also registered at the end of Startup, so loading through
      // OnLoad gets the actions too.
      this.registerExtensionProvider("Module.ExtType.Action", new StateDiagramActionProvider());
	  }

    /// <summary>
    /// <p><code>Startup</code> is the declaration point for contributed
    /// startups. The method 'registers' all module startups using
    /// the <code>Load()</code> call-back.</p>
    /// </summary>
    public override void Startup()
    {
      // The provider is registered first and filled afterwards, so resources added later go to the
      // object already registered.
      ResourceExtensionProvider resprovider = new ResourceExtensionProvider();
      this.registerExtensionProvider("Module.ExtType.Resource", resprovider);
      // -- add resources
      resprovider.registerResource(
        "Deferred Event", BitmapType.Large,
         "deferred32");
      // Each element name gets a large, a small and a translucent bitmap. The names must match the
      // viewmap keys below and the image constants in the action classes.
      resprovider.registerResource(
        "Deferred Event", BitmapType.Small,
        "tb_deferred16");
      resprovider.registerResource(
        "Deferred Event", BitmapType.Translucent,
        "tran_deferred16");
      resprovider.registerResource(
        "Internal Transition", BitmapType.Large,
        "internal32");
      resprovider.registerResource(
        "Internal Transition", BitmapType.Small,
        "tb_internal16");
      resprovider.registerResource(
        "Internal Transition", BitmapType.Translucent,
        "tran_internal16");
      resprovider.registerResource(
        "End State", BitmapType.Large,
        "end32");
      resprovider.registerResource(
        "End State", BitmapType.Small,
        "tb_end16");
      resprovider.registerResource(
        "End State", BitmapType.Translucent,
        "tran_end16");
      resprovider.registerResource(
        "History", BitmapType.Large,
        "history32");
      resprovider.registerResource(
        "History", BitmapType.Small,
        "tb_history16");
      resprovider.registerResource(
        "History", BitmapType.Translucent,
        "tran_history16");
      resprovider.registerResource(
        "Start State", BitmapType.Large,
        "start32");
      resprovider.registerResource(
        "Start State", BitmapType.Small,
        "tb_start16");
      resprovider.registerResource(
        "Start State", BitmapType.Translucent,
        "tran_start16");
      resprovider.registerResource(
        "State", BitmapType.Large,
        "state32");
      resprovider.registerResource(
        "State", BitmapType.Small,
        "tb_state16");
      resprovider.registerResource(
        "State", BitmapType.Translucent,
        "tran_state16");
      resprovider.registerResource(
        "State Diagram", BitmapType.Large,
        "statechart_diagram32");
      resprovider.registerResource(
        "State Diagram", BitmapType.Small,
        "statechart_diagram16");
      resprovider.registerResource(
        "State Diagram", BitmapType.Translucent,
        "tran_statechart_diagram16");
      // The synchronization bar registers separate icon sets keyed by "vertical" and "horizontal",
      // the same values SyncBarViewmap reads from "$orientation".
      resprovider.registerResource(
        "Synchronization Bar", null, "vertical", BitmapType.Large,
        "vfork32");
      resprovider.registerResource(
        "Synchronization Bar", null, "vertical", BitmapType.Small,
        "tb_vfork16");
      resprovider.registerResource(
        "Synchronization Bar", null, "vertical", BitmapType.Translucent,
        "tran_vfork16");
      resprovider.registerResource(
        "Synchronization Bar", null, "horizontal", BitmapType.Large,
        "hfork32");
      resprovider.registerResource(
        "Synchronization Bar", null, "horizontal", BitmapType.Small,
        "tb_hfork16");
      resprovider.registerResource(
        "Synchronization Bar", null, "horizontal", BitmapType.Translucent,
        "tran_hfork16");
      // Only a small icon is registered for transitions, matching the single toolbox image
      // constant.
      resprovider.registerResource(
        "Transition", BitmapType.Small,
        "tb_transition_link16");
      // -- viewmaps
      DiagramExtensionProvider diagramprovider = new DiagramExtensionProvider();
      this.registerExtensionProvider("Module.ExtType.Diagram", diagramprovider);
      // Each viewmap key must match the element type name used for its resources and model data,
      // otherwise elements of that type get no shape.
      diagramprovider.addViewmap("State", new StateViewmap());
      diagramprovider.addViewmap("Start State", new StartViewmap());
      diagramprovider.addViewmap("End State", new EndViewmap());
      diagramprovider.addViewmap("History", new HistoryViewmap());
      diagramprovider.addViewmap("Synchronization Bar", new SyncBarViewmap());
      diagramprovider.addViewmap("Transition", new TransitionLinkViewmap());
      diagramprovider.addViewmap("Internal Transition", new InternalTransitionViewmap());
      diagramprovider.addViewmap("Deferred Event", new DeferredEventViewmap());
      // -- sorters
      diagramprovider.addElementSorter("State", "Deferred Event",
        new ElementSorterByName());
      // Deferred events and internal transitions inside a state are listed sorted by name.
      diagramprovider.addElementSorter("State", "Internal Transition",
        new ElementSorterByName());
      // -- add model support
      ModelExtensionProvider modelprovider = new ModelExtensionProvider();
      this.registerExtensionProvider("Module.ExtType.Model", modelprovider);
      modelprovider.addMetaData(new DiagramStateChartData());
      modelprovider.addMetaData(new StartData());
      modelprovider.addMetaData(new StateData());
      modelprovider.addMetaData(new EndData());
      modelprovider.addMetaData(new HistoryData());
      modelprovider.addMetaData(new ForkJoinData());
      modelprovider.addMetaData(new TransitionLinkData());
      modelprovider.addMetaData(new InternalTransitionData());
      modelprovider.addMetaData(new DeferredEventData());
      // A performer runs when a History is created inside a State.
      modelprovider.addPerformer(OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE,
        "History", "State",
        new StateCreateHistoryPerformer());
      // -- actions
      this.registerExtensionProvider("Module.ExtType.Action", new StateDiagramActionProvider());
      // The property provider is registered last, after the model metadata it applies to.
      this.registerExtensionProvider("Module.ExtType.Property", new StateChartPropertyProvider());
    }
	}
}
