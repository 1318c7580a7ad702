#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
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

using System.Collections.Generic;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Enums;

#endregion


namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// <summary>
  /// This performer performs the model-operation of message deletion
  /// Note that message deletion doesn't just delete a link. A lot of special actions have
  /// to be taken to provide a correct representation after the deletion op.
  /// </summary>
  public class MessageDeletePerformer : DMDeletePerformer {
    ///<summary>
    /// This method performs the deletion of a message (a link between two objects or an activation)
    /// which itself isn't straight forward, because we have to take care about, deletion and branch
    /// inheritance of activations. So using a simple message content deletion isn't enough
    /// (it only removes the link of the message itself). The details of the created activations
    /// must be removed to, and the validity of some order numbers must be ensured.
    ///</summary>
    protected override bool Delete(Entity message) {
      // Deleting twice is harmless: a null or already deleted message reports success.
      if (message == null || message.isDeleted()) {
        // if no message or it is already deleted, return true, that everything is ok
        return true;
      }

      // the sorce and destination used for the return before executing the base deletions
      Entity object1, object2;

      // disassemble executorObject
      object1 = message.getParent();
        // Source of message
      object2 = ((Link)message).Destination as Entity;
        // Destination of message
      
      // find existing predeccessor message of select message
      Entity predeccesorMessage =
        InteractionModelUtil.GetPredecessorMessage(message);

      //get ExecObject of object2
      Entity destinationObject = InteractionModelUtil.FindParentByMetaclass(object2, "Object", false);

      // The destruction and creation flags are read before base deletion, while the message's
      // properties are still readable.
      string isDest = message.getPropertyValue("Destruction");

      //modify destructed property only if message was a destructor
      if (bool.TrueString.Equals(isDest)) {
        // Deleting a destructor message clears the owning object's Destructed flag, undoing what
        // MessageDestructionPropertyPerformer set.
        destinationObject.setPropertyValue("Destructed", bool.FalseString);
      }

      string isCreat = message.getPropertyValue("Creation");

      //modify constructed property only if message is a constructor
      if (bool.TrueString.Equals(isCreat)) {
        destinationObject.setPropertyValue("Constructed", bool.FalseString);
      }

      //get order number of message and chain number
      int orderNo = InteractionModelUtil.GetOrderNumber(message);
      // Order and chain numbers are captured before deletion because the renumbering below depends
      // on them.
      int chainNo = InteractionModelUtil.GetChainNumber(message);

      //check if completely deletion
      bool completeDeletion = !InteractionModelUtil.CheckDeleteCategory(message, 16);
      // The values 16, 4, 1 and 2 are bit flags of DeleteCategory; a check that returns false
      // means the flag applies to this deletion.
      if (completeDeletion) {
        //if complete deletion remove branch link
        InteractionModelUtil.UnbranchMessagesBranchedWith(message);
      }

      // the next message sent from a branched message's activation takes over its branch
      if (InteractionModelUtil.IsBranchedMessage(message)) {
        foreach (Entity next in InteractionModelUtil.CollectSortedMessagesFromActivation(object1, false)) {
          if (next != message && next.getParent() == object1 && !next.isDeleted()) {
            next.setPropertyValue("branchingAnchorUid", message.getPropertyValue("branchingAnchorUid"));
            break;
          }
        }
      }

      //check if only message deletion
      bool messageOnly = !InteractionModelUtil.CheckDeleteCategory(message, 4);

      //check if called deletion by activation deletion
      bool deletedByActivation = !InteractionModelUtil.CheckDeleteCategory(message, 1);

      //check if called deletion by object deletion
      bool deletedByObject = !InteractionModelUtil.CheckDeleteCategory(message, 2);

      // SEARCH FOR WHOLE CHAIN
      //if destination of message existst (class or actor) a whole chain of messages could exist associated with the source of this mesage
      //we have to try to find that chain and delete it and that return links bound to it
      if (messageOnly && object2 != null) {        
        // Filled by the collect calls through ref with the return link belonging to the collected
        // messages.
        Entity returnLink = null;
        IList coherentMessages = null;
        
        Entity parentObj1 = ModelSearchHelper.FindParentByMetaclass(object1, "Object");
        Entity parentObj2 = ModelSearchHelper.FindParentByMetaclass(object2, "Object");
        //if both messages are on the same lifeline, collect the messages to this object
        if (parentObj1 == parentObj2) {
           // A self message has both ends on one lifeline, so messages are collected to that
           // object rather than between two objects.
           coherentMessages = InteractionModelUtil.CollectMessagesToObject(parentObj1, parentObj2, ref returnLink);
        //otherwise collect the messages between both objects
        } else {
          coherentMessages = InteractionModelUtil.CollectMessagesBetweenObjects(parentObj1, parentObj2, ref returnLink);
        }

        //if only one message left, delete this one too
        if (coherentMessages.Count == 1 && returnLink != null && !returnLink.isDeleted()) {
          // Category 8 marks the return link as deleted by this cascade, so its own delete handler
          // can react to it.
          returnLink.setObjectPropertyValue("DeleteCategory", 8);
          // The return link is deleted before the renumbering and base deletion so its
          // notifications see a consistent model.
          returnLink.delete();//we have to do it beforing modification, because of notifications
        }
      }

      //RECALCULATE ORDER NUMBERS (a message moved to a copy leaves its number to the copy)
      if (completeDeletion && predeccesorMessage != null) {                
        // validate orderNumbers
        InteractionModelUtil.ValidateMessageOrderNumbers(object1, orderNo + 1, false);        
        // Later messages in the same activation shift down by one, starting after the deleted
        // order number.
        InteractionModelUtil.ValidateStatementOrderNumbers(object1, orderNo);
      } else if (completeDeletion) {
        //recalculate chain numbers
        ReferenceCollection diagram = ModelSearchHelper.FindParentDiagram(object1);
        // A message without a predecessor starts a chain, so the chain numbers of the whole
        // diagram are renumbered from chainNo.
        InteractionModelUtil.ValidateMessageChainNumbers(diagram, chainNo, false);
      }

      //model deletion
      bool result = base.Delete(message);

      //DELTE DESTINATION BLOCK OF OBJECT2 if thered only one link (else synchronization lold problems to be solved)
      if (deletedByActivation && object2 != null) {
        // The branch list is copied into an array first, because deleting each branch would change
        // the list while it is being walked.
        IList branches = object2.getObjectPropertyValue("Branched_Activations") as IList;//branches are children now
        if (branches!=null){
          Entity[] deletables=new Entity[branches.Count] ;
          branches.CopyTo(deletables,0);
          foreach (Entity actual in deletables) {
            // Category 2 makes each branch delete as if caused by its object, which runs the
            // source block cleanup below for its messages.
            actual.setObjectPropertyValue("DeleteCategory", 2);
            actual.delete();
          }
        }//pos num would be recalculated with zero
          // The activation's own order number is read before it is deleted, so the following
          // siblings are renumbered from the right position.
          int childCount = Convert.ToInt32(object2.getPropertyValue("OrderNumber"));

          //remove model deletion (a message moved to a copy on the same lifeline leaves its activation's place to the copy's)
          bool placeTaken = false;
          foreach (Entity sibling in object2.getParent().getChildEntities())
            placeTaken |= sibling != object2 && "Activation".Equals(sibling.getUniqueName().getMetaclass()) && InteractionModelUtil.GetOrderNumber(sibling) == childCount;
          if (!placeTaken)
            InteractionModelUtil.ValidateActivationOrderNumbers(object2, childCount, false);
          //modify deletion category
          object2.setObjectPropertyValue("DeleteCategory", 2);
          
          // The destination activation is deleted last, after its branches and the renumbering.
          object2.delete();
        }
                    
      //DELETE SOURCE BLOCK
      if (deletedByObject) {
        // The source activation's position is used to close the gap left by it in the sibling
        // numbering.
        int orderNumber = Convert.ToInt32(object1.getPropertyValue("OrderNumber"));

        // if source activation contains now messages, delete it!
        IList coherentMessages = InteractionModelUtil.CollectMessagesFromActivation(object1);

        // If no predecessor message exists or the remaining one is the activation' anchor message, delete activations
        if (predeccesorMessage == null || ((object1.getObjectPropertyValue("Anchor_Activation") != null) && (coherentMessages.Count == 1))) {
          //remvove model deletion
          InteractionModelUtil.ValidateActivationOrderNumbers(object1, orderNumber, false);        

          //modify deletion category
          object1.setObjectPropertyValue("DeleteCategory", 1);
          
          // Category 1 tells the activation's handler that the deletion comes from a message,
          // which avoids deleting it a second time.
          object1.delete();
        }
      }

      // The result reports only the base message deletion; the cleanup of activations does not
      // affect it.
      return result;
    }//Delete
  }//class MessageDeletePerformer
}
