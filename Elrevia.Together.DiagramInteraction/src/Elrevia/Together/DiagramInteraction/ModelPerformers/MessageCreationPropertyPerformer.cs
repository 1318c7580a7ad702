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
  /// Property "Constructed" for message performer
  public class MessageCreationPropertyPerformer : BooleanPropertyPerformer {
    /// Create a new performer
    internal MessageCreationPropertyPerformer (string propName) : base (propName) { }

    /// Checks if the value can be set. This method triggers the check
    /// for the constructed property if the value to set is true 
    protected override bool CanSetValue (Element element, string propName, string propValue) {
      // A null value clears the flag, as does a false one where the flag is set; such clearing
      // is always allowed.
      if (propValue == null) return true;
      Entity message = InteractionModelUtil.GetEntity (element);
      if (!string.Equals (propValue.Trim (), "true", StringComparison.OrdinalIgnoreCase)
          && bool.TrueString.Equals (message.getPropertyValue (propName))) return true;
      // The message must be a link; its destination is the activation that receives it.
      Entity object2 = ((Link)message).Destination as Entity;
      Entity object1 = ModelSearchHelper.FindParentByMetaclass (object2, "Object");
      Entity firstExistingActivation = InteractionModelUtil.FindFirstObjectActivation (object1);
      // Only the first activation on the receiving object's lifeline may carry a creation message,
      // because the object cannot take part before it is created.
      return object2 == firstExistingActivation;
    } //CanSetValue

    
    /// Tells the object information that it is created
    protected override Property SetValue (Element element, string propName, string propValue) {
      Entity message = InteractionModelUtil.GetEntity (element);
      // The object that owns the destination activation carries the flag, so the lifeline view can
      // show it as created.
      Entity object2 =  InteractionModelUtil.FindParentByMetaclass(((Link)message).Destination as Entity, "Object", true);
  
      // The object is updated before the message's own property, so both carry the same value once
      // the base call succeeds.
      object2.setPropertyValue ("Constructed", propValue);

      return base.SetValue(element, propName, propValue);
    } //SetValue
  } //class MessageCreationPropertyPerformer
}
