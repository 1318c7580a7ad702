#region Using directives

using System;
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
  /// Handles properties of messages between objects. Especially the Operation- and Operation-Class-Properties
  /// are handled here.
  /// </summary>
  public class MessagePropertyPerformer : PropertiesPerformer {
    /// <summary>
    /// Specialized to return the operation-Class name resp. name
    /// </summary>
    /// <param name="element"> the element to retrieve the value from </param>
    /// <param name="propName"> the property to retrieve data for. This is restricted
    /// to Operation and Operation-Class</param>
    /// <returns>Name of the operation resp. parent class of operation</returns>
    protected override string GetValue(Element element, string propName) {
      // Cases that break early leave this null, so Client, Supplier and OperationClass return null
      // when nothing is resolved.
      string propValue = null;
      switch (propName) {
        case "OperationId": {
          Element operation = MethodSignatureRegex.GetDependencyTarget(element);
          if (operation != null) {
            propValue = operation.getUniqueName().getID().ToString();
          } else {
            // -1 means the message is not linked to an operation.
            propValue = "-1";
          }
          break;
        }
        case "Operation": {
          Element operation = MethodSignatureRegex.GetDependencyTarget(element);

          if (operation != null) {
            // The display name comes from the live operation, so renames in the class show up on
            // the message.
            propValue = MethodSignatureRegex.GetMethodDisplayName(operation, true, true);

            // remember which message refers to the operation and to the linked object
            ElementIdRegistry.GetInstance().Put(operation.getUniqueName().getID(), element.getUniqueName().getID());

            Element linkedObject = MethodSignatureRegex.FindLinkedObject(element);
            if (linkedObject != null) {
              ElementIdRegistry.GetInstance().Put(linkedObject.getUniqueName().getID(), element.getUniqueName().getID());
            }

            // The quoted name is written back only when it differs, which keeps the stored text in
            // step with the operation without needless writes.
            string currentValueInModel = base.GetValue(element, propName);
            string cacheValue = MethodSignatureRegex.QuoteName(propValue);
            if (cacheValue != currentValueInModel) {
              base.SetValue(element, propName, cacheValue);
            }
          } else {
            // an operation must be selected by the user
            propValue = base.GetValue(element, propName);
              
            // Without a dependency link, a quoted name stored earlier is matched against the
            // methods of the receiving object's class so the link can be rebuilt.
            Entity parentObject = MethodSignatureRegex.GetActivationObject(element as Entity);

            if (parentObject != null && MethodSignatureRegex.IsQuotedName(propValue)) {
              // look up the method by its signature
              string signature = MethodSignatureRegex.UnquoteName(propValue);

              // A method is only looked up when the receiving object is found and the stored value
              // is quoted.
              Entity method = MethodSignatureRegex.FindMethodBySignature(signature, parentObject);
              
              if (method != null) {
                // if the method exists build a new dependency link for completion
                Entity availableDependencyLink = this.CreateOrRedirectDependencyLink(element as Entity, method);
                
                // The OperationClass cache is cleared so the class name is worked out again from
                // the new link.
                if (availableDependencyLink != null) {
                  propValue = MethodSignatureRegex.GetMethodDisplayName(method, true, true);
                  base.SetValue(element, propName, MethodSignatureRegex.QuoteName(propValue));

                  ((PropertyCache)element).ClearPropertyCache("OperationClass", true);
                }
              }

            }

          }
          break;
        }
        case "OperationClass": {
          Element operation = MethodSignatureRegex.GetDependencyTarget(element);
          
          if (operation == null) {
            break;
          }

          // Returns the fully qualified name of the class that owns the operation.
          propValue = SciHelperAccess.SciHelper.GetElementFQN(operation.getParent());

          break;
        }
        case "Client" : {
          // return class.name of source operation, because we need the source class
          Entity parentObject = InteractionModelUtil.FindParentByMetaclass(((Link)(element as Entity)).Source as Entity, "Object", false);
          
          // The source end may not sit under an Object, in which case null is returned.
          if (parentObject == null) {
            break;
          }
          
          propValue = parentObject.getPropertyValue("$name");
          
          break;
        }
        case "Supplier" : {
          // return class.name of destination operation, because we need the destination class
          Entity parentObject =  InteractionModelUtil.FindParentByMetaclass(((Link)(element as Entity)).Destination as Entity, "Object", false);
         
          // The destination end may not sit under an Object, in which case null is returned.
          if (parentObject == null) {
            break;
          }
          
          propValue = parentObject.getPropertyValue("$name");
          
          break;
        }
        case "Synchronization" : {
            propValue = base.GetValue(element, propName);

            //if message is not synchronous (empty), set it to the default call
            if (propValue == null) {
                // A missing value is shown as "call", which is the default message kind.
                propValue = "call";
            }
            break;
        }
        default : {
          propValue = base.GetValue(element, propName);
          break;
        }
      }

      return propValue;
    } //GetValue


    /// <summary>
    /// Checks whether the property can be set or not. The Operation and OperationId
    /// properties can always be set, because a requested new operation is merged
    /// into the model within the Go-To Operation Declaration dialog.
    /// </summary>
    /// <param name="element">the element to check</param>
    /// <param name="propName">the property to be checked</param>
    /// <param name="propValue">the property value to be checked</param>
    /// <returns>true, if the property can set, else the property from the super class property
    ///  is returned</returns>
    protected override bool CanSetValue(Element element, string propName, string propValue) {
      bool result = true;
      // The result is discarded; the call has no visible effect here.
      InteractionModelUtil.GetEntity(element);
      
      switch (propName) {
        case "Operation" : {
          // could only fail when the user didn't select a property in the dialog
          // and requested a new property -> but since the new property is merged
          // directly into the model within the dialog this can't fail
          if ((propValue == null) || (propValue.Trim().Length < 1)) {
            // An empty value is allowed; it unlinks the operation.
            result = true;
            break;
          }
          
          // neither a quoted name nor a method of the destination, the Go-To-Operation-Declaration Dialog handles it
          if (!MethodSignatureRegex.IsQuotedName(propValue) && !MethodSignatureRegex.MatchesMethodName(propValue, element as Entity)){
            // result is still true here, so a value the code does not recognize is accepted and
            // left for the dialog to resolve.
            break;
          }              

          // is the operation property, so simply merge the values, there for solution
          // none has to be selected, when operation property will set
          result = true;
          break;
        }
        case "OperationId" : {
          // no error can occur while setting the operation id, because it is always set
          // to -1, so that operation based name calculation will fail
          result = true;
          // Any value is accepted; a value that does not parse becomes -1 in SetValue.
          break;
        }
        default : {
          result = base.CanSetValue(element, propName, propValue);
          break;
        }
      }

      return result;
    } //CanSetValue


    /// <summary>
    /// Sets the value for the given element's properties. This includes creating a proper
    /// dependency link and re-direction of existing ones.
    /// </summary>
    /// <param name="element">the element to set the value</param>
    /// <param name="propName">the name of the property to set</param>
    /// <param name="propValue">the value of the property to set</param>
    protected override Property SetValue(Element element, string propName, string propValue) {
      // The adapter is returned for Operation and OperationId even when nothing in the model
      // changed.
      Property result = new PropertyAdapter(propName, propValue, element);
      InteractionModelUtil.GetEntity(element);

      Entity selectedMessage = element as Entity;
      
      // The class of the receiving object; when it is null, an OperationId value has no effect
      // apart from clearing the caches.
      Entity parentKontainer = MethodSignatureRegex.FindClassOfLinkedObject(selectedMessage);

      switch (propName) {
        case "OperationId" : {
          //set property value and recalculate related properties Operation and OperationClass!
          if (parentKontainer != null) {
            Entity element2 = null;
            int elementID = -1;
            try {
              // A value that does not parse leaves -1, so the lookup finds nothing and the
              // operation link is removed.
              elementID = Int32.Parse(propValue);
            } catch {}
            
            // The ID has to name an existing element; otherwise the message is unlinked.
            element2 = ModelAccess.getInstance().findElement(elementID) as Entity;

            if (element2 != null) {
              // operation found in model therfore search for dependency link
              Entity dependencyLink = this.CreateOrRedirectDependencyLink(selectedMessage, element2);
              if (dependencyLink != null) {
                // The Operation text is set only after the link exists, so the text and the link
                // never disagree.
                base.SetValue(element, "Operation", MethodSignatureRegex.GetQuotedSignature(element2));
              }
            } else {
              // delete model dependency
              this.DeleteExistingDependencyLinks(element);
              // Removing the link also clears the stored Operation text.
              base.SetValue(element, "Operation", null);
            }

          }
          ((PropertyCache)selectedMessage).ClearPropertyCache("Operation", true);
          ((PropertyCache)selectedMessage).ClearPropertyCache("OperationClass", true);
          break;
        }
        case "Operation" : {
          if (MethodSignatureRegex.IsQuotedName (propValue)) {
            // is valid string represenation of a dependency link
            this.DeleteExistingDependencyLinks(element);
            // A quoted value is stored only as text; the old operation link is removed and
            // GetValue rebuilds the link later by matching the signature.
            base.SetValue(element, propName, propValue);
          } else if ((MethodSignatureRegex.FindClassOfLinkedObject (selectedMessage) == null) && (propValue != null) && propValue.Trim().Length > 0) {
            // source and destination object both must have defined parents
            // there exists a propertyValue in the text field, but no operation link could be found within
            // the model. There exists only one way now, create a synchron call message with the property name
           base.SetValue(element, propName, MethodSignatureRegex.QuoteName(propValue));            
          } else if (MethodSignatureRegex.MatchesMethodName(propValue, selectedMessage)) {
            // valid operation path can be created, because operation exists on destination class
            Entity operationElement = MethodSignatureRegex.FindMethodBySignature(propValue, parentKontainer);

            // The method may be missing even when the name matches, and then nothing is changed.
            if (operationElement != null) {
              Entity dependencyLink = this.CreateOrRedirectDependencyLink(selectedMessage, operationElement);              

              if (dependencyLink != null) {
                // The value is stored in quotes, so GetValue sees it as a signature.
                base.SetValue(element, propName, "'" + propValue + "'");
              }
            }
          } else if ( (propValue == null) || (propValue.Trim().Length < 1)){
                  // An empty value removes the operation link and stores the empty value.
                  this.DeleteExistingDependencyLinks(element);
                  base.SetValue(element, propName, propValue);
          }

          ((PropertyCache)selectedMessage).ClearPropertyCache("OperationClass", true);
          ((PropertyCache)selectedMessage).ClearPropertyCache("OperationId", true);
          // The caches are cleared in every case so the derived properties are worked out again.
          break;
        }
        default: {
          result = base.SetValue(element, propName, propValue);
          break;
        }
      }
      
      return result;
    } //SetValue

    /// <summary>
    /// Creates a new dependency link within existing dependency links, otherwise existing dependency
    /// links will be redirected to new destination.
    /// </summary>
    /// <param name="source">source of dependency link</param>
    /// <param name="destination">destination of dependency link</param>
    /// <returns>the created or redirected dependency link, or null if an error occures</returns>
    private Entity CreateOrRedirectDependencyLink(Entity source, Entity destination) {      
      // A new Dependency Link is always created here; the old one is removed in BeforeCommit of
      // MessageLinkCreateDependencyLinkPerformer.
      Entity template = TemplateHelper.CreateTemplateForLink(source, destination);
      Entity dependencyLink = source.createChildEntity("Dependency Link", template);

      if (dependencyLink != null) {
          // init creation property according to operation
          string currentDependencyOperation = destination.getUniqueName().getMetaclass();
          // The Creation and Destruction flags follow the kind of operation; a plain operation
          // clears both. Comparing a string to a literal with == in C# compares the text.
          if ("Constructor" == currentDependencyOperation) {
              source.setPropertyValue("Creation", bool.TrueString);
              if (bool.TrueString.Equals(source.getPropertyValue("Destruction")))
                  source.setPropertyValue("Destruction", bool.FalseString);
          } else if ("Destructor" == currentDependencyOperation) {
              source.setPropertyValue("Destruction", bool.TrueString);
              if (bool.TrueString.Equals(source.getPropertyValue("Creation")))
                  source.setPropertyValue("Creation", bool.FalseString);
          } else {
              source.setPropertyValue("Creation", bool.FalseString);
              source.setPropertyValue("Destruction", bool.FalseString);
          }
      }

      // Null means the link could not be created, and callers then leave the property unchanged.
      return dependencyLink;
    } //CreateOrRedirectDependencyLink

    /// <summary>
    /// Removes an existing operation link from the given element. This can be used when the user requests
    /// a non-existent property.
    /// </summary>
    /// <param name="element">the element to remove the operation link from</param>
    private void DeleteExistingDependencyLinks(Element element) {
      // Only an entity can own links, so any other element is left alone.
      Entity el = element as Entity;
        if (el != null) {
        EntityEnumeration it = el.children();
        while (it.hasMoreElements()) {
          Entity act = it.next();
          if (!act.isDeleted() && MethodSignatureRegex.IsOperationLinkTarget((Link)act)) {
            act.delete();
            // Stops after the first operation link, on the rule that a message holds at most one.
            break;
          }
        }
      }
    } //DeleteExistingDependencyLinks
  } //class MessagePropertyPerformer
}
