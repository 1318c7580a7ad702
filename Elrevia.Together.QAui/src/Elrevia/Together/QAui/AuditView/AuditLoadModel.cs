/*
 * Reads a saved XML audit report, keeps the findings whose file belongs to the open project, and
 * adds each one to the results list as an audit message. Load first gathers the project's source
 * file names through buildFiles. It then walks the report's audit nodes, reporting progress and
 * stopping on cancel. Each kept node becomes a LoadedAuditMessage, which builds its nested
 * findings recursively and a LoadedPosition that turns the stored line or offsets into a code
 * element. Progress connects the IDE progress indicator to the job control that the loop polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Elrevia.SCI;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.descriptor;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.InternalAPI;

using Elrevia.Together.QAui.Core.ListModel;

using java.lang;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using com.elrevia.velbero.@internal.apt;
using Exception = System.Exception;


namespace Elrevia.Together.QAui.AuditView
{
  /// <summary>
  /// Adds no state of its own: every argument goes to the base model, whose Project, List,
  /// Analyzer, Type and m_Progress members Load uses.
  /// </summary>
  internal class AuditLoadModel: AuditRunModel
  {
    internal AuditLoadModel(IStaticAnalyzer analizer, ILogListener items,
      Elrevia.Together.QAui.Core.Registry.AuditItem root, ArrayList modelSelection,
      string selection, string Language, string platform)
      : base(analizer, items, root, modelSelection, selection, Language, platform)
    {
    }

    /// Собирает имена файлов исходного кода для аудита
    private Hashtable buildFiles()
    {
      // Used as a set: keys are qualified file names and values are empty strings, so a file
      // shared by several classes is stored once.
      Hashtable files = new Hashtable();
      AptDeclaration[] decls = this.Project.getDeclarations();
      for (int i = 0; i < decls.Length; i++)
      {
        // Classes are taken directly and packages contribute only their direct classes; any other
        // declaration kind is skipped.
        if (decls[i] is AptClass)
          addFile(files, decls[i] as AptClass);
        else if (decls[i] is AptPackage)
        {
          AptPackage pack = decls[i] as AptPackage;
          AptClass[] classes = pack.getClasses();
          for (int j = 0; j < classes.Length; j++)
            addFile(files, classes[j]);
        }
      }
      return files;
    }

    private void addFile(Hashtable files, AptClass cls)
    {
      // Only classes backed by a code-model element add files; all others are ignored.
      if (cls.getUnderlyingObject() is SciElement)
      {
        SciElement el = cls.getUnderlyingObject() as SciElement;
        if (el is SciClass)
        {
          SciClass c = el as SciClass;
          // A class split over several files adds the file of every part, so parts in A.cs and
          // A.Designer.cs give two keys. Parts with no file are skipped, and if no part had one a
          // debug trace is written.
          if (c.IsSingleParted)
          {
            files[c.ContainingFile.QualifiedName] = "";
          }
          else
          {
            bool f = false;
            foreach (SciClassPart p in c.Parts)
            {
              SciFile file = p.ContainingFile;
              if (file != null)
              {
                files[file.QualifiedName] = "";
                f = true;
              }
            }
            if (!f && Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.DEBUG)
              Tracer.Trace(Tracer.DEBUG, "SciElement (" + c.QualifiedName +
                                         ") have null ContainingFile");
          }
        }
        else
        {
          // A non-class element adds the file that contains it.
          files[el.ContainingFile.QualifiedName] = "";
        }
      }
    }

    /// <summary>
    /// Replaces List with an empty one and fills it from the report at the given path. The single
    /// project node's path attribute is the prefix put before each finding's url. Any failure is
    /// traced and ends the load quietly, and the finally block always stops and discards the
    /// progress object.
    /// </summary>
    public void Load(string file)
    {
      if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
        Tracer.Trace(Tracer.INFO, "Start of " + Type + "'s loading.");
      List = new Elrevia.Together.QAui.Core.ListModel.AuditListItems(new AuditListModel(null));
      try
      {
        try
        {
          // Reuses a progress object already held by the base model, otherwise creates one
          // labelled with this model's Type.
          if (m_Progress == null)
            m_Progress = new Progress(Type);
          Hashtable files = this.buildFiles();
          if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
            Tracer.Trace(Tracer.INFO, "End of files loading.");
          XDocument doc = new XDocument(file, "root", "UTF-8");
          XDocNodes nodes = doc.Root.GetChilds("project");
          // With zero or several project nodes nothing is loaded and the list stays empty.
          if (nodes.Count == 1)
          {
            XDocNode node = nodes[0];
            string maxPath = node.GetAttribute("path");
            nodes = doc.Root.GetChilds("audit");
            IEnumerator enumerator = nodes.GetParentFilteredEnumerator(doc.Root, true);
            int total = nodes.OnlyCount;
            if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
              Tracer.Trace(Tracer.INFO, "End of xml parsing.");
            int number = 0;
            while (enumerator.MoveNext())
            {
              XDocNode auditNode = enumerator.Current as XDocNode;
              // Cancel is checked before each node, so findings already added stay in the list
              // after a cancel.
              if (m_Progress.isCanceled())
                break;
              // Progress is reported before each node is handled, so with 8 nodes the values go 0,
              // 12, 25, 37, 50, 62, 75, 87 and 100 is not reached inside the loop.
              m_Progress.complete((number * 100) / total);
              number++;
              try
              {
                // Exact string match on prefix plus url: path "root/" and url "a/B.cs" are kept
                // only if "root/a/B.cs" came from buildFiles.
                if (files.Contains(maxPath + auditNode.GetAttribute("url")))
                  List.receive(new LoadedAuditMessage(m_sciProject, Converter, this.Analyzer, auditNode, maxPath));
              }
              catch (Exception ve)
              {
                // A finding that fails to load is traced and skipped, so the remaining findings
                // still load.
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                  Tracer.Trace(Tracer.ERROR, ve);
              }
            }
          }
        }
        catch (Exception e)
        {
          if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
            Tracer.Trace(Tracer.ERROR, "Not catched exception: ", e);
        }
      }
      finally
      {
        // Runs after errors too; clearing the field makes the next Load start a fresh progress
        // indicator.
        m_Progress.stop();
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
          Tracer.Trace(Tracer.INFO, "End of " + Type + "'s loading.");
        m_Progress = null;
      }
    }
  }

  /// <summary>
  /// Audit message rebuilt from one report node. Analyzer, severity, text, position and nested
  /// findings are fixed at construction, and the setters do nothing.
  /// </summary>
  internal class LoadedAuditMessage : IAuditMessage
  {
    private IAnalyzerDescriptor analizer;
    private int severity;
    private string message;
    private LoadedPosition position;
    private LoadedAuditMessage[] children;

    internal LoadedAuditMessage(SciProject project, com.elrevia.velbero.converter.SciToApt converter, IStaticAnalyzer sa,
      XDocNode node, string maxPath)
    {
      string ruleId = node.GetAttribute("id");
      // The rule id is looked up in the Audit inspector's registry first and then in
      // DetectAudit's; if neither knows it, the analyzer stays null.
      analizer = sa.getCodeInspector("Audit").getRegistry().getDescriptor(ruleId);
      if (analizer == null)
        analizer = sa.getCodeInspector("DetectAudit").getRegistry().getDescriptor(ruleId);
      message = node.GetAttribute("message");
      severity = getInt(node.GetAttribute("severity"));

      // Every node, nested ones included, gets a position built with the same project and path
      // prefix.
      position = new LoadedPosition(project, converter, maxPath, node);

      // Each nested audit child becomes a sub-message, recursively to any depth; this array is
      // what getSubMessages returns.
      XDocNodes childs = node.GetChilds("audit");
      this.children = new LoadedAuditMessage[childs.Count];

      for (int j = 0; j < childs.Count; j++)
      {
        node = childs[j];
        this.children[j] = new LoadedAuditMessage(project, converter, sa, node, maxPath);
      }
    }

    /// <summary>
    /// Parses a decimal attribute and returns 0 for null, empty or unparsable text: "7" gives 7,
    /// while "" or "high" gives 0. Severity, line and offsets all rely on this default of 0.
    /// </summary>
    internal static int getInt(string s)
    {
      int ret = 0;
      if (s != null && s.Length > 0)
      {
        try
        {
          ret = int.Parse(s);
        }
        catch (System.Exception)
        {
        }
      }
      return ret;
    }

    #region Implementation of IMessage

    public IAnalyzerDescriptor getAnalyzer()
    {
      return analizer;
    }

    public com.elrevia.velbero.apt.AptPosition getPosition()
    {
      return position;
    }

    public string getExplainMessage()
    {
      return null;
    }

    public int getSeverity()
    {
      return severity;
    }

    #endregion

    #region Implementation of IAuditMessage

    public void addAutoFix(AutoFix fix)
    {
    }

    public AutoFix[] getAutoFixes()
    {
      return null;
    }

    public AutoFix getSuppressionFix()
    {
      return null;
    }

    /// <summary>
    /// Sub-messages come only from the report, so an added message is dropped while success is
    /// still reported.
    /// </summary>
    public bool addSubMessage(IAuditMessage msg)
    {
      return true;
    }

    public IAuditMessage[] getSubMessages()
    {
      return this.children;
    }

    /// <summary>
    /// Status reuses the severity value.
    /// </summary>
    public int getStatus()
    {
      return severity;
    }

    public string getMessage()
    {
      return message;
    }

    public string getMessage(bool isXML)
    {
      return message;
    }

    public Throwable getException()
    {
      return null;
    }

    public object getProperty(string id)
    {
      return null;
    }

    public void setProperty(string id, object value)
    {
    }

    public string getMessage(ITemplateFormatter m, bool isXML)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }

    public string getMessage(ITemplateFormatter m)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }

    #endregion
  }

  /// <summary>
  /// Position of a loaded finding. The file path and line come from the report, the offsets come
  /// from the report or are derived from the line, and the scope is the declaration a run gives
  /// the code element found there.
  /// </summary>
  public class LoadedPosition : AptPosition, java.lang.Comparable
  {
    private string path;
    private int line;
    private int start;
    private int end;
    private SciFile file;
    private AptDeclaration declaration;

    internal LoadedPosition(SciProject project, com.elrevia.velbero.converter.SciToApt converter, string maxPath, XDocNode node)
    {
      this.path = maxPath + node.GetAttribute("url");
      this.line = LoadedAuditMessage.getInt(node.GetAttribute("line"));
      this.start = LoadedAuditMessage.getInt(node.GetAttribute("start"));
      this.end = LoadedAuditMessage.getInt(node.GetAttribute("end"));
      // Scope is resolved only when the path names a project file and the line is positive;
      // otherwise declaration stays null and getScope returns null.
      this.file = project.FindFile(this.path);
      if (this.file != null && this.line > 0)
      {
        if (this.start <= 0 && this.end <= 0)
        {
          char[] text = this.file.GetText().ToCharArray();
          int l = this.line;
          int s = 0;
          bool b = true;
          for (int i = 0; i < text.Length; i++)
          {
            if (text[i] == '\n')
            {
              l--;
              if (l == 0)
              {
                this.start = s;
                this.end = s;
                break;
              }
              else
              {
                b = true;
                s = i + 1;
              }
            }
            else if (char.IsWhiteSpace(text[i]))
            {
              // b stays true until the first non-blank character of the current line, so only
              // leading whitespace advances s.
              if (b)
                s = i + 1;
            }
            else
              b = false;
          }
          if (l == 1)
          {
            this.start = s;
            this.end = s;
          }
        }
        // First tries the element at start; if there is none, or it is a local variable (whose
        // scope a run gives only inside its method's body), it searches the file's object tree
        // for an element whose span covers start to end.
        SciElement el = file.ObjectAtPosition(SciObjectAtPositionLevel.MOST_SPECIFIC, this.start) as SciElement;
        if (el == null || el.Kind == com.tormera.openapi.sci.SciElement_Kind.LOCAL_VARIABLE)
          el = this.findObject();
        // An accessor is converted with its property, indexer or event, whose place it shares.
        if (el is com.tormera.openapi.sci.SciAccessor)
          el = (SciElement)((com.tormera.openapi.sci.SciAccessor)el).getContainingMember();
        // The scope is the one a run gives a finding there: the nearest type or namespace around
        // the element, as the run's converter makes it, or that of the whole file as a compilation
        // unit when nothing matched, the element has no place of its own (a namespace) or the report
        // names no resource (a finding on the file, as PFC's, also where a type starts the file); the
        // file itself when the report names it as the finding's resource (a whole-file finding, as LL's).
        AptDeclaration converted = el == null ? null : converter.convertDeclaration((com.tormera.openapi.sci.SciObject)el);
        AptPosition at = converted == null ? null : converted.getPosition();
        AptCompilationUnit unit = converter.convertCompilationUnit((com.tormera.openapi.sci.SciFile)this.file);
        if (at == null || node.GetAttribute("resource") == null)
          at = unit.getPosition();
        this.declaration = unit.getName() == node.GetAttribute("resource") ? unit : at.getScope();
      }
    }

    /// <summary>
    /// Visits the file's top-level objects in order and returns the first match found under one
    /// whose span holds both start and end.
    /// </summary>
    private SciElement findObject()
    {
      if (this.file == null)
        return null;
      foreach (SciObject o in this.file.Objects)
      {
        if (o.Positions.StartOffset <= this.start && o.Positions.EndOffset >= this.end)
        {
          SciElement el = this.findObject(o);
          if (el != null)
            return el;
        }
      }
      return null;
    }

    /// <summary>
    /// Namespaces and classes are searched through the children that contain the range. SciClass is
    /// tested before SciElement, so a class is returned only when no member matches and it is not a
    /// compilation unit. Any other element is returned as is, and a member definition gives its
    /// member.
    /// </summary>
    private SciElement findObject(SciObject obj)
    {
      if (obj is SciNamespaceDeclaration)
      {
        SciNamespaceDeclaration ns = obj as SciNamespaceDeclaration;
        if (ns.Positions.StartOffset <= this.start && ns.Positions.EndOffset >= this.end)
        {
          foreach (SciObject o in ns.Objects)
          {
            if (o.Positions.StartOffset <= this.start && o.Positions.EndOffset >= this.end)
            {
              SciElement el = this.findObject(o);
              if (el != null)
                return el;
            }
          }
        }
      }
      else if (obj is SciClass)
      {
        SciClass cls = obj as SciClass;
        if (cls.Positions.StartOffset <= this.start && cls.Positions.EndOffset >= this.end)
        {
          foreach (SciObject o in cls.Objects)
          {
            if (o.Positions.StartOffset <= this.start && o.Positions.EndOffset >= this.end)
            {
              SciElement el = this.findObject(o);
              if (el != null)
                return el;
            }
          }
          if (cls.Kind != SciElementKind.KIND_COMPILATION_UNIT)
            return cls;
        }
      }
      else if (obj is SciElement)
        return obj as SciElement;
      else if (obj is SciMemberDefinition)
        return (obj as SciMemberDefinition).Member;
      return null;
    }

    public int getStartOffset()
    {
      return this.start;
    }

    public int getEndOffset()
    {
      return this.end;
    }

    public string getFilePath()
    {
      return this.path;
    }

    /// <summary>
    /// The report holds one line, so start and end line are equal and columns are always 0.
    /// </summary>
    public int getStartLine()
    {
      return this.line;
    }

    public int getEndLine()
    {
      return this.line;
    }

    public int getStartColumn()
    {
      return 0;
    }

    public int getEndColumn()
    {
      return 0;
    }

    public AptDeclaration getScope()
    {
      return this.declaration;
    }

    public AptMethod getDeclaringMethod()
    {
      return null;
    }

    public AptClass getDeclaringClass()
    {
      return null;
    }

    public string getComment()
    {
      return null;
    }

    public AptPosition getSubposition(int offs, int length)
    {
      return null;
    }

    public bool isSourcePosition()
    {
      return true;
    }

    public int compareTo(object o)
    {
      AptPosition sec = (AptPosition)o;
      string file1 = this.getFilePath();
      string file2 = sec.getFilePath();

      if (file1 != null && file2 != null)
      {
        int result = file1.CompareTo(file2);
        if (result != 0)
          return result;
        return this.line - sec.getStartLine();
      }
      return 0;
    }

  }

  /// <summary>
  /// Adapts the IDE progress indicator, on a 0 to 100 scale, to the job control that Load polls.
  /// The DoEvents calls let the UI repaint and handle the cancel request while the load runs.
  /// </summary>
  internal class Progress : JobControl
  {
    private IIdeProgress pi;

    internal Progress(string type)
    {
      Application.DoEvents();
      // The label is read from the resource key made of the type plus ".progress.completed".
      pi = IdeCoreAccess.IdeProgressIndicator.Start(true, 100,
        QAResources.GetString(type + ".progress.completed"), 0);
    }

    public override void complete(int completed)
    {
      Application.DoEvents();
      try
      {
        // Values above 100 are clamped, so 130 shows as 100; a failure to set the count is traced
        // and ignored.
        pi.Count = System.Math.Min(completed, 100);
      }
      catch (System.Exception e)
      {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.DEBUG)
          Tracer.Trace(Tracer.DEBUG, "Progress cannot set new completed value:" + completed, e);
      }
      // A cancel request from the IDE indicator is passed on to the base job control.
      if (pi.CancelRequested)
        base.cancel();
      Application.DoEvents();
    }

    public override void start(string task)
    {
      Application.DoEvents();

    }

    /// <summary>
    /// Stops the indicator and cancels the base job; Load calls this once, from its finally block.
    /// </summary>
    public void stop()
    {
      this.pi.Stop();
      base.cancel();
    }
  }
}
