// Stands in for the platform's sequence-diagram access API (Elrevia.Together.OpenAPI3.SDA):
// a sequence diagram seen as a tree of objects, messages and statement blocks. The diagram
// module sets SdaModelAccess.Instance to its implementation at start-up.
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.OpenAPI3.SDA
{
    public abstract partial class SdaModelAccess
    {
        public static SdaModelAccess Instance;
        public abstract SdaModel setupModel(ReferenceCollection diagram);
        public abstract SdaModel setupModel(Entity parent);
    }

    public partial interface SdaModel
    {
        SdaObject getObject(Entity objectNode);
        IEnumerator initialProcessingEvents();
        SdaProcessingEvent getProcessingEvent(Element element);
        SdaFactory Factory { get; }
        ReferenceCollection CorrespondingDiagram { get; }
    }

    public partial interface SdaFactory
    {
        SdaElseEvent createElseEvent(SdaConditionalBranching branchingEvent);
        SdaMessage createInitialMessage(SdaObject sourceObject, SdaObject destinationObject);
        SdaDefaultBlock createDefault(SdaProcessingEvent predecessorEvent);
        SdaIteration createIteration(SdaProcessingEvent predecessorEvent, IterationType type);
        SdaCaseBlock createCaseBlock(SdaProcessingEvent predecessorEvent);
        SdaConditionalBranching createConditionalBranching(SdaProcessingEvent predecessorEvent);
        SdaElseEvent createElse(SdaProcessingEvent predecessorEvent);
        SdaObject createObject();
        SdaCatchBlock createCatchBlock(SdaProcessingEvent predecessorEvent);
        SdaMessage createMessage(SdaProcessingEvent predecessorEvent, SdaObject destinationObject);
        SdaTryBlock createTryBlock(SdaProcessingEvent predecessorEvent);
        SdaFinallyBlock createFinallyBlock(SdaProcessingEvent predecessorEvent);
        SdaSwitchBlock createSwitchBlock(SdaProcessingEvent predecessorEvent);
        void endBatchMode();
        void startBatchMode();
    }

    public partial interface SdaPropertyMap
    {
        void setProperty(String propertyName, String propertyValue);
        String getProperty(String propertyName);
    }

    public partial interface SdaObject : SdaPropertyMap
    {
        SciClass ObjectClass { get; set; }
        string ObjectClassName { get; }
        string Name { get; set; }
    }

    public partial interface SdaProcessingEvent : SdaPropertyMap
    {
        IEnumerator childProcessingEvents();
        SdaObject Object { get; set; }
        SdaProcessingEvent ParentProcessingEvent { get; set; }
        SdaEventType Type { get; }
        object accept(SdaProcessingEventVisitor visitor, object o);
    }

    public partial interface SdaProcessingEventVisitor
    {
        object visitMessage(SdaMessage e, object o);
        object visitElseEvent(SdaElseEvent e, object o);
        object visitConditionalBranching(SdaConditionalBranching e, object o);
        object visitIteration(SdaIteration e, object o);
        object visitCaseBlock(SdaCaseBlock e, object o);
        object visitCatchBlock(SdaCatchBlock e, object o);
        object visitDefault(SdaDefaultBlock e, object o);
        object visitTryBlock(SdaTryBlock e, object o);
        object visitFinallyBlock(SdaFinallyBlock e, object o);
        object visitSwitchBlock(SdaSwitchBlock e, object o);
    }

    /// <summary>Event kinds; the platform's callers spell them several ways, each spelling one value.</summary>
    public enum SdaEventType
    {
        UNKNOWN = 0, Unknown = UNKNOWN,
        MESSAGE = 1, Message = MESSAGE,
        SD_CONDITIONAL_BRANCHING = 2, ConditionalBranching = SD_CONDITIONAL_BRANCHING,
        ELSE = 3, Else = ELSE,
        FOR = 4, ForIteration = FOR,
        WHILE = 5, WhileIteration = WHILE,
        DO_WHILE = 6, DoWhileIteration = DO_WHILE,
        FOREACH = 7, Foreach = FOREACH, ForEachIteration = FOREACH,
        SWITCH = 8, SwitchBlock = SWITCH,
        SD_CASE = 9, Case = SD_CASE,
        SD_DEFAULT = 10, Default = SD_DEFAULT,
        TRY = 11, TryBlock = TRY,
        SD_CATCH = 12, Catch = SD_CATCH,
        FINALLY = 13, Finally = FINALLY,
    }

    /// <summary>Element property names the SDA elements read and write.</summary>
    public partial class SdaProperties
    {
        public const string EXPRESSION = "StatementExpression";
        public const string PARAMETER = "StatementExpression";
        public const string STEREOTYPE = "@stereotype";
    }

    public partial class StereotypeValues
    {
        public const string ACTOR = "actor";
    }
}

namespace Elrevia.Together.OpenAPI3.SDA.Events
{
    public enum IterationType
    {
        UNKNOWN = 0,
        FOR = 1, FORLOOP = FOR,
        WHILE = 2,
        DO_WHILE = 3,
        FOR_EACH = 4, FOREACH = FOR_EACH, Foreach = FOR_EACH,
    }

    public partial interface SdaMessage : SdaProcessingEvent
    {
        String SendTime { get; set; }
        String Return { get; set; }
        SdaObject DestinationObject { get; }
        bool Creation { get; set; }
        bool Destruction { get; set; }
        String SequenceNumber { get; }
        SciMethod Operation { get; set; }
        String Name { get; set; }
        String OperationName { get; set; }
        bool ToSelf { get; }
        String Parameters { get; set; }
        bool Super { get; set; }
    }
    public partial interface SdaConditionalBranching : SdaProcessingEvent
    {
        SdaElseEvent ElseEvent { get; set; }
        string Expression { get; set; }
    }
    public partial interface SdaElseEvent : SdaProcessingEvent { }
    public partial interface SdaIteration : SdaProcessingEvent { String Expression { get; set; } }
    public partial interface SdaCaseBlock : SdaProcessingEvent { string Expression { get; set; } }
    public partial interface SdaCatchBlock : SdaProcessingEvent { string Parameter { get; set; } }
    public partial interface SdaDefaultBlock : SdaProcessingEvent { }
    public partial interface SdaTryBlock : SdaProcessingEvent { }
    public partial interface SdaFinallyBlock : SdaProcessingEvent { }
    public partial interface SdaSwitchBlock : SdaProcessingEvent { String Expression { get; set; } }
}
