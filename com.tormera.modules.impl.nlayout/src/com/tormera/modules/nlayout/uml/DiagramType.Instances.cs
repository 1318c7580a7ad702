/*
 * Builds the eight shared DiagramType instances in the static constructor, one for each diagram
 * kind, and each passes false and true as its second and third arguments.
 */
namespace com.tormera.modules.nlayout.uml
{
	public partial class DiagramType
	{
		static DiagramType()
		{
			CLASS_DIAGRAM_TYPE = new DiagramType(CLASS, false, true);
			COMPONENT_DIAGRAM_TYPE = new DiagramType(COMPONENT, false, true);
			ACTIVITY_DIAGRAM_TYPE = new DiagramType(ACTIVITY, false, true);
			STATE_DIAGRAM_TYPE = new DiagramType(STATE, false, true);
			USECASE_DIAGRAM_TYPE = new DiagramType(USE_CASE, false, true);
			SEQUENCE_DIAGRAM_TYPE = new DiagramType(SEQUENCE, false, true);
			DEPLOYMENT_DIAGRAM_TYPE = new DiagramType(DEPLOYMENT, false, true);
			COLLABORATION_DIAGRAM_TYPE = new DiagramType(COLLABORATION, false, true);
		}
	}
}
