/*
 * Names a newly created node by passing the design-model element and metaclass to
 * DSUtils.GenerateNameForMember; the template entity is not used.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;

class UseCaseNodeNamePerformer : DMCreateNodePerformer {
    public UseCaseNodeNamePerformer() {
    }

    protected override string generateNewElementName(IDSElement dsElement, string metaclass, Elrevia.Together.OpenAPI3.Model.Elements.Entity template) {
        return Elrevia.Together.OpenAPI3.Model.Elements.DSUtils.GenerateNameForMember(
            dsElement, metaclass);
    }
}
