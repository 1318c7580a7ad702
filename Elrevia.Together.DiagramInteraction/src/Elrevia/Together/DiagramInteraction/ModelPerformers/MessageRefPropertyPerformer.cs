#region Using directives

using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DesignModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Util;

using Elrevia.Together.ModelBasics;

#endregion


namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// <summary>
  /// Performer for reference-messages between objects. This performer extends the standard behavior
  /// for references (via super class). Also a new (virtual) property for the correct and absolut
  /// sequence number is defined and implementated.
  /// </summary>
  public class MessageRefPropertyPerformer : PropertyPerformer {
    /// <summary>
    /// Create a new performer
    /// </summary>
    /// <param name="propName"> the name of the property this performer is created for </param>
    public MessageRefPropertyPerformer (string propName) : base (propName) {}

    /// <summary>
    /// Returns the value of the given property. The sequence number is calculated
    /// for the referenced message.
    /// </summary>
    /// <param name="element"> the element to retrieve the value from </param>
    /// <param name="propName"> the property to retrieve the value for </param>
    /// <returns> the property value </returns>
    protected override string GetValue(Element element, string propName) {
      string propValue = null;
      switch (propName) {
        case  "SequenceNumber" :{
          // The sequence number is worked out from the message's position and never stored.
          propValue =
            InteractionModelUtil.GetMessageSequenceNumberAsString (element as Reference);
          break;
        }
        default: {
          propValue =base.GetValue(element,propName);
          break;
        }
      }
      return propValue;
    } //GetValue

    
    /// <summary>
    /// Checks whether the property can be set or not. Sequence number helldes here.  
    /// </summary>
    /// <param name="element">the element to check</param>
    /// <param name="propName">the property to be checked</param>
    /// <param name="propValue">the property value to be checked</param>
    /// <returns>true, if the property can set, else the property from the super class property
    ///  is returned</returns>
    protected override bool CanSetValue(Element element, string propName, string propValue) {
      bool result = true;
      switch (propName) {
        case "SequenceNumber" : {
          int[] sequenceNumber =
            InteractionModelUtil.ConvertMessageSequenceNumber( propValue);
          result =
            InteractionModelUtil.IsSequenceNumberValid( sequenceNumber);
          break;
        }
        default: {
          result = base.CanSetValue( element, propName, propValue);
          break;
        }
      }
      return result;
    } //CanSetValue
    

    /// <summary>
    /// Changes the sequence number of the selected message and all messages behind. Note
    /// that the decomposition of the complex name is done here also.
    /// Such names are "2.4.5" or "A.3".
    /// </summary>
    /// <param name="element"> the element to chante the sequence number for </param>
    /// <param name="propName"> the property to be changed. Can only be SequenceNumber</param>
    /// <param name="propValue"> the new sequence number as complex name which is decomposed 
    /// and changed properly </param>
    /// <returns> the new Property after property value have been set OR a PropertyError depending
    /// on the validity of the executed operation </returns>
    protected override Property SetValue(Element element, string propName, string propValue) {
      Property result = null;
      switch (propName) {
        case "SequenceNumber" : {
          int[] decompSeqNum =
            InteractionModelUtil.ConvertMessageSequenceNumber( propValue);
          // Moving one message renumbers it and all messages after it in one batch.
          InteractionModelUtil.ChangeSequenceNumberInBatch(
            element as Reference,
            decompSeqNum);
          // The adapter echoes the value as given, not the number stored after renumbering.
          result =
            new PropertyAdapter( propName, propValue, element);
          break;
        }
        default: {
          result =base.SetValue(element,propName, propValue);
          break;
        }
      }

      return result;
    } //SetValue
  } //class MessageRefPropertyPerformer
}
