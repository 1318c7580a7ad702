/*
 * Turns selected model elements into sequence-diagram content in one of two ways: it adds calls
 * under messages already on a diagram, or it creates a new interaction diagram for one selected
 * method. Both paths build a MethodSelection of calls and let the user confirm it in an
 * ExpertDialog. On OK, each call goes to a MessageProcessor through a ProxySDAFactory and an
 * ObjectRegistry that maps participants to diagram objects. The registry lives in a field for one
 * run and is cleared by ReleaseRegistry. The progress field is shared by every step that reports
 * progress.
 */
using System;
using System.Collections;
using Elrevia.Together.Sdr.Utils;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.IDECore.Output;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Elrevia.Together.Sdr.Gsd.Dsp;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.HyperLinks;
using Elrevia.SCI;
using Elrevia.Together.Sdr;

internal
class SequenceDiagramBuilder
{
  private ObjectRegistry objectRegistry;
  /// <summary>
  /// Only elements whose event is a message with an operation are kept. The messages and operations
  /// lists stay in matching order because ProcessMessageBatch pairs message i with call i.
  /// </summary>
  internal void BuildSequenceDiagram(IList elements, ReferenceCollection diagram)
  {
    if (diagram == null)
    {
      MessageLog.WriteToIde(Resources2.GetString2("$messageCouldntFindDiagramForElement"));
      return;
    }

    SdaModel model = SdaModelAccess.Instance.setupModel(diagram);
    ArrayList messages = new ArrayList();
    ArrayList operations = new ArrayList();
    foreach (Element element in elements)
    {
      SdaProcessingEvent processingEvent = model.getProcessingEvent(element);
      if (processingEvent is SdaMessage && ((SdaMessage) processingEvent).Operation != null)
      {
        messages.Add(processingEvent);
        operations.Add(((SdaMessage) processingEvent).Operation);
      }
    }

    if (operations.Count == 0)
    {
      MessageLog.WriteToIde(Resources2.GetString2("$messageCouldntMethod"));
      return;
    }

    SdrSettings settings = new SdrSettings();
    settings.LoadSettings((Entity) null);
    MethodSelection selection = new MethodSelection((Elrevia.Together.Sdr.Utils.SdrProgress) null);
    // Unlike CreateDiagramFromSelection, this path uses fixed values for the nesting limit and the
    // self-message option instead of reading them from SdrSettings.
    selection.SetMaxCallNesting(1);
    selection.SetIncludeSelfMessages(true);
    foreach (SciMethod operation in operations)
    {
      selection.AddMethod(operation);
    }

    // A count of one or less is reported as nothing to create, and the run ends before the dialog
    // is shown.
    if (selection.GetCallCount() <= 1)
    {
      MessageLog.WriteIfEnabled(Resources2.GetString2("$messageNothingToCreate"));
      return;
    }

    Elrevia.Together.Sdr.Utils.SdrProgress dialogProgress = new Elrevia.Together.Sdr.Utils.SdrProgress();
    dialogProgress.start(7);
    ExpertDialog dialog = new ExpertDialog(selection, dialogProgress);
    dialogProgress.finish();
    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
    {
      try
      {
        SdaFactory factory = new ProxySDAFactory(model.Factory, progress);
        objectRegistry = new ObjectRegistry(factory);
        // Objects already on the diagram are registered first, so calls to the same participant
        // reuse the existing object instead of adding a new one.
        this.RegisterExistingObjects(diagram, model);
        int index = 0;
        foreach (SdaMessage message in messages)
        {
          ModelTransactionHelper transactionHelper = ModelAccess.getInstance().getTransactionHelper();
          // Each message is processed in its own model batch through the transaction helper. The
          // argument order must match the unpacking in ProcessMessageBatch, and index advances
          // once per message.
          ModelBatch batch = new ModelBatch(this.ProcessMessageBatch);
          object[] arguments = {selection, message, index++, factory};
          transactionHelper.ExecuteBatchProcess(batch, arguments);
        }
      }
      catch (BatchException)
      {
      }
      catch (Exception)
      {
      }
      finally
      {
        // Runs whether processing succeeded or threw, so the selection and the registry are
        // released after every confirmed run.
        if (selection != null)
        {
          selection.Release();
        }

        this.ReleaseRegistry();
      }
    }
  }

  /// <summary>
  /// Processes the call at the given index under the given message, with the factory in batch mode
  /// until the finally block. Progress is started only when there are more than 10 calls.
  /// Exceptions from processing are caught here, and the method always returns null.
  /// </summary>
  private object ProcessMessageBatch(params object[] arguments)
  {
    MethodSelection selection = (MethodSelection) arguments[0];
    SdaMessage message = (SdaMessage) arguments[1];
    int index = (int) arguments[2];
    SdaFactory factory = (SdaFactory) arguments[3];
    MessageCall[] calls = selection.GetCalls();
    MessageCall call = calls[index];
    int callCount = selection.GetCallCount();
    if (callCount > 10)
    {
      progress.start(callCount);
    }

