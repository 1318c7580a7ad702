// Stands in for the platform's configuration (Elrevia.Together.OpenAPI3.Config): options by name
// at the default, project and diagram levels; a level without an option asks the level above it.
namespace Elrevia.Together.OpenAPI3.Config
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Globalization;

  public partial interface IConfigOption
  {
    string Name { get; }
    string ValueAsString { get; }
    bool ValueAsBoolean { get; }
    int ValueAsInteger { get; }
    float ValueAsFloat { get; }
    Font ValueAsFont { get; }
  }

  public partial interface IConfigLevel
  {
    IConfigOption getOption(string name);
    void setOption(string name, string value);
  }

  public partial class ConfigOption : IConfigOption
  {
    public ConfigOption(string name, string value)
    {
      Name = name;
      ValueAsString = value;
    }

    public string Name { get; private set; }
    public string ValueAsString { get; private set; }
    public bool ValueAsBoolean { get { return bool.TrueString.Equals(ValueAsString, StringComparison.OrdinalIgnoreCase); } }
    public int ValueAsInteger { get { return int.Parse(ValueAsString, CultureInfo.InvariantCulture); } }
    public float ValueAsFloat { get { return float.Parse(ValueAsString, CultureInfo.InvariantCulture); } }

    /// <summary>
    /// A font is stored as "name,size[,style]".
    /// </summary>
    public Font ValueAsFont
    {
      get
      {
        string[] parts = ValueAsString.Split(',');
        FontStyle style = parts.Length > 2 ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]) : FontStyle.Regular;
        return new Font(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture), style);
      }
    }
  }

  public partial class ConfigLevel : IConfigLevel
  {
    private Hashtable values = new Hashtable();
    private ConfigLevel parent;

    public ConfigLevel(ConfigLevel parent)
    {
      this.parent = parent;
    }

    public IConfigOption getOption(string name)
    {
      string value = values[name] as string;
      if (value != null)
        return new ConfigOption(name, value);
      return parent == null ? null : parent.getOption(name);
    }

    public void setOption(string name, string value)
    {
      if (value == null)
        values.Remove(name);
      else
        values[name] = value;
    }
  }

  public partial interface IConfig
  {
    IConfigLevel getDefaultLevel();
    IConfigLevel getProjectLevel(string uin);
    IConfigLevel getDiagramLevel(string uin);
  }

  public partial class ConfigAccess
  {
    static ConfigAccess()
    {
      s_Instance = new ConfigLevels();
    }
  }

  /// <summary>
  /// The option levels: defaults, and per project and per diagram levels that ask the
  /// defaults for what they do not set.
  /// </summary>
  public partial class ConfigLevels : IConfig
  {
    private ConfigLevel defaultLevel = new ConfigLevel(null);
    private Hashtable projects = new Hashtable();
    private Hashtable diagrams = new Hashtable();

    public System.Windows.Forms.Control getOptionPage(uint index)
    {
      return null;
    }

    public IConfigLevel getDefaultLevel()
    {
      return defaultLevel;
    }

    public IConfigLevel getProjectLevel(string uin)
    {
      ConfigLevel level = projects[uin] as ConfigLevel;
      if (level == null)
        projects[uin] = level = new ConfigLevel(defaultLevel);
      return level;
    }

    public IConfigLevel getDiagramLevel(string uin)
    {
      ConfigLevel level = diagrams[uin] as ConfigLevel;
      if (level == null)
        diagrams[uin] = level = new ConfigLevel(defaultLevel);
      return level;
    }
  }
}
