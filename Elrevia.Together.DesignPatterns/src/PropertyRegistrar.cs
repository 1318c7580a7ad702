/// <summary>
/// Registers the diagram kinds that patterns can be applied on, each with the colour properties of
/// its elements.
/// </summary>
internal class PropertyRegistrar : PatternMetaFactory {
    private static readonly string[] diagrams = {
        "Class Diagram", "Package Diagram", "Use Case Diagram", "Activity Diagram", "State Diagram",
        "Component Diagram", "Deployment Diagram", "Interaction Diagram"
    };

    public PropertyRegistrar(Elrevia.Together.DesignPatterns.PatternMetaInfo list) : base(list) {
        foreach (string diagram in diagrams) {
            AddColorProperties(CreateDiagramMetaclass(diagram, diagram));
        }
    }
}