    try
    {
      factory.startBatchMode();
      MessageProcessor processor = new MessageProcessor(factory, objectRegistry);
      processor.Process(call, message);
    }
    catch (BatchException)
    {
    }
    catch (Exception)
    {
    }
    finally
    {
      progress.finish();
      factory.endBatchMode();
    }

    return null;
  }

  private void RegisterExistingObjects(ReferenceCollection diagram, SdaModel model)
  {
    // Only children whose metaclass is Object are considered. Those whose key is null, because
    // they have no name or no class, are left out.
    EntityEnumeration children = diagram.childEntities();
    while (children.hasMoreElements())
    {
      Entity child = children.next();
      string metaclass = child.getUniqueName().getMetaclass();
      if ("Object".Equals(metaclass))
      {
        SdaObject sdaObject = model.getObject(child);
        string key = ObjectRegistry.GetObjectKey(sdaObject);
        if (key != null)
        {
          objectRegistry.Register(key, sdaObject);
        }
      }
    }
  }

  /// <summary>
  /// Only the first element is examined. It must map to a source method whose containing package or
  /// project accepts a new interaction diagram; otherwise null is returned. The selection then uses
  /// that container's settings. Null is also returned on Cancel or when no model could be created.
  /// </summary>
  internal ReferenceCollection CreateDiagramFromSelection(IList elements)
  {
    Entity containingPackage = null;
    SciMethod method = null;
    foreach (Entity element in elements)
    {
      SciElement sciElement = ModelElementLocator.GetSciElement(element);
      if (!(sciElement is SciMethod))
      {
        MessageLog.WriteToIde(Resources2.GetString2("$noOperationSelected"));
        return null;
      }

      containingPackage = ModelElementLocator.GetContainingPackage(element);
      if (containingPackage == null)
      {
        MessageLog.WriteToIde(Resources2.GetString2("$messageCouldntFindContainingPackage"));
        return null;
      }

      if (!this.CanCreateDiagram(containingPackage))
      {
        return null;
      }

      method = (SciMethod) sciElement;
      break;
    }

    SdrSettings settings = new SdrSettings();
    settings.LoadSettings(containingPackage);
    Elrevia.Together.Sdr.Utils.SdrProgress setupProgress = new Elrevia.Together.Sdr.Utils.SdrProgress();
    setupProgress.start(settings.MaxCallNestingNum * 7);
    MethodSelection selection = new MethodSelection(setupProgress);
    selection.SetMaxCallNesting(settings.MaxCallNestingNum);
    selection.SetIncludeSelfMessages(settings.IncludeSelfMessages);
    selection.AddMethod(method);
    ExpertDialog dialog = new ExpertDialog(selection, setupProgress);
    setupProgress.finish();
    ReferenceCollection diagram = null;
    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
    {
      selection.PrepareCalls();
      SdaModel model = this.CreateDiagram(containingPackage, selection);
      if (model != null)
      {
        diagram = model.CorrespondingDiagram;
      }
    }

    // Reached on both OK and Cancel, so the selection and any registry left over from the run are
    // released before returning.
    if (selection != null)
    {
      selection.Release();
    }

    this.ReleaseRegistry();
    return diagram;
  }

  /// <summary>
  /// Names the diagram Class.method after the root call's operation, fills it from calls[0], and
  /// links the method's model element to the diagram. Returns null when there are no calls or no
  /// model could be set up.
  /// </summary>
  private SdaModel CreateDiagram(Entity containingPackage, MethodSelection selection)
  {
    MessageCall[] calls = selection.GetCalls();
    if (calls.Length == 0)
    {
      return null;
    }

    SdaModel model;
    SciMethod operation = calls[0].getOperation();
    Element methodElement = ModelElementLocator.GetModelElement(operation);
    string className = operation.ContainingClass.Name;
    string methodName = operation.Name;
    model = this.CreateModel(containingPackage, className + "." + methodName);
    if (model == null)
    {
      MessageLog.WriteToIde(Resources2.GetString2("$coudntCreateSD"));
      return null;
    }

    int callCount = selection.GetCallCount();
    if (callCount > 10)
    {
      progress.start(callCount);
    }

    try
    {
      object[] arguments = {calls[0], model};
      this.FillDiagramBatch(arguments);
      this.AddHyperlink(methodElement, model);
    }
    finally
    {
      progress.finish();
    }

    return model;
  }

  /// <summary>
  /// Has the same object(params object[]) signature as ProcessMessageBatch, which is passed as a
  /// ModelBatch, but it is called directly here. An argument of the wrong type becomes null through
  /// as.
  /// </summary>
  private object FillDiagramBatch(params object[] arguments)
  {
    try
    {
      this.FillDiagram(arguments[0] as MessageCall, arguments[1] as SdaModel);
    }
    catch (BatchException)
    {
    }
    catch (Exception)
    {
    }
    finally
    {
      progress.finish();
    }

    return (object) null;
  }

  private void ReleaseRegistry()
  {
    if (objectRegistry != null)
    {
      objectRegistry.ClearObjects();
      objectRegistry = null;
    }
  }

