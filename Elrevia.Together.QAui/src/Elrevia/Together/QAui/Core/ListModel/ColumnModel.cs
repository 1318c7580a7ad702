/*
 * Defines the six columns of the audit list, each turning an audit message into cell text and into
 * a comparable value for sorting. ColumnModel holds them in a fixed order: rule id, description,
 * severity, resource, file path, line. Line and Values build per-message arrays in that order,
 * matching the ListView subitems. Column widths outlive a model through a static table keyed by
 * column id. The constructor first records the old model's widths, then each column's constructor
 * reads its width from that table or uses its default. Every getter catches exceptions from the
 * message, traces them in debug mode and falls back to an empty string or zero.
 */
namespace Elrevia.Together.QAui.Core.ListModel {
  using System;
  using System.Windows.Forms;
  using System.Collections;

  using com.elrevia.velbero.core;
  using com.elrevia.velbero.core.audit;
  
  internal class ColumnModel {
    /// <summary>
    /// Cell text used when a message has no value for a column or its getter throws.
    /// </summary>
    public const string UNDEFINED = "";
      
    private ArrayList cols = new ArrayList();
    
    
    /// <summary>
    /// Align must run before the columns are built, because each column constructor reads its saved
    /// width from the static table.
    /// </summary>
    internal ColumnModel(ColumnModel old) {
        if (old != null) {
            Align(old);
        }
        cols.Add(new Abbr());
        cols.Add(new Description());
        cols.Add(new Severity());
        cols.Add(new Resource());
        cols.Add(new Folder());
        cols.Add(new Line());
    }
    
    /// <summary>
    /// Shared by all ColumnModel instances; an entry stays until a later Align overwrites it.
    /// </summary>
    static Hashtable width = new Hashtable();
    
    /// <summary>
    /// Returns the stored width for a column id, or 0 when none is stored. Callers treat 0 as unset
    /// and use their default, so a saved width of 0 also falls back to the default.
    /// </summary>
    public static int GetWight(string id) {
        if (width.ContainsKey(id)) {
            return (int) width[id];
        }
        return 0;
    }

    /// <summary>
    /// Copies the current header widths of the given model into the static table; for example, a
    /// description column dragged to 300 is stored as 300 under "description".
    /// </summary>
    private void Align(ColumnModel model) {
        for (int i = 0; i < model.Count; i++) {
            string id = model[i].Id;
            int size  = model[i].ColumnHeader.Width;
            width[id] = size;
        }
    }
    
    public int Count {
        get { return cols.Count; }
    }
    
    public Column this[int i] {
        get { return cols[i] as Column; }
    }
    
    /// <summary>
    /// Display strings for one message, one per column in column order; AuditListItem uses this
    /// array as its subitems.
    /// </summary>
    public string[] Line(IAuditMessage message) {
        string[] line = new string[Count];
        
        for (int i = 0; i < Count; i++) {
            Column col = cols[i] as Column;
            line[i] = col.GetName(message);
        }
        
        return line;
    }

    /// <summary>
    /// Same order as Line, but holding each column's sort value.
    /// </summary>
    public object[] Values(IAuditMessage message) {
        object[] line = new object[Count];
        
        for (int i = 0; i < Count; i++) {
            Column col = cols[i] as Column;
            line[i] = col.GetValue(message);
        }
        
        return line;
    }
  }
  
  /// <summary>
  /// Shows the id of the analyzer that raised the message, or an empty string when there is none;
  /// default width 60.
  /// </summary>
  internal class Abbr: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
        
