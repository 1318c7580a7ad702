#region Using directives

using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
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

#endregion


namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// Property "Return" for message performer
  public class MessageReturnPropertyPerformer : BooleanPropertyPerformer {    
    /// Create a new performer
    internal MessageReturnPropertyPerformer (string propName) : base (propName) { }

    /// If the set operation works, this method create a return link
    protected override Property SetValue(Element element, string propName, string propValue) {
      // A null result means the base rejected the value; no return link is created or removed in
      // that case.
      if (base.SetValue(element, propName, propValue)== null)
        return null;//set of return property failed
      // The base normalizes the value, so only the exact true string counts as true; any other
      // value removes the return link.
      bool isTrue = bool.TrueString.Equals(propValue);
      // is_false, because the Set-Value base method translates true and false to 
      // the prper instances
                        
      if (isTrue && !InteractionModelUtil.HasReturnLink(element as Entity)) {
        // The return link runs the opposite way to the message: from its destination back to its
        // source.
        Entity object2 = ((Link)(element as Entity)).Destination as Entity;
        Entity object1 = ((Link)(element as Entity)).Source as Entity;
        Entity template = TemplateHelper.CreateTemplateForLink(object2, object1);
        // The return link is created as a child of the destination activation, and only when none
        // exists yet, so no duplicates appear.
        object2.createChildEntity("Return Link", template);
      } else if (!isTrue) {
        // The return link may already have been deleted as part of another operation, so it is
        // checked before it is deleted.
        Entity returnLink = InteractionModelUtil.FindReturnLink(element as Entity);
        if ((returnLink != null) && (!returnLink.isDeleted()))
          returnLink.delete();
      }
      return new PropertyAdapter(propName, propValue, element);
    }
  } //MessageReturnPropertyPerformer
}
