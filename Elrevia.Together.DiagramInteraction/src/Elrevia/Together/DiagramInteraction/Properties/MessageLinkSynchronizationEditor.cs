/*
 * Supplies the choice list for a message link's synchronization setting under the id
 * "$editor.messagelink.synchronization". The synchronization property names this same id as its
 * editor. Each of five rows pairs a value with a key that is passed with the core resource
 * provider.
 */
using System;

using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Properties
{
  public class MessageLinkSynchronizationEditor : ComboBoxEditor
  {
    public MessageLinkSynchronizationEditor()
        : base("$editor.messagelink.synchronization", true)
    {
      String[,] labels = 
        {
          { "asynchronous", "Synchronization.asynchronous" },
          { "call", "Synchronization.call" },
          { "nowait", "Synchronization.nowait" },
          { "synchronous", "Synchronization.synchronous" },
          { "wait", "Synchronization.wait" }
        };

      SetValues(labels, ResourcesAccess.ResManager.CoreResourceProvider());
    }
  }
}