    internal Abbr() {
        // The header text comes from the resource key "audit.table.column." plus the column id,
        // here "audit.table.column.abbr".
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 60: width;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "abbr"; }
    }

    public string GetName(IAuditMessage message) {
        try {
          if (message.getAnalyzer() != null) {
            return message.getAnalyzer().getId();
          }
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    /// <summary>
    /// Sorts by the displayed text.
    /// </summary>
    public IComparable GetValue(IAuditMessage message) {
        return GetName(message);
    }
  }

  /// <summary>
  /// Shows the message text; default width 200.
  /// </summary>
  internal class Description: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
        
    internal Description() {
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 200: width;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "description"; }
    }

    public string GetName(IAuditMessage message) {
        try {
            return message.getMessage();
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    public IComparable GetValue(IAuditMessage message) {
        return GetName(message);
    }
  }

  /// <summary>
  /// Shows the severity as a localized name but sorts by its integer code; default width 40.
  /// </summary>
  internal class Severity: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
    
    /// <summary>
    /// Localized names loaded once for the class and shared by all Severity columns.
    /// </summary>
    private static string SEVERITY_INFO  = (string) QAResources.GetString("audit.severity.Info");
    private static string SEVERITY_WARNING = (string) QAResources.GetString("audit.severity.Warning");
    private static string SEVERITY_ERROR = (string) QAResources.GetString("audit.severity.Error");
    private static string SEVERITY_FATAL = (string) QAResources.GetString("audit.severity.Fatal");
        
    internal Severity() {
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 40: width;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "severity"; }
    }

    /// <summary>
    /// Known AuditSeverity codes map to their localized names; any other code is shown as its
    /// number.
    /// </summary>
    public string GetName(IAuditMessage message) {
        try {
            switch (message.getSeverity()) {
              case (int) AuditSeverity.INFO: {
                return SEVERITY_INFO;
              }  
              case (int) AuditSeverity.WARNING: {
                return SEVERITY_WARNING;
              }  
              case (int) AuditSeverity.ERROR: {
                return SEVERITY_ERROR;
              }  
              case (int) AuditSeverity.FATAL: {
                return SEVERITY_FATAL;
              }  
              default: {
                return "" + message.getSeverity();
              }  
            }
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    /// <summary>
    /// Returns the raw integer, so severities sort by code rather than by localized name; a failing
    /// getter gives 0.
    /// </summary>
    public IComparable GetValue(IAuditMessage message) {
        try {
          return (IComparable) message.getSeverity();
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return (IComparable) 0;
    }
  }

  /// <summary>
  /// Shows the name of the position's scope. A missing position, scope or name gives an empty
  /// string. Default width 60.
  /// </summary>
  internal class Resource: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
        
    internal Resource() {
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 60: width;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "resource"; }
    }

    public string GetName(IAuditMessage message) {
        try {
            if (message.getPosition() != null && message.getPosition().getScope() != null) {
                string scope = message.getPosition().getScope().getName();
                if (scope != null) {
                    return scope;
                }
            }            
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    public IComparable GetValue(IAuditMessage message) {
        return GetName(message);
    }
  }

  /// <summary>
  /// Shows the full file path of the message's position; default width 100.
  /// </summary>
  internal class Folder: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
        
    internal Folder() {
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 100: width;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "folder"; }
    }

    public string GetName(IAuditMessage message) {
        try {
            if (message.getPosition() != null) {
                string file = message.getPosition().getFilePath();
                if (file != null) {
                    return file;
                }
            }            
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    public IComparable GetValue(IAuditMessage message) {
        return GetName(message);
    }
  }

  /// <summary>
  /// Shows the start line, right-aligned; default width 40.
  /// </summary>
  internal class Line: Column {
    string header;
    ColumnHeader columnHeader = new ColumnHeader();
        
    internal Line() {
        header = (string) QAResources.GetString("audit.table.column." +  Id);
        columnHeader.Text = Header;
        int width = ColumnModel.GetWight(Id);
        columnHeader.Width = (width == 0) ? 40: width;
        columnHeader.TextAlign = HorizontalAlignment.Right;
    }
        
    public string Header {
        get { return header; }
    }
    
    public ColumnHeader ColumnHeader {
        get { return columnHeader; }
    }
        
    public string Id {
        get { return "line"; }
    }

    /// <summary>
    /// Only non-negative start lines are shown, so a start line of -1 leaves the cell empty.
    /// </summary>
    public string GetName(IAuditMessage message) {

        try {
            if (message.getPosition() != null && message.getPosition().getStartLine() >= 0) {
                return "" + message.getPosition().getStartLine();
            }
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return ColumnModel.UNDEFINED;
    }

    public IComparable GetValue(IAuditMessage message) {
        try {
            if (message.getPosition() != null) {
                return (IComparable) message.getPosition().getStartLine();
            }
        } catch (Exception x) {
            if (Tracer.Debug) {
                if (Tracer.MIN_LEVEL >= Tracer.WARNING) {
                    Tracer.Trace(Tracer.WARNING, x);
                }
            }
        }
        return (IComparable) 0;
    }
  }
}
