/*
 * Gives integer priorities to the diagram and element creation actions, keyed by constant names
 * that mostly match DiagramAction. The values fall in bands separated by gaps: diagrams 50–57,
 * members and classifiers 110–165, actor through statement block 210–230, and component and
 * deployment items 310–325. Links take 500–560, state and activity items 910–980, and the note
 * 1010. Steps within a band are mostly 5 or 10, which leaves room for new entries without
 * renumbering.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Represents the action priorities in the "diagram basics package"
    /// </summary>
    public struct DiagramCreateActionPriorities
    {
        public const int CREATE_CLASS_DIAGRAM = 50;
        public const int CREATE_USECASE_DIAGRAM = 51;
        public const int CREATE_SEQUENCE_DIAGRAM = 52;
        public const int CREATE_COLLABORATION_DIAGRAM = 53;
        public const int CREATE_STATECHART_DIAGRAM = 54;
        public const int CREATE_ACTIVITY_DIAGRAM = 55;
        public const int CREATE_COMPONENT_DIAGRAM = 56;
        public const int CREATE_DEPLOYMENT_DIAGRAM = 57;
        /// <summary>
        /// Member values run attribute 110, enum value 111, operation through destructor 115–118,
        /// property 120, indexer 125 and event 130. CREATE_ENUM_VALUE has an underscore that
        /// DiagramAction.CREATE_ENUMVALUE lacks, so the two do not share a name.
        /// </summary>
        public const int CREATE_ATTRIBUTE = 110;
        public const int CREATE_ENUM_VALUE = 111;
        public const int CREATE_OPERATION = 115;
        public const int CREATE_PROCEDURE = 116;
        public const int CREATE_CONSTRUCTOR = 117;
        public const int CREATE_DESTRUCTOR = 118;
        public const int CREATE_PROPERTY = 120;
        public const int CREATE_INDEXER = 125;
        public const int CREATE_EVENT = 130;
        /// <summary>
        /// Classifiers step by 5 from 135 to 160, and package follows at 165.
        /// CREATE_DELEGATE_AS_FUNCTION takes 161, one above CREATE_DELEGATE.
        /// </summary>
        public const int CREATE_CLASS = 135;
        public const int CREATE_INTERFACE = 140;
        public const int CREATE_STRUCT = 145;
        public const int CREATE_ENUM = 150;
        public const int CREATE_MODULE = 155;
        public const int CREATE_DELEGATE = 160;
        public const int CREATE_DELEGATE_AS_FUNCTION = 161;
        public const int CREATE_PACKAGE = 165;
        public const int CREATE_ACTOR = 210;
        public const int CREATE_USECASE = 215;
        public const int CREATE_SYSTEM_BOUNDARY = 220;
        public const int CREATE_EXTENSION_POINT = 225;
        public const int CREATE_STATEMENT_BLOCK = 230;
        public const int CREATE_SUBSYSTEM = 310;
        public const int CREATE_NODE = 315;
        public const int CREATE_COMPONENT = 320;
        public const int CREATE_COMPONENT_INTERFACE = 325;
        /// <summary>
        /// This band covers both activity and statechart elements in one sequence. It has fifteen
        /// entries from 910 to 980 in steps of 5: 910 + 14 × 5 = 980.
        /// </summary>
        public const int CREATE_ACTIVITY = 910;
        public const int CREATE_DECISION = 915;
        public const int CREATE_SIGNAL_RECEIPT = 920;
        public const int CREATE_SIGNAL_SEND = 925;
        public const int CREATE_STATE = 930;
        public const int CREATE_START = 935;
        public const int CREATE_END = 940;
        public const int CREATE_HISTORY = 945;
        public const int CREATE_INTERNAL_TRANSITION = 950;
        public const int CREATE_DEFERRED_EVENT = 955;
        public const int CREATE_OBJECT = 960;
        public const int CREATE_HFORK = 965;
        public const int CREATE_VFORK = 970;
        public const int CREATE_SWIMLANE = 975;
        public const int CREATE_OBJECT_ACTOR = 980;
        /// <summary>
        /// The note holds the highest value, 1010, even though it is declared before the link band.
        /// </summary>
        public const int CREATE_NOTE = 1010;
        /// <summary>
        /// Links are declared last but numbered 500–560, between the component band (up to 325) and
        /// the state band (from 910). Only the numbers matter, not the order of declaration.
        /// </summary>
        public const int CREATE_GENERALIZATION_LINK = 500;
        public const int CREATE_ASSOCIATION_LINK = 510;
        public const int CREATE_DEPENDENCY_LINK = 520;
        public const int CREATE_SUPPORTS_LINK = 530;
        public const int CREATE_AGGREGATES_LINK = 540;
        public const int CREATE_TRANSITION_LINK = 550;
        public const int CREATE_OBJECTFLOW_LINK = 560;
    }
}
