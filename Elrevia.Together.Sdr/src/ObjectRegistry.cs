/*
 * Keeps one diagram object per participant, keyed by display name and qualified class name, so
 * repeated calls to the same participant share one object. Objects already on a diagram are added
 * with Register, and new ones are created by GetOrCreateObject through the factory. Descriptors
 * that were given an object are remembered, so ClearObjects can detach them as well as empty the
 * table.
 */
using System.Collections;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.SCI;

internal
class ObjectRegistry
{
  private SdaFactory factory;
  private Hashtable objects = new Hashtable();
  private ArrayList descriptors = new ArrayList();
  internal ObjectRegistry(SdaFactory sdaFactory)
  {
    factory = sdaFactory;
  }

  internal void ClearObjects()
  {
    objects.Clear();
    foreach (ObjectDescriptor descriptor in descriptors)
    {
      descriptor.SetSdaObject(null);
    }

    descriptors.Clear();
  }

  /// <summary>
  /// Keeps the first object registered for a key. Later duplicates are ignored.
  /// </summary>
  internal void Register(string key, SdaObject sdaObject)
  {
    if (!objects.ContainsKey(key))
    {
      objects.Add(key, sdaObject);
    }
  }

  /// <summary>
  /// Builds the same name:class key that GetOrCreateObject uses, so a and pkg.Node give a:pkg.Node.
  /// Returns null when the name is empty or the class is unknown, so such objects are never
  /// registered.
  /// </summary>
  internal static string GetObjectKey(SdaObject sdaObject)
  {
    string name = sdaObject.Name;
    if (name == null || name.Length == 0)
    {
      return null;
    }

    SciClass objectClass = sdaObject.ObjectClass;
    if (objectClass == null)
    {
      return null;
    }

    string key = name + ":" + objectClass.QualifiedName;
    return key;
  }

  internal SdaObject GetOrCreateObject(MessageCall call, SdaProcessingEvent processingEvent)
  {
    SdaObject sdaObject = null;
    // Self and inherited calls go to the object receiving the current event: the message's
    // destination, or otherwise the event's own object. A self call always reuses that object. An
    // inherited call reuses it only when its class is the target class or a subclass of it;
    // otherwise lookup falls through to the descriptor.
    if (call.IsSelfCall() || call.IsInheritedCall())
    {
      if (processingEvent is SdaMessage)
      {
        SdaMessage message = (SdaMessage) processingEvent;
        sdaObject = message.DestinationObject;
      }
      else if (processingEvent != null)
      {
        sdaObject = processingEvent.Object;
      }

      if (sdaObject != null)
      {
        if (call.IsSelfCall())
        {
          return sdaObject;
        }

        SciClass targetClass = call.GetTarget().GetClass();
        SciClass objectClass = sdaObject.ObjectClass;
        if (targetClass.Equals(objectClass) || ClassHierarchy.IsSubclassOf(objectClass, targetClass, true))
        {
          return sdaObject;
        }
      }
    }

    ObjectDescriptor descriptor = call.GetTarget();
    sdaObject = descriptor.GetSdaObject();
    if (sdaObject != null)
    {
      return sdaObject;
    }

    string name = descriptor.GetDisplayName();
    SciClass descriptorClass = descriptor.GetClass();
    string key = name + ":" + descriptorClass.QualifiedName;
    if (objects.ContainsKey(key))
    {
      sdaObject = (SdaObject) objects[key];
      return sdaObject;
    }

    sdaObject = factory.createObject();
    objects.Add(key, sdaObject);
    sdaObject.Name = descriptor.GetDisplayName();
    sdaObject.ObjectClass = descriptorClass;
    descriptor.SetSdaObject(sdaObject);
    MessageLog.WriteNewObject(sdaObject);
    descriptors.Add(descriptor);
    return sdaObject;
  }
}
