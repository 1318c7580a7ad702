// Stands in for the platform's model helpers: searching, link templates, the model clipboard
// (copy, move, paste as shortcut) and batches.
namespace Elrevia.Together.OpenAPI3.Model.Utils
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class ModelSearchHelper
  {
    public static Entity FindParentByMetaclass(Element element, string metaclass)
    {
      for (Entity e = GetEntity(element); e != null; e = e.getParent())
        if (e.getUniqueName().getMetaclass() == metaclass)
          return e;
      return null;
    }

    /// <summary>
    /// The first class or package diagram inside the package (or project) that holds the entity.
    /// </summary>
    public static ReferenceCollection FindDefaultClassDiagram(Entity entity)
    {
      for (Entity container = entity; container != null; container = container.getParent())
      {
        foreach (Element child in container.getChildEntities())
        {
          ReferenceCollection rc = child as ReferenceCollection;
          if (rc != null && (rc.getUniqueName().getMetaclass() == "Class Diagram" || rc.getUniqueName().getMetaclass() == "Package Diagram"))
            return rc;
        }
      }
      return null;
    }
  }

  public partial class TemplateHelper
  {
    public static void CreateTemplateForLink(ref Entity template, Entity source, Entity destination)
    {
      if (template == null)
        template = ModelAccess.getInstance().createEntityTemplate();
      template.setObjectPropertyValue("Source", source);
      template.setObjectPropertyValue("Destination", destination);
    }

    public static Reference CreateTemplateForLinkReference(Reference source, Reference destination)
    {
      ReferenceCollection template = ModelAccess.getInstance().createReferenceCollectionTemplate();
      template.setObjectPropertyValue("Source", source);
      template.setObjectPropertyValue("Destination", destination);
      return template;
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.Batch
{
  using System;

  public delegate object ModelBatch(params object[] arguments);

  public partial class ModelTransactionHelper
  {
    public object ExecuteBatchProcess(ModelBatch batch, object[] arguments)
    {
      return batch(arguments);
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial interface ICopyHelper
  {
    bool CanMoveTo(Element element, Entity parent, Entity template);
    bool CanMoveTo(IList elements, Entity parent, Entity template);
    void MoveTo(Element element, Entity parent, Entity template);
    void MoveTo(IList elements, Entity parent, Entity template);
    bool CanCopyTo(IList elements, Entity parent, Entity template);
    void CopyTo(IList elements, Entity parent, Entity template);
    bool CanPasteShortcut(IList elements, Entity parent, Entity template);
    void PasteShortcuts(IList elements, Entity parent, Entity template);
  }

  public partial interface IModelClipboard
  {
    bool IsEmpty { get; }
    bool IsCopied { get; }
    void Copy(IList elements);
    void Cut(IList elements);
    void Clear();
    bool CanPasteShortcut(Element parent, Element virtualShortcutParent);
    bool PasteShortcut(Element parent, Element virtualShortcutParent);
  }

  public partial class UndoUtils
  {
    public static void CopyElements(IList elements, Entity parent, Entity template)
    {
      ModelAccess.getInstance().getCopyHelper().CopyTo(elements, parent, template);
    }

    public static void MoveElements(IList elements, Entity parent, Entity template)
    {
      ModelAccess.getInstance().getCopyHelper().MoveTo(elements, parent, template);
    }

    public static void PasteShortcuts(IList elements, Entity parent, Entity template)
    {
      ModelAccess.getInstance().getCopyHelper().PasteShortcuts(elements, parent, template);
    }
  }
}

namespace Elrevia.Together.InternalAPI.Model
{
  using System;
  using System.Collections;
  using System.Drawing;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
  using Elrevia.Together.OpenAPI3.Model.Utils;

  /// <summary>
  /// Copies, moves and pastes elements as the model clipboard does; each paste asks the
  /// PASTE_ELEMENT performer of the element's kind first. A template may name the reference to put
  /// the result under ("ParentReference") and where ("Location").
  /// </summary>
  public partial class ModelClipboardImpl : ICopyHelper, IModelClipboard
  {
    private ArrayList content = new ArrayList();
    private bool copied = false;

    public bool IsEmpty { get { return content.Count == 0; } }
    public bool IsCopied { get { return copied; } }

    public void Copy(IList elements)
    {
      setContent(elements, false);
    }

    public void Cut(IList elements)
    {
      setContent(elements, true);
    }

    private void setContent(IList elements, bool cut)
    {
      Clear();
      foreach (Element e in elements)
      {
        content.Add(e);
        if (cut && e is Element)
          ((Element)e).m_cut = true;
      }
      copied = !cut;
    }

    public void Clear()
    {
      foreach (object e in content)
        if (e is Element)
          ((Element)e).m_cut = false;
      content.Clear();
      copied = false;
    }

    /// <summary>
    /// The clipboard's elements go onto the active diagram as shortcuts, at the location the
    /// template carries.
    /// </summary>
    public bool CanPasteShortcut(Element parent, Element virtualShortcutParent)
    {
      return !IsEmpty && ActiveDiagram != null && CanPasteShortcut(content, ActiveDiagram, (Entity)virtualShortcutParent);
    }

    public bool PasteShortcut(Element parent, Element virtualShortcutParent)
    {
      if (!CanPasteShortcut(parent, virtualShortcutParent))
        return false;
      PasteShortcuts(content, ActiveDiagram, (Entity)virtualShortcutParent);
      return true;
    }

    private static ReferenceCollection ActiveDiagram
    {
      get
      {
        Elrevia.Together.OpenAPI3.Diagram.IDiagram d = Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.ActiveDiagram;
        return d == null ? null : d.DiagramReference;
      }
    }

    private static Reference targetReference(Entity parent, Entity template)
    {
      Reference r = template == null ? null : template.getObjectPropertyValue("ParentReference") as Reference;
      if (r == null)
        r = parent as Reference;
      return r;
    }

    private static void place(Reference r, Entity template)
    {
      if (r == null || template == null)
        return;
      object location = template.getObjectPropertyValue("Location");
      if (location is Point && template.getObjectPropertyValue("SkipLocation") == null)
      {
        Point p = (Point)location;
        r.setPropertyValue("bounds", p.X + "," + p.Y + ",0,0");
      }
    }

    /// <summary>
    /// Asks the PASTE_ELEMENT performer for the element's kind, the target's kind and language;
    /// without one an element may go anywhere except into itself.
    /// </summary>
    private static bool canPaste(Entity entity, Entity parent)
    {
      Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer performer =
        PerformerRegistry.Find<Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer>(PerformerCategory.PASTE_ELEMENT, entity.getUniqueName().getMetaclass(),
                               parent.getUniqueName().getMetaclass(), parent.Language);
      if (performer == null)
        performer = new Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer();
      return performer.IsMovable(entity, parent, null);
    }

    public bool CanMoveTo(Element element, Entity parent, Entity template)
    {
      Entity entity = ModelSearchHelper.GetEntity(element);
      return entity != null && parent != null && !entity.isDeleted() && canPaste(entity, parent);
    }

    public bool CanMoveTo(IList elements, Entity parent, Entity template)
    {
      foreach (Element e in elements)
        if (!CanMoveTo(e, parent, template))
          return false;
      return elements.Count > 0;
    }

    /// <summary>
    /// Moves the element under the new parent; a reference moved on its own diagram goes under
    /// the template's "ParentReference" there.
    /// </summary>
    public void MoveTo(Element element, Entity parent, Entity template)
    {
      if (!CanMoveTo(element, parent, template))
        return;
      Entity entity = ModelSearchHelper.GetEntity(element);
      Reference reference = element as Reference;
      Reference parentRef = targetReference(parent, template);
      if (reference != null && parentRef != null && parentRef.getReferenceCollection() == reference.getReferenceCollection())
      {
        reference.getReferenceCollection().move(reference, parentRef as Reference);
        place(reference, template);
      }
      if (entity.getParent() != parent && !(entity is Link))
        ModelAccess.getInstance().Move(entity, parent);
    }

    public void MoveTo(IList elements, Entity parent, Entity template)
    {
      foreach (Element e in new ArrayList(elements))
        MoveTo(e, parent, template);
    }

    public bool CanCopyTo(IList elements, Entity parent, Entity template)
    {
      foreach (Element e in elements)
      {
        Entity entity = ModelSearchHelper.GetEntity(e);
        if (entity == null || parent == null || entity is Link || !canPaste(entity, parent))
          return false;
      }
      return elements.Count > 0;
    }

    public void CopyTo(IList elements, Entity parent, Entity template)
    {
      if (!CanCopyTo(elements, parent, template))
        return;
      foreach (Element e in elements)
      {
        Entity copy = copyEntity(ModelSearchHelper.GetEntity(e), parent);
        Reference parentRef = targetReference(parent, template);
        if (copy != null && parentRef != null)
          place(parentRef.addReference(copy, null), template);
      }
    }

    private static Entity copyEntity(Entity source, Entity parent)
    {
      Entity copy = ModelAccess.getInstance().CreateEntity(parent, source.getUniqueName().getMetaclass(), source.getName());
      foreach (DictionaryEntry p in source.m_properties)
        copy.m_properties[p.Key] = p.Value;
      foreach (Element child in source.getChildEntities())
        if (child is Entity && !(child is Link) && !(child is Reference))
          copyEntity((Entity)child, copy);
      return copy;
    }

    /// <summary>Whether each element may go onto the diagram as a shortcut: one it does not show yet, of a kind it draws as a node or link.</summary>
    public bool CanPasteShortcut(IList elements, Entity parent, Entity template)
    {
      Reference parentRef = targetReference(parent, template);
      if (parentRef == null)
        parentRef = parent as ReferenceCollection;
      if (parentRef == null)
        return false;
      ReferenceCollection rc = parentRef.getReferenceCollection();
      foreach (Element e in elements)
      {
        Entity entity = ModelSearchHelper.GetEntity(e);
        if (entity == null || rc.findReference(entity.getUniqueName().getID()) != null
            || Elrevia.Together.InternalAPI.Diagram.DiagramRegistry.Find(Elrevia.Together.InternalAPI.Diagram.DiagramRegistry.Viewmaps,
              entity.getUniqueName().getMetaclass(), rc.getUniqueName().getMetaclass(), entity.getPropertyValue("$language")) == null)
          return false;
      }
      return elements.Count > 0;
    }

    public void PasteShortcuts(IList elements, Entity parent, Entity template)
    {
      Reference parentRef = targetReference(parent, template);
      if (parentRef == null)
        parentRef = parent as ReferenceCollection;
      if (parentRef == null)
        return;
      foreach (Element e in elements)
      {
        Reference r = parentRef.addReference(ModelSearchHelper.GetEntity(e), null);
        if (r != null)
        {
          r.setPropertyValue("Shortcut", bool.TrueString);
          place(r, template);
        }
      }
    }
  }
}
