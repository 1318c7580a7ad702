using System.Collections;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
   /// <summary>
   /// - Model performer for 'deleting' Links in Sequence Diagrams
   /// - here deleting collaboration link also deletes all messages to the object
   /// since we need to delete CollaborationLink as well as all the associated Messages, 
   /// we use model performer as against deleting the whole collection (in the diagram elementlistener)
   /// </summary>
   public class CollaborationLinkDeletePerformer : DMDeletePerformer {
     
      protected override bool Delete(Entity collabLink) {
         if (collabLink == null || collabLink.isDeleted() == true) {
            return true;
         }

         Entity source       = collabLink.getParent();
         Entity destination  = ((Link) collabLink).Destination as Entity;
         // Source and destination are read before the link is deleted, since the message search
         // below needs both.
         bool bDelete = base.Delete( collabLink);

         // Category 8 means the link delete came from a cascade, so the messages are not collected
         // again.
         bool bDeleteMessages = InteractionModelUtil.CheckDeleteCategory(collabLink,8) == false ;
         if (bDeleteMessages == true ) {
		    Entity messageDestination = null;
            IList messages = InteractionModelUtil.CollectMessagesToObject(source,destination,ref messageDestination);
            for (int i = 0; i < messages.Count; i++) {
               Entity message = messages[i] as Entity;
               if (message.isDeleted() == false) {
                  // Category 4 records that the message went with its object link.
                  message.setObjectPropertyValue("DeleteCategory",4);
                  message.delete();
               }
            }
         }          
         // Returns the result of the link deletion itself, whatever the message deletions did.
         return bDelete;
      }
   }
}
