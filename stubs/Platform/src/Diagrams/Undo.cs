// Stands in for the platform's command processor and undo (Elrevia.Together.OpenAPI3.Commands,
// .Undo, InternalAPI.Util.Undo): a command runs through the IDE's undo service with the model
// journaling its changes, the diagrams are brought up to date, and the change can be undone and
// redone per diagram.
namespace Elrevia.Together.OpenAPI3.Undo
{
  public partial interface IUndoContext
  {
    string Name { get; }
    bool CanUndo { get; }
    bool CanRedo { get; }
    void Undo();
    void Redo();
  }
}

namespace Elrevia.Together.OpenAPI3.Commands
{
  using System;
  using Elrevia.Together.InternalAPI.Util.Undo;
  using Elrevia.Together.OpenAPI3.Undo;

  public partial interface IUndoableCommand
  {
    IUndoContext[] GetUndoContexts();
  }

  public partial interface ICommandProcessor
  {
    void ExecuteUndoableCommand(IUndoableCommand command);
  }

  public partial class CommandProcessorAccess
  {
    private static CommandProcessor processor = new CommandProcessor();

    public static ICommandProcessor CommandProcessor
    {
      get { return processor; }
    }
  }
}

namespace Elrevia.Together.InternalAPI.Util.Undo
{
  using System;
  using System.Collections;
  using Elrevia.Together.InternalAPI.Diagram;
  using Elrevia.Together.OpenAPI3.Commands;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Undo;

  /// <summary>
  /// The model as it was before one command ran; reverting puts every element, property and
  /// reference back as it was.
  /// </summary>
  public partial class ModelJournal
  {
    private object snapshot;
    internal Elrevia.Together.InternalAPI.Undo.IUndoService files;

    public static ModelJournal Run(Action work)
    {
      ModelJournal journal = new ModelJournal();
      journal.snapshot = ModelAccess.getInstance().takeSnapshot();
      ModelAccess.getInstance().getModelDelta().snapshotTaken(journal.snapshot);
      work();
      return journal;
    }

    /// <summary>The files the command changed go back as the IDE's undo service recorded them.</summary>
    public void Revert()
    {
      ModelAccess.getInstance().restoreSnapshot(snapshot);
      ModelAccess.getInstance().getModelDelta().snapshotRestored(snapshot);
      if (files != null && files.CanUndo)
        files.Undo();
    }
  }

  public partial class CommandProcessor : ICommandProcessor
  {
    /// <summary>
    /// Runs the command through the undo service the IDE core registered (which wraps it in an undo
    /// context of the IDE), or plainly without one, with the model journaling its changes. A command run
    /// inside another may be undone while that one runs; once that one is done, it is undone with it.
    /// </summary>
    public void ExecuteUndoableCommand(IUndoableCommand command)
    {
      Elrevia.Together.InternalAPI.Undo.IUndoService service = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService)) as Elrevia.Together.InternalAPI.Undo.IUndoService;
      depth++;
      ModelJournal journal;
      try
      {
        journal = ModelJournal.Run(delegate
        {
          if (service != null)
            service.Execute(command);
          else
            command.Execute();
        });
      }
      finally
      {
        depth--;
      }
      journal.files = service;
      DiagramManager.Instance.update();
      if (depth == 0)
      {
        foreach (object[] entry in inner)
          ((UndoContext)entry[0]).drop(entry[1]);
        inner.Clear();
      }
      IUndoContext[] contexts = command.GetUndoContexts();
      if (contexts != null)
        foreach (IUndoContext c in contexts)
        {
          UndoContext context = c as UndoContext;
          if (context != null)
          {
            object entry = context.push(command, journal);
            if (depth > 0)
              inner.Add(new object[] { context, entry });
          }
        }
    }

    private static int depth;
    /// <summary>The contexts and entries of the commands run inside the one running.</summary>
    private static ArrayList inner = new ArrayList();
  }

  /// <summary>
  /// The undo history of one diagram.
  /// </summary>
  public partial class UndoContext : IUndoContext
  {
    private static Hashtable contexts = new Hashtable();
    private string name;
    private ArrayList done = new ArrayList();
    private ArrayList undone = new ArrayList();

    private UndoContext(string name)
    {
      this.name = name;
    }

    public static IUndoContext CreateContextForDiagram(ReferenceCollection diagram)
    {
      string key = diagram == null ? "" : diagram.getUniqueName().getUin();
      UndoContext context = contexts[key] as UndoContext;
      if (context == null)
      {
        context = new UndoContext(key);
        contexts[key] = context;
      }
      return context;
    }

    public string Name { get { return name; } }
    public bool CanUndo { get { return done.Count > 0; } }
    public bool CanRedo { get { return undone.Count > 0; } }

    internal object push(IUndoableCommand command, ModelJournal journal)
    {
      object[] entry = new object[] { command, journal };
      done.Add(entry);
      undone.Clear();
      return entry;
    }

    internal void drop(object entry)
    {
      done.Remove(entry);
    }

    public void Undo()
    {
      if (!CanUndo)
        return;
      object[] last = (object[])done[done.Count - 1];
      done.RemoveAt(done.Count - 1);
      ((ModelJournal)last[1]).Revert();
      undone.Add(last[0]);
      DiagramManager.Instance.update();
    }

    public void Redo()
    {
      if (!CanRedo)
        return;
      IUndoableCommand command = (IUndoableCommand)undone[undone.Count - 1];
      undone.RemoveAt(undone.Count - 1);
      ModelJournal journal = ModelJournal.Run(command.Execute);
      done.Add(new object[] { command, journal });
      DiagramManager.Instance.update();
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Utils
{
  using System;
  using System.Drawing;
  using System.Globalization;

  /// <summary>
  /// Colours are stored in the model as "r,g,b".
  /// </summary>
  public partial class ColorUtils
  {
    public static string getColorString(Color color)
    {
      return color.R + "," + color.G + "," + color.B;
    }

    public static Color getColorFromString(string value)
    {
      string[] parts = value.Split(',');
      if (parts.Length == 3)
        return Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()));
      return Color.FromName(value.Trim());
    }
  }
}
