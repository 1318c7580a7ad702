// Stands in for the platform's model explorer, design storage, drag-and-drop data and chooser
// dialogs (Elrevia.Together.OpenAPI3.ModelView, DesignModel.DSModel, InternalAPI.UI.*): plain
// WinForms forms and an in-memory explorer state, enough for the diagram actions that use them.
namespace Elrevia.Together.OpenAPI3.ModelView
{
  public partial interface IModelViewTree
  {
    bool ShowDiagramContent { get; set; }
    void EditNode(int id);
  }

  public partial interface IModelElementTree : IModelViewTree
  {
  }

  public partial interface IModelTree : IModelViewTree
  {
  }

  public partial interface IModelView
  {
    IModelViewTree ModelViewTree { get; }
  }

  /// <summary>
  /// The explorer tree also knows whether it shows diagram contents and which node is being
  /// renamed.
  /// </summary>
  public partial class ModelViewTree : IModelElementTree
  {
    public bool ShowDiagramContent { get; set; }
    public int Edited { get; private set; }

    public void EditNode(int id)
    {
      SetSelection(id);
      Edited = id;
    }
  }

  public partial class ModelViewAccess : IModelView
  {
    IModelViewTree IModelView.ModelViewTree
    {
      get { return (IModelViewTree)ModelViewTree; }
    }
  }
}

