// Stands in for the platform's performer helpers (Elrevia.Together.ModelPerformers.Basics.SciUtils)
// that the interaction diagrams (DiagramInteraction) call: a type as written in C# or VB.NET, given by its CLS name,
// so that signatures compare alike across the languages.
namespace Elrevia.Together.ModelPerformers.Basics
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class SciUtils
  {
    private static readonly Hashtable s_clsTypes = ClsTypes();

    private static Hashtable ClsTypes()
    {
      Hashtable t = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
      string[] pairs = { "bool", "Boolean", "byte", "Byte", "sbyte", "SByte", "char", "Char", "short", "Int16",
        "ushort", "UInt16", "int", "Int32", "uint", "UInt32", "long", "Int64", "ulong", "UInt64", "float", "Single",
        "double", "Double", "decimal", "Decimal", "string", "String", "object", "Object", "void", "Void",
        "integer", "Int32", "single", "Single", "date", "DateTime" };
      for (int i = 0; i < pairs.Length; i += 2)
        t[pairs[i]] = pairs[i + 1];
      return t;
    }

    public static string GetClsType(string type)
    {
      string name = type.Trim();
      int bracket = name.IndexOfAny(new char[] { '[', '(' });
      string suffix = bracket < 0 ? "" : name.Substring(bracket);
      string baseName = bracket < 0 ? name : name.Substring(0, bracket).Trim();
      string cls = s_clsTypes[baseName] as string;
      return (cls != null ? cls : baseName) + suffix;
    }

    public static string GetClsType(string type, Element context)
    {
      return GetClsType(type);
    }
  }
}
