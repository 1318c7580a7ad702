using System;
using System.Collections;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;

namespace Elrevia.Together.XMIExchange.util {
  /// <summary>
  /// The TextUtil contains some method for string maniplulation.
  /// </summary>
  public class TextUtil
  {
    /// <summary>
    /// Delimiter
    /// </summary>
    private static String ESCAPE_CHAR = "%";


    /// <summary>
    /// Performs a string replacement and returns the changed string.
    /// <br>Note: searching and replacement are always case-sensitive.</br>
    /// </summary>
    /// <param name="source">String to search</param>
    /// <param name="searchFor">The pattern to replace (case-sensitive)</param>
    /// <param name="replaceWith">The replacement string</param>
    /// <returns>The new string</returns>
    public static String replace(String source, String searchFor, String replaceWith) 
    {
      // A null source is rejected, but a null replaceWith is passed straight to append.
      if (source == null)
        throw new IllegalArgumentException(XMIInterchangeMessages.getString("Source_string_is_null_1"));
      // An empty pattern would match at every index and never advance, so it is rejected.
      if (searchFor == null || searchFor.Length == 0)
        throw new IllegalArgumentException(XMIInterchangeMessages.getString("Pattern_to_find_is_null_2"));;

      // Stays 0 until the first match, so it doubles as the "anything replaced" flag below.
      int last_position = 0;
      // Allocated only on the first match; when nothing matches the source instance itself is
      // returned.
      StringBuffer returnBuffer = null;

      // Ordinal search keeps matching case-sensitive and culture-independent.
      int position = source.IndexOf(searchFor, last_position, StringComparison.Ordinal);
      while (position >= 0) {
        if (returnBuffer == null)
          returnBuffer = new StringBuffer();
        // Copies the text between the end of the previous match and this one; matches do not
        // overlap.
        returnBuffer.append(source.Substring(last_position, (position) - (last_position)));
        returnBuffer.append(replaceWith);

        // Resumes after the match, so "aaa" with pattern "aa" is replaced once and leaves "a".
        last_position = position + searchFor.Length;
        position = source.IndexOf(searchFor, last_position, StringComparison.Ordinal);
      }
      String result;
      // A match at index 0 still moves last_position past zero, so any replacement lands here.
      if (last_position > 0) {
        returnBuffer.append(source.Substring(last_position));
        result = returnBuffer.ToString();
      }
      else
        result = source;
      return result;
    }

    /// <summary>
    /// Performs a macro replacement and returns the changed string.
    /// <br>Note: searching and replacement are always case-sensitive.</br>
    /// </summary>
    /// <param name="source">String to search</param>
    /// <param name="macroName">The macro to replace (case-sensitive)</param>
    /// <param name="macroValue">The replacement string</param>
    /// <returns>The new string</returns>
    public static String replaceMacro(String source, String macroName, String macroValue) 
    {
      if (macroName == null || macroName.Length == 0)
        throw new IllegalArgumentException(XMIInterchangeMessages.getString("macroName_is_null_3"));

      // With "%" on both sides, macro "X" is searched as "%X%".
      String macro = ESCAPE_CHAR + macroName + ESCAPE_CHAR;
      String result = replace(source, macro, macroValue);

      return result;
    }

    /// <summary>
    /// Expands the macros enclosed in %% of the source string
    /// with the values of the given properties.
    /// </summary>
    /// <param name="stringWithMacros">String to expand.</param>
    /// <param name="macros">Macros</param>
    /// <returns>Result string.</returns>
    ///<exception cref="java.lang.IllegalArgumentException"> If a macro is defined recursive.</exception>
    public static String expandString(String stringWithMacros, Properties macros)
    {
      String result = "";
      // A fresh stack per call tracks the macros being expanded on the current path, to detect
      // cycles.
      result = expandStringHelper(stringWithMacros, macros, new java.util.Stack());
      return result;
    }

    /// <summary>
    /// Helper method.
    /// </summary>
    /// <param name="stringWithMacros">String to expand.</param>
    /// <param name="macros">Macros</param>
    /// <param name="stack">Stack of already converted macros.</param>
    /// <returns>Result string.</returns>
    ///<exception cref="java.lang.IllegalArgumentException"> If a macro is defined recursive.</exception>
	  private static String expandStringHelper(String stringWithMacros, java.util.Properties macros, java.util.Stack stack)
    {
      StringBuffer resultBuffer = new StringBuffer();
      int startIndex = 0;
      // Macros take the form %%NAME%%; the text is split on every "%%" delimiter.
      int X = stringWithMacros.IndexOf("%%", startIndex, StringComparison.Ordinal);
      int count = 0;
      startIndex = 0;
      while (X >= 0)
      {
        // Odd-numbered delimiters open a macro and even-numbered ones close it, so an even count
        // means the text since the last delimiter is a name.
        ++count;
        if (count % 2 == 0)
        {
          String macro = stringWithMacros.Substring(startIndex, X - startIndex);
          // If the name is already on the stack it is being expanded higher up, so A -> B -> A
          // raises an exception instead of recursing forever.
          if (stack.search(macro) < 0)
          {
            // The value is itself expanded, so macros nested in property values are resolved too.
            String property = retrieveProperty(macro, macros, stack);
            if (property != null)
              resultBuffer.append(property);
            else
              resultBuffer.append(stringWithMacros.Substring((startIndex - 2), X + 2 - startIndex + 2));
          }
          else
            throw new IllegalArgumentException(XMIInterchangeMessages.getFormattedString("Recursion_of_definition_of_property____7", macro));
        }
        else
          resultBuffer.append(stringWithMacros.Substring(startIndex, X - startIndex));
        // Skips the two-character delimiter.
        startIndex = X + 2;
        X = stringWithMacros.IndexOf("%%", startIndex, StringComparison.Ordinal);
      }
      // An odd count means the last "%%" has no partner; backing up 2 keeps it in the output as
      // literal text.
      if (count % 2 != 0)
        startIndex = startIndex - 2;
      // Appends the remainder after the last delimiter, or the whole string when it has none.
      resultBuffer.append(stringWithMacros.Substring(startIndex));
      String result = resultBuffer.ToString();
      return result;
    }

    /// <summary>
    /// Retrieves value of the property for existed name.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    /// <param name="macros">Macros.</param>
    /// <param name="stack">Stack of already converted properties.</param>
    /// <returns>Value or null.</returns>
    ///<exception cref="java.lang.IllegalArgumentException"> If a macro is defined recursive.</exception>
	  private static String retrieveProperty(String propertyName, java.util.Properties macros, java.util.Stack stack)
    {
      // Returns null for an undefined name, and the caller then keeps the %%NAME%% text unchanged.
      String result = macros.getProperty(propertyName);
      if (result != null)
      {
        // Push before expanding and pop afterwards, so the stack holds only the current expansion
        // path and repeated use of the same macro in different places is allowed.
        stack.push(propertyName);
        result = expandStringHelper(result, macros, stack);
        stack.pop();
        return result;
      }

      return result;
    }

    /// <summary>
    /// Returns prefix of the string until separator.
    /// </summary>
    public static String getPrefix(String str, char separator) {
      // Returns the text before the first separator, or the whole string when there is none;
      // "a.b.c" with '.' gives "a".
      int index = str.IndexOf(separator);
      if (index != -1)
        return str.Substring(0, (index) - (0));
      else
        return str;
    }
  }
}
