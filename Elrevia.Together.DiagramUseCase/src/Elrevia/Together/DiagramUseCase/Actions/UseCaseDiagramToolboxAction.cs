/*
 * String keys that identify the use case diagram's toolbox commands, one for each element or link
 * the toolbox can create; the action provider and the toolbox match commands by these exact
 * values.
 */
namespace Elrevia.Together.DiagramUseCase.Actions
{
	/// <summary>
	/// Constants for action names.
	/// </summary>
	public struct UseCaseDiagramToolboxAction
	{
        public const string CREATE_ACTOR = "$diagram.usecase.tbx.create_actor";
        public const string CREATE_USECASE = "$diagram.usecase.tbx.create_usecase";
	    public const string CREATE_SYSTEM_BOUNDARY = "$diagram.tbx.usecase.create_system_boundary";
	    public const string CREATE_GENERALIZATION_LINK = "$diagram.tbx.usecase.create_generalization_link";
	    public const string CREATE_COMMUNICATES_LINK = "$diagram.tbx.usecase.create_communicates_link";
        public const string CREATE_EXTEND_LINK = "$diagram.tbx.usecase.create_extends_link";
        public const string CREATE_INCLUDE_LINK = "$diagram.tbx.usecase.create_includes_link";
	}
}