namespace Elrevia.Together.DesignModel.DSModel
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial interface IDSElement
  {
    int Id { get; }
  }

  public partial interface IDSDiagram : IDSElement
  {
    bool Changed { get; set; }
  }

  public partial interface IDSDiagramStorage
  {
    IDSElement FindById(int id);
    IDSElement FindByUid(string uid);
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  using System.Collections;
  using Elrevia.Together.DesignModel.DSModel;

  /// <summary>
  /// Design storage: one record per diagram, marked when the diagram has to be saved again.
  /// </summary>
  public partial class DSDiagramStorageAccess : IDSDiagramStorage
  {
    private static DSDiagramStorageAccess instance = new DSDiagramStorageAccess();
    private Hashtable diagrams = new Hashtable();

    private class DSDiagram : IDSDiagram
    {
      public int Id { get; set; }
      public bool Changed { get; set; }
      public bool IsShortcut { get; set; }
    }

    public static IDSDiagramStorage getInstance()
    {
      return instance;
    }

    public IDSElement FindById(int id)
    {
      if (!(ModelAccess.getInstance().findElement(id) is ReferenceCollection))
        return null;
      DSDiagram d = diagrams[id] as DSDiagram;
      if (d == null)
      {
        d = new DSDiagram();
        d.Id = id;
        diagrams[id] = d;
      }
      return d;
    }

    public IDSElement FindByUid(string uid)
    {
      int id;
      return int.TryParse(uid, out id) ? FindById(id) : null;
    }
  }

  public partial class DSUtils
  {
    public static void PutDiagramToChanged(IDSDiagram diagram)
    {
      diagram.Changed = true;
    }

    public class UinHelper
    {
      /// <summary>
      /// The id part of a unique name such as "Class Diagram:12".
      /// </summary>
      public static string getUid(string uin)
      {
        int colon = uin == null ? -1 : uin.LastIndexOf(':');
        return colon < 0 ? uin : uin.Substring(colon + 1);
      }
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>
  /// The data of a drag from the model explorer: the dragged elements.
  /// </summary>
  public partial class ElementTransferDataFormat
  {
    private Element[] elements;

    public ElementTransferDataFormat(Element[] elements)
    {
      this.elements = elements;
    }

    public Element[] GetElements()
    {
      return elements;
    }
  }
}

namespace Elrevia.Together.InternalAPI.UI.Trees
{
  using System.Collections;
  using System.Windows.Forms;

  public partial class ElementTreeModel
  {
    private ArrayList roots = new ArrayList();

    public void AddRoot(int id)
    {
      roots.Add(id);
    }

    public IList Roots { get { return roots; } }
  }

  /// <summary>
  /// A tree of model elements by id; a diagram's reference is named as the element it shows.
  /// </summary>
  public partial class ElementTreeView : TreeView
  {
    private ElementTreeModel model = new ElementTreeModel();

    public bool ShowDiagramContent { get; set; }
    public ElementTreeModel TreeModel { get { return model; } }

    public void Rebuild()
    {
      Nodes.Clear();
      foreach (int id in model.Roots)
      {
        Elrevia.Together.OpenAPI3.Model.Elements.Element e = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement(id);
        Elrevia.Together.OpenAPI3.Model.Elements.Reference r = e as Elrevia.Together.OpenAPI3.Model.Elements.Reference;
        TreeNode node = new TreeNode(e == null ? id.ToString() : (r != null ? r.getEntity() : e).getPropertyValue("$name"));
        node.Tag = id;
        Nodes.Add(node);
      }
    }
  }
}

namespace Elrevia.Together.InternalAPI.UI.Choosers
{
  using System;
  using System.Collections;
  using System.Windows.Forms;
  using Elrevia.Together.InternalAPI.UI.Trees;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>
  /// A dialog choosing one model element, with OK and Cancel in a row at its foot.
  /// </summary>
  public partial class ElementChooser : Form
  {
    protected Button myButtonOK = new Button();

    public ElementChooser()
    {
      Button cancel = new Button();
      FlowLayoutPanel buttons = new FlowLayoutPanel();
      myButtonOK.Text = "OK";
      myButtonOK.DialogResult = DialogResult.OK;
      cancel.Text = "Cancel";
      cancel.DialogResult = DialogResult.Cancel;
      buttons.Dock = DockStyle.Bottom;
      buttons.FlowDirection = FlowDirection.RightToLeft;
      buttons.AutoSize = true;
      buttons.Controls.Add(cancel);
      buttons.Controls.Add(myButtonOK);
      Controls.Add(buttons);
      AcceptButton = myButtonOK;
      CancelButton = cancel;
    }

    public Element SelectedElement { get; set; }
    public string HelpKeyword { get; set; }
  }

  /// <summary>
  /// A chooser over the model's classes, listed under the project or package that holds them as
  /// the operation chooser lists operations under their class; the element given is selected.
  /// </summary>
  public partial class ClassChooser : ElementChooser
  {
    private static readonly string[] s_kinds = { "Class", "Interface", "Struct" };

    public ClassChooser(Element element, string title, string helpKeyword) : base(new ElementTreeView(new ClassTreeModel()))
    {
      Text = title;
      HelpKeyword = helpKeyword;
      ModelTree.SortType = Elrevia.Together.OpenAPI3.ModelView.ModelViewSortType.MODEL_SORT_ON;
      if (element != null)
        ModelTree.Selection.SetSelection(element.getUniqueName().getID());
    }

    protected override bool CanSelectElement(Element element)
    {
      Entity entity = Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(element);
      return entity != null && Array.IndexOf(s_kinds, entity.getUniqueName().getMetaclass()) >= 0;
    }

    /// <summary>The projects and packages that hold classes, each holding its classes.</summary>
    private class ClassTreeModel : ElementTreeModel
    {
      public ClassTreeModel()
      {
        foreach (Entity project in ModelAccess.getInstance().Projects)
          AddHolders(project);
      }

      private void AddHolders(Entity holder)
      {
        bool holds = false;
        foreach (Element child in holder.getChildEntities())
        {
          holds |= IsClass(child);
          if (child.getUniqueName().getMetaclass() == "Package")
            AddHolders((Entity)child);
        }
        if (holds)
          AddRoot(holder.getUniqueName().getID());
      }

      private static bool IsClass(Element element)
      {
        return !element.isDeleted() && Array.IndexOf(s_kinds, element.getUniqueName().getMetaclass()) >= 0;
      }

      public override bool IsElementVisible(Element element)
      {
        return base.IsElementVisible(element) && IsClass(element);
      }

      public override string GetNodeText(IModelTreeNode node)
      {
        return node.ModelElement.getPropertyValue("$qualified_name") ?? base.GetNodeText(node);
      }
    }
  }

  /// <summary>
  /// A dialog with the model tree on one tab and a list of chosen elements on the other: Add puts
  /// the element selected in the tree on the list, Remove takes the one selected in the list off it,
  /// and the buttons' states are set again after each; it reports which elements were added to and
  /// removed from the list.
  /// </summary>
  public partial class AdvancedElementChooser : ElementChooser
  {
    protected TabControl myTabs = new TabControl();
    protected TabPage myModelElementsTabPage = new TabPage();
    protected TabPage mySelectedTabPage = new TabPage();
    protected ListBox myList = new ListBox();
    private ElementTreeView tree;
    private ArrayList initial = new ArrayList();
    private Button add = new Button();
    private Button remove = new Button();

    public class ElementListItem
    {
      public ElementListItem(PropertyMap element)
      {
        ModelElement = element;
      }

      public PropertyMap ModelElement { get; private set; }

      public override string ToString()
      {
        Reference r = ModelElement as Reference;
        return (r != null ? r.getEntity() : ModelElement).getPropertyValue("$name");
      }
    }

    public AdvancedElementChooser(ElementTreeView tree)
    {
      this.tree = tree;
      tree.Dock = DockStyle.Fill;
      myList.Dock = DockStyle.Fill;
      add.Text = "Add";
      add.Dock = DockStyle.Bottom;
      add.Click += delegate { Add(ModelAccess.getInstance().findElement(tree.Selected)); };
      remove.Text = "Remove";
      remove.Dock = DockStyle.Bottom;
      remove.Click += delegate { Remove(myList.SelectedItem as ElementListItem); };
      myModelElementsTabPage.Controls.Add(tree);
      myModelElementsTabPage.Controls.Add(add);
      mySelectedTabPage.Controls.Add(myList);
      mySelectedTabPage.Controls.Add(remove);
      myTabs.TabPages.Add(myModelElementsTabPage);
      myTabs.TabPages.Add(mySelectedTabPage);
      myTabs.Dock = DockStyle.Fill;
      Controls.Add(myTabs);
      myTabs.BringToFront();
    }

    /// <summary>Lists an element the chooser accepts that is not listed yet.</summary>
    private void Add(Element element)
    {
      foreach (ElementListItem item in myList.Items)
        if (item.ModelElement == element)
          return;
      if (!CanSelectElement(element))
        return;
      AddToListBox(element, false);
      SetButtonStates();
    }

    private void Remove(ElementListItem item)
    {
      if (item == null)
        return;
      myList.Items.Remove(item);
      SetButtonStates();
    }

    public ElementTreeView ModelTree { get { return tree; } }

    /// <summary>
    /// Lists an element; one listed as already chosen is not reported as added.
    /// </summary>
    protected void AddToListBox(PropertyMap element, bool initiallyChosen)
    {
      ElementListItem item = new ElementListItem(element);
      myList.Items.Add(item);
      if (initiallyChosen)
        initial.Add(element);
    }

    public IList AddedItems
    {
      get
      {
        ArrayList result = new ArrayList();
        foreach (ElementListItem item in myList.Items)
          if (!initial.Contains(item.ModelElement))
            result.Add(item);
        return result;
      }
    }

    public IList RemovedItems
    {
      get
      {
        ArrayList listed = new ArrayList();
        foreach (ElementListItem item in myList.Items)
          listed.Add(item.ModelElement);
        ArrayList result = new ArrayList();
        foreach (PropertyMap e in initial)
          if (!listed.Contains(e))
            result.Add(new ElementListItem(e));
        return result;
      }
    }

    protected virtual void SetButtonStates()
    {
      myButtonOK.Enabled = AddedItems.Count > 0 || RemovedItems.Count > 0;
    }
  }
}

namespace Elrevia.Together.InternalAPI.UI
{
  using System.Windows.Forms;

  /// <summary>
  /// A dialog editing multi-line text.
  /// </summary>
  public partial class TextAreaEditorDlg : Form
  {
    private TextBox box = new TextBox();

    public TextAreaEditorDlg()
    {
      box.Multiline = true;
      box.Dock = DockStyle.Fill;
      Controls.Add(box);
      Button ok = new Button();
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.Dock = DockStyle.Bottom;
      Controls.Add(ok);
    }

    public string TextValue
    {
      get { return box.Text; }
      set { box.Text = value; }
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
  using System.Windows.Forms;
  using Elrevia.Together.OpenAPI3.Actions;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>
  /// Lists the registered actions that create a diagram ("$create_..._diagram") and apply to the
  /// element; the chosen one is run by the caller with the context built here.
  /// </summary>
  public partial class AddNewDiagramDlg : Form
  {
    private ListBox list = new ListBox();
    private Entity subject;
    private ReferenceCollection diagram;

    public AddNewDiagramDlg(ReferenceCollection diagram, bool displayScopeDiagrams, Entity subject)
    {
      this.diagram = diagram;
      this.subject = subject;
      list.Dock = DockStyle.Fill;
      Controls.Add(list);
      Button ok = new Button();
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.Dock = DockStyle.Bottom;
      Controls.Add(ok);
      IActionSet all = ActionsAccess.ActionRegistry.GetAllActions();
      for (int i = 0; i < all.Count; i++)
      {
        IAction a = all[i];
        if (a.Id == null || !a.Id.StartsWith("$create_") || !a.Id.EndsWith("_diagram"))
          continue;
        IActionContext c = CreateContext();
        if (a.IsApplicable(c) && a.CanApply(c))
          list.Items.Add(a.Id);
      }
    }

    private IActionContext CreateContext()
    {
      ActionContext context = new ActionContext(ActionUseArea.Browser, subject);
      context.Diagram = diagram;
      return context;
    }

    public ListBox Choices { get { return list; } }

    public IAction Action
    {
      get { return list.SelectedItem == null ? null : ActionsAccess.ActionRegistry.GetAction((string)list.SelectedItem); }
    }

    public IActionContext ActionContext
    {
      get { return list.SelectedItem == null ? null : CreateContext(); }
    }
  }
}

namespace Elrevia.Together.OpenAPI3.SCI
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class SciHelper
  {
    /// <summary>
    /// The class (or interface, struct, ...) in the element's project with the given dotted
    /// name below the project.
    /// </summary>
    public Element FindClassByFQName(string name, Element context)
    {
      Entity project = context == null ? null : context.Project;
      foreach (Entity p in ModelAccess.getInstance().Projects)
      {
        if (project != null && p != project)
          continue;
        Element found = ModelAccess.getInstance().FindByName(p.getName() + "." + name);
        if (found != null)
          return found;
      }
      return null;
    }

    /// <summary>
    /// The dotted name of an element below its project.
    /// </summary>
    public string GetElementFQN(Element element)
    {
      string name = ModelAccess.QualifiedName(element);
      return element.Project == null ? name : name.Substring(name.IndexOf('.') + 1);
    }
  }
}
