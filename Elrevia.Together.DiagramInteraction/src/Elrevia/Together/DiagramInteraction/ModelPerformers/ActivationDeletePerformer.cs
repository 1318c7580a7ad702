using System;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
   /// <summary>
   /// - Model performer for deleting Activations in Sequence Diagrams
   /// </summary>
   public class ActivationDeletePerformer : DMDeletePerformer {
     
      protected override bool Delete(Entity activation) {
         // A null or already deleted activation counts as done, which stops repeated passes when
         // cascaded deletes reach it again.
         if (activation == null || activation.isDeleted() == true) {
            return true;
         } 
         // A DeleteCategory of 1 or 2 marks why this activation is being deleted, and each one
         // skips the matching cascade below.
         bool bDeleteActionMessages = InteractionModelUtil.CheckDeleteCategory(activation,1) == false;
         bool bDeleteCallerMessage  = InteractionModelUtil.CheckDeleteCategory(activation,2) == false;
         if (bDeleteActionMessages == true ) {
            //delete "action messages" except Activation
            // "action messages" are children of Activation
            for (EntityEnumeration children = activation.childEntities(); children.hasMoreElements();) {
               Entity child = children.next();
               // Nested activations are left alone; only the other children get category 2, so
               // their own cascade does not come back to this activation.
               if ("Activation".Equals( child.getUniqueName().getMetaclass()) == false && child.isDeleted() == false ) {
                  child.setObjectPropertyValue("DeleteCategory",2);
                  child.delete();
               }
            }
         }
         // A branched activation (one with Anchor_Activation set) keeps its caller message.
         if (bDeleteCallerMessage == true && activation.getObjectPropertyValue("Anchor_Activation") == null) {
            // deleting caller message - the message binded to this Activation
		    Entity callerMessage = InteractionModelUtil.GetPredecessorMessage( activation);
            if (callerMessage != null && callerMessage.isDeleted() == false) {
               // Category 1 tells this performer not to cascade back to this activation.
               callerMessage.setObjectPropertyValue("DeleteCategory",1);
               callerMessage.delete();
            }
         }	  
         // -1 means no anchor; otherwise the activation is detached from the branched parent it
         // hangs on once its messages are gone, so that each of them renumbers its anchor's later
         // messages with the ones still left in it.
         int anchroId = InteractionModelUtil.GetObjectPropertyValueAsInteger(activation,"Anchor_Activation");
         if (anchroId != -1 ) {
			 Entity branchedParentActivation = ModelAccess.getInstance().findElement(anchroId) as Entity;
			 InteractionModelUtil.RemoveBranchedActivation(branchedParentActivation,activation);
		 }
         return base.Delete(activation);
      }
   }
}
