namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
  using System;
  using System.Text;
  using System.Text.RegularExpressions;
  using Elrevia.Together.OpenAPI3.Diagram;

  /// <summary>
  /// Patterns for types and parameter lists typed into in-place editors, and the check and
  /// conversion of parameter lists between UML ("name : Type") and language syntax.
  /// </summary>
  public class ParameterParserUtil
  {
    /// <summary>
    /// A C# type: a dotted name with optional generic arguments and array ranks.
    /// </summary>
    public static string CS_TYPE
      = "(?<type>[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_][\\w\\.]*(\\s*<[^<>]*>)?(\\s*\\[\\s*,*\\s*\\])*)";

    /// <summary>
    /// A VB.NET type: a dotted name with optional "(Of ...)" arguments and array ranks.
    /// </summary>
    public static string VB_TYPE
      = "(?<type>[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_][\\w\\.]*(\\s*\\(\\s*Of\\s+[^\\(\\)]*\\))?(\\s*\\(\\s*,*\\s*\\))*)";

    public static string SPACES = "\\s*";

    private static string NAME = "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]\\w*";

    private static Regex Pattern(string language, ClassDgrMemberFormat format)
    {
      bool vb = "vbnet" == language;
      string type = vb ? VB_TYPE : CS_TYPE;
      string param;
      if (format == ClassDgrMemberFormat.UML)
        param = "(ByVal\\s+|ByRef\\s+|ref\\s+|out\\s+|params\\s+)?" + NAME + "\\s*:\\s*" + type;
      else if (vb)
        param = "(ByVal\\s+|ByRef\\s+|Optional\\s+|ParamArray\\s+)*" + NAME + "\\s+As\\s+" + type;
      else
        param = "(ref\\s+|out\\s+|params\\s+)?" + type + "\\s+" + NAME;
      return new Regex("^\\s*(" + param + "(\\s*,\\s*" + param + ")*)?\\s*$", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// True when every parameter of the list has the form the format asks for; an empty list is
    /// valid. The last argument allows a trailing comma.
    /// </summary>
    public static bool VerifyParameters(string parameters, string language, ClassDgrMemberFormat format, bool allowTrailingComma)
    {
      if (parameters == null)
        return true;
      string text = parameters;
      if (allowTrailingComma)
        text = text.TrimEnd().TrimEnd(',');
      return Pattern(language, format).IsMatch(text);
    }

    /// <summary>
    /// Turns "name : Type" parameters into "Type name" (C#) or "name As Type" (VB.NET), keeping
    /// their modifiers.
    /// </summary>
    public static string ConvertFromUmlToLanguage(string parameters, string language)
    {
      if (parameters == null || parameters.Trim().Length == 0)
        return parameters;
      StringBuilder result = new StringBuilder();
      foreach (string part in SplitParameters(parameters))
      {
        int colon = part.IndexOf(':');
        if (result.Length > 0)
          result.Append(", ");
        if (colon < 0)
        {
          result.Append(part.Trim());
          continue;
        }
        string left = part.Substring(0, colon).Trim();
        string type = part.Substring(colon + 1).Trim();
        int space = left.LastIndexOf(' ');
        string modifiers = space < 0 ? "" : left.Substring(0, space + 1);
        string name = space < 0 ? left : left.Substring(space + 1);
        if ("vbnet" == language)
          result.Append(modifiers).Append(name).Append(" As ").Append(type);
        else
          result.Append(modifiers).Append(type).Append(' ').Append(name);
      }
      return result.ToString();
    }

    /// <summary>
    /// Splits at the commas that are not inside brackets: of a generic type, an array's rank or a
    /// parameter list.
    /// </summary>
    public static string[] SplitParameters(string parameters)
    {
      System.Collections.ArrayList parts = new System.Collections.ArrayList();
      int depth = 0, start = 0;
      for (int i = 0; i < parameters.Length; i++)
      {
        char c = parameters[i];
        if (c == '<' || c == '(' || c == '[')
          depth++;
        else if (c == '>' || c == ')' || c == ']')
          depth--;
        else if (c == ',' && depth == 0)
        {
          parts.Add(parameters.Substring(start, i - start));
          start = i + 1;
        }
      }
      parts.Add(parameters.Substring(start));
      return (string[])parts.ToArray(typeof(string));
    }
  }
}
