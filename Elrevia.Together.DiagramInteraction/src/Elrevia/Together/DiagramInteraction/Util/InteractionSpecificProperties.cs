namespace Elrevia.Together.DiagramInteraction.Util
{
  /// <summary>
  /// Private properties which are specific for interaction diagram.
  /// Structure content strings which are unique identifiers for specific properties
  /// </summary>
  public struct InteractionSpecificProperties
  {
    //When we copy message:
    // 1. Predecessor_Id is ID of predecessor message from the chain
    // 2. Chain_Sequence is the order of message in chain

    public const string PREDECESSOR_ID              = "Predecessor_Id";
    /// <summary>
    /// These strings are the stored keys themselves, so renaming a constant is harmless but
    /// changing its text stops matching properties already saved under the old text.
    /// </summary>
    public const string CHAIN_SEQUENCE              = "Chain_Sequence";
    public const string DELETE_CATEGORY             = "DeleteCategory";
    /// <summary>
    /// The key text differs from the constant's name and must be kept exactly as written.
    /// </summary>
    public const string COPYING_IN_PROGRESS         = "Copying_Un_Progress";
    public const string BRANCHED_ACTIVATIONS        = "Branched_Activations";
    public const string ANCHOR_ACTIVATION           = "Anchor_Activation";
    public const string AFFECTED_BY_INSERTED_MESSAGE= "Affected_By_Inserted_Message";
    public const string SOURCE_ORDER                = "Source_Order";
    public const string DESTINATION_ORDER           = "Destination_Order";
    public const string REF_CHAIN_NUMBER            = "Ref_Chain_Number";
    public const string ACTUAL_DIAGRAM_ID           = "Actual_Diagram_Id";

  } // end class InteractionSpecificProperties
}