  /// <summary>
  /// Builds a fresh factory and registry and creates an actor object that sends the initial message
  /// to the root call's target. It copies the call's operation, parameters, return value and
  /// creation and destruction flags onto that message, then lets MessageProcessor add the nested
  /// calls. The registry is released in finally, so its objects never carry over to a later run.
  /// </summary>
  private void FillDiagram(MessageCall call, SdaModel model)
  {
    SdaFactory factory = new ProxySDAFactory(model.Factory, progress);
    objectRegistry = new ObjectRegistry(factory);
    SdaObject actor = factory.createObject();
    actor.setProperty(SdaProperties.STEREOTYPE, StereotypeValues.ACTOR);
    SdaObject target = objectRegistry.GetOrCreateObject(call, (SdaProcessingEvent) null);
    SdaMessage initialMessage = factory.createInitialMessage(actor, target);
    if (initialMessage == null)
    {
      MessageLog.WriteIfEnabled(Resources2.GetString2("$messageInitialMsgIsNull"));
      return;
    }

    initialMessage.Operation = call.getOperation();
    initialMessage.Parameters = call.GetParameters();
    initialMessage.Return = call.GetReturnValue();
    initialMessage.Creation = call.isCreation();
    initialMessage.Destruction = call.isDestruction();
    try
    {
      MessageProcessor processor = new MessageProcessor(factory, objectRegistry);
      processor.Process(call, initialMessage);
    }
    catch (BatchException)
    {
    }
    catch (Exception)
    {
    }
    finally
    {
      this.ReleaseRegistry();
    }
  }

  /// <summary>
  /// Returns the highest numeric suffix plus one among diagrams whose names start with baseName.
  /// The bare base name counts as 0, and with no such diagram the result is 0. For example, A.run
  /// and A.run(2) give 3. Parentheses are optional, so A.run5 counts as 5, while A.runner fails to
  /// parse and is skipped.
  /// </summary>
  private int GetNextDiagramIndex(Entity container, string baseName)
  {
    EntityEnumeration children = ((Container) container).children();
    int maxIndex = -1;
    while (children.hasMoreElements())
    {
      Entity child = children.next();
      if ("Interaction Diagram".Equals(child.getUniqueName().getMetaclass()))
      {
        string suffix = ((PropertyMap) child).getPropertyValue("$name");
        if (suffix != null)
        {
          if (suffix.StartsWith(baseName))
          {
            suffix = suffix.Substring(baseName.Length);
            if (suffix.StartsWith("("))
            {
              suffix = suffix.Substring(1);
            }

            if (suffix.EndsWith(")"))
            {
              suffix = suffix.Substring(0, suffix.Length - 1);
            }

            int index;
            if ("".Equals(suffix))
            {
              index = 0;
            }
            else
            {
              try
              {
                index = int.Parse(suffix);
              }
              catch (Exception)
              {
                MessageLog.WriteDebug("Can\'t get diagram\'s name");
                continue;
              }
            }

            if (index > maxIndex)
            {
              maxIndex = index;
            }
          }
        }
      }
    }

    return maxIndex = maxIndex + 1;
  }

  private SdaModel CreateModel(Entity container, string baseName)
  {
    SdaModel model = SdaModelAccess.Instance.setupModel(container);
    int index = this.GetNextDiagramIndex(container, baseName);
    string diagramName;
    // Index 0 keeps the bare base name; any other index gives a name like A.run(3). The name is
    // applied only if the diagram allows it to be set.
    if (index == 0)
    {
      diagramName = baseName;
    }
    else
    {
      object[] nameParts = {baseName, "(", index, ")"};
      diagramName = string.Concat(nameParts);
    }

    if (model != null)
    {
      if (model.CorrespondingDiagram.canSetPropertyValue("$name", diagramName))
      {
        model.CorrespondingDiagram.setPropertyValue("$name", diagramName);
      }
    }

    return model;
  }

  /// <summary>
  /// Returns false for a null container or when the permission check itself throws.
  /// </summary>
  private bool CanCreateDiagram(Entity container)
  {
    if (container == null)
    {
      return false;
    }

    try
    {
      return ((Container) container).canCreateChildEntity("Interaction Diagram", (Entity) null);
    }
    catch (Exception)
    {
      return false;
    }
  }

  /// <summary>
  /// The hyperlink is added only when a URL item could be created for the new diagram.
  /// </summary>
  private void AddHyperlink(Element methodElement, SdaModel model)
  {
    IUrlItem urlItem = HyperlinkManagerAccess.HyperlinkManager.CreateUrlItem(model.CorrespondingDiagram);
    if (urlItem != null)
    {
      HyperlinkManagerAccess.HyperlinkManager.AddHyperlink(methodElement, urlItem.Url);
    }
  }

  /// <summary>
  /// Used by CreateDiagram, FillDiagramBatch, ProcessMessageBatch and each ProxySDAFactory. It is
  /// started only for runs of more than 10 calls, but it is finished in finally blocks either way.
  /// </summary>
  private Elrevia.Together.Sdr.Utils.SdrProgress progress = new Elrevia.Together.Sdr.Utils.SdrProgress();
}
