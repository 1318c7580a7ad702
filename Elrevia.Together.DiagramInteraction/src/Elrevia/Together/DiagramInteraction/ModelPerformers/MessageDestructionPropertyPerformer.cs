#region Using directives

using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DesignModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Util;


using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using System.Windows.Forms.Design;

#endregion


namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// Property "Destructed" for message performer
  public class MessageDestructionPropertyPerformer : BooleanPropertyPerformer {    
    /// Create a new performer
    internal MessageDestructionPropertyPerformer (string propName) : base (propName) { }

    /// Checks if the value can be set. This method triggers the check
    /// for the destructed property if the value to set is true 
    protected override bool CanSetValue (Element element, string propName, string propValue) {
      // A null value clears the flag, as does a false one where the flag is set; such clearing
      // is always allowed.
      if (propValue == null) return true;
      Entity message = InteractionModelUtil.GetEntity (element);
      if (!string.Equals (propValue, "true", StringComparison.OrdinalIgnoreCase)
          && bool.TrueString.Equals (message.getPropertyValue (propName))) return true;
      Entity object2 = ((Link)message).Destination as Entity;
      Entity object1 = ModelSearchHelper.FindParentByMetaclass (object2, "Object");
      // Only the last activation on the receiving lifeline may carry a destruction message,
      // because nothing can reach the object after it is destroyed.
      Entity lastExistingActivation = InteractionModelUtil.FindLastObjectActivation (object1);
      return object2 == lastExistingActivation;
    } //CanSetValue


    /// Tells the object information that it is destructed
    protected override Property SetValue (Element element, string propName, string propValue) {
      Entity message = InteractionModelUtil.GetEntity (element);
      // The flag is mirrored onto the owning object so the lifeline can end at the destruction.
      Entity object2 = InteractionModelUtil.FindParentByMetaclass (((Link)message).Destination as Entity, "Object", true);
      
      // The object is updated first, then the message property is stored by the base call.
      object2.setPropertyValue ("Destructed", propValue);
      
      return base.SetValue (element, propName, propValue);
    } //SetValue
  } //MessageDestructionPropertyPerformer
}
