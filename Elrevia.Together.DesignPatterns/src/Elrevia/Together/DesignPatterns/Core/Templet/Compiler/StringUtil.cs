using System;
using System.Collections;
using System.Text;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler {


    public class StringUtil {
        private const char MacroMarker = '$';

        private StringUtil() {
        }

        /// <summary>
        /// Matches text against a sample where the digits 0 to 9 mark captured pieces, e.g. sample
        /// "Get(0,1)" and text "Get(a,b)" give ["a","b"]. Returns null on mismatch and an empty
        /// list for text with no digit marks in the sample.
        /// </summary>
        public static ArrayList parseSample(string sample, string text) {
            ArrayList arr = new ArrayList();
            if (text == null || text.Length == 0) {
                return (arr);
            }
            int pos = 0;
            for (int i = 0; i < 10; i++) {
                string key = "" + i;
                int keyPos = sample.IndexOf(key);
                // A marker at position 0 or absent ends matching, so a sample cannot start with a
                // capture.
                if (keyPos <= 0) {
                    break;
                }
                string startWord = sample.Substring(pos, keyPos - pos);
                pos = keyPos + 1;
                if (!text.StartsWith(startWord)) {
                    return null;
                }
                text = text.Substring(startWord.Length);
                if (sample.Length >= pos + 1) {
                    // The capture runs to the first occurrence of the sample's next char; an empty
                    // capture counts as a mismatch.
                    keyPos = text.IndexOf(sample.Substring(pos, 1));
                    if (keyPos <= 0) {
                        return null;
                    }
                } else {
                    // A capture at the sample's end takes the rest of the text.
                    keyPos = text.Length;
                }
                string value = text.Substring(0, keyPos);
                text = text.Substring(keyPos);
                arr.Add(value);
                Console.WriteLine(key + "=" + value);
            }
            return (arr);
        }


        /// <summary>
        /// Each table entry must be a DictionaryEntry of strings; pairs are applied in order, so
        /// later pairs see earlier replacements.
        /// </summary>
        public static string replaceTypeReference(string text, ArrayList table) {
            if (text == null || text.Length == 0) {
                return text;
            }

            IEnumerator it = table.GetEnumerator();
            while (it.MoveNext()) {
                DictionaryEntry entry = (DictionaryEntry)it.Current;
                string k = entry.Key as string;
                string v = entry.Value as string;
                text = ReplaceWord(text, k, v);
            }

            return (text);
        }

        private static string ReplaceWord(string text, string oldS, string newS) {
            if (text == null || text.Length == 0) {
                return text;
            }

            StringBuilder sb = null;
            int pos = 0;

            while (pos < text.Length) {
                int i = text.IndexOf(oldS, pos);
                if (i < 0) {
                    if (pos == 0) {
                        return (text);
                    }
                    sb.Append(text.Substring(pos));
                    break;
                } else {
                    if (sb == null) {
                        sb = new StringBuilder();
                    }
                    // Text edges count as spaces, so a name at the start or end can match.
                    char precedent = (i == 0 ? ' ' : text[i - 1]);
                    char following = (i + oldS.Length == text.Length ? ' ' : text[i + oldS.Length]);
                    //only names that are not inside another name will be replaced
                    if (IsWordBoundary(precedent, following)) {
                        sb.Append(text.Substring(pos, i - pos));
                        sb.Append(newS);
                    } else {
                        sb.Append(text.Substring(pos, i - pos + oldS.Length));
                    }
                    pos = i + oldS.Length;
                }
            }

            // Reached only when pos ends exactly at the text length after a match, e.g. the name
            // at the very end.
            if (sb == null) {
                return ("");
            }

            return (sb.ToString());

        }


        /// <summary>
        /// Both neighbours must be separators, so "a.b" matches "b", and so do "b," in a parameter
        /// list and "b[]" in an array type.
        /// </summary>
        private static bool IsWordBoundary(char precedent, char following) {

            if (Char.IsWhiteSpace(precedent) ||
                precedent == ',' ||
                precedent == ';' ||
                precedent == ':' ||
                precedent == '?' ||
                precedent == '.' ||
                precedent == '=' ||
                precedent == '>' ||
                precedent == '<' ||
                precedent == '+' ||
                precedent == '-' ||
                precedent == '*' ||
                precedent == '/' ||
                precedent == '|' ||
                precedent == '&' ||
                precedent == '(' ||
                precedent == ')' ||
                precedent == '{' ||
                precedent == '}') {

                if (Char.IsWhiteSpace(following) ||
                    following == ',' ||
                    following == '[' ||
                    following == '.' ||
                    following == ';' ||
                    following == ':' ||
                    following == '?' ||
                    following == '=' ||
                    following == '>' ||
                    following == '<' ||
                    following == '+' ||
                    following == '-' ||
                    following == '*' ||
                    following == '/' ||
                    following == '|' ||
                    following == '&' ||
                    following == '{' ||
                    following == '(' ||
                    following == ')') {
                    return (true);
                }

            }
            return (false);
        }

        /// <summary>
        /// Replaces the macro in text with the given value using various case combinations:
        /// 1) The macro converted to lower case is replaced with value converted to lower case
        /// 2) The macro converted to upper case is replaced with value converted to upper case
        /// 3) The macro as given is replaced with value, ignoring case
        /// 4) If the macro starts with % or $ and value is not empty, then:
        /// 4.1) the macro with "^" after its first character is replaced with value starting with an upper case letter
        /// 4.2) the macro with "~" after its first character is replaced with value starting with a lower case letter
        /// 4.3) the macro with "." after its first character is replaced with the part of value after its last dot
        /// Returns null if a macro is found and value is null.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="macro"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string replaceMacro(string text, string macro, string value) {
            if (text == null || text.Length == 0) {
                return text;
            }
            // Lower and upper forms are replaced first, case-sensitively, so "$Name$" maps
            // "$name$" to a lower value before the case-insensitive pass.
            if (!macro.Equals(macro.ToLower())) {
                text = replace(text, macro.ToLower(), value != null ? value.ToLower() : null, true);
                if (text == null) {
                    return null;
                }
            }
            if (!macro.Equals(macro.ToUpper())) {
                text = replace(text, macro.ToUpper(), value != null ? value.ToUpper() : null, true);
                if (text == null) {
                    return null;
                }
            }
            text = replace(text, macro, value, false);
            if (text == null) {
                return null;
            }

            // The flag forms put '^', '~' or '.' after the first char, e.g. "$^Name$" with "foo"
            // gives "Foo"; "$.Name$" with "a.b.C" gives "C".
            if ((macro.StartsWith("%") || macro.StartsWith(Char.ToString(MacroMarker))) && value != null && value.Length > 0) {
                if (text.IndexOf(macro.Substring(0, 1) + "^") >= 0) {
                    string m = macro.Substring(0, 1) + "^" + macro.Substring(1);
                    string v = value.Substring(0, 1).ToUpper() + value.Substring(1);
                    text = replace(text, m, v, false);
                }
                if (text.IndexOf(macro.Substring(0, 1) + "~") >= 0) {
                    string m = macro.Substring(0, 1) + "~" + macro.Substring(1);
                    string v = value.Substring(0, 1).ToLower() + value.Substring(1);
                    text = replace(text, m, v, false);
                }
                if (text.IndexOf(macro.Substring(0, 1) + ".") >= 0) {
                    string m = macro.Substring(0, 1) + "." + macro.Substring(1);
                    string v = value;
                    // A value starting with a dot is kept whole.
                    if (value.IndexOf('.') > 0) {
                        v = value.Substring(value.LastIndexOf('.') + 1);
                    }
                    text = replace(text, m, v, false);
                }
            }

            return (text);
        }

        /// <summary>
        /// Replaces all occurrences of oldS with newS in text, optionally case sensitive.
        /// Returns null if oldS is found and newS is null.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="oldS"></param>
        /// <param name="newS"></param>
        /// <param name="caseSensitive"></param>
        /// <returns></returns>
        public static string replace(string text, string oldS, string newS, bool caseSensitive) {
            if (text == null || text.Length == 0) {
                return text;
            }

            string compText = (caseSensitive ? text : text.ToLower());
            string compOldS = (caseSensitive ? oldS : oldS.ToLower());

            StringBuilder sb = null;
            int startPos = 0;

            while (startPos < text.Length) {
                int i = compText.IndexOf(compOldS, startPos);
                if (i < 0) {
                    if (startPos == 0) {
                        return (text);
                    }
                    sb.Append(text.Substring(startPos));
                    break;
                } else {
                    // A null replacement returns null only when a match exists; text without the
                    // match is returned unchanged.
                    if (newS == null) {
                        return (null);
                    }
                    if (sb == null) {
                        sb = new StringBuilder();
                    }
                    sb.Append(text.Substring(startPos, i - startPos));
                    sb.Append(newS);
                    // Advances by the original length, which matches the compared length because
                    // ToLower keeps the length for ordinary text.
                    startPos = i + oldS.Length;
                }
            }
            if (sb == null)
                return ("");
            return (sb.ToString());

        }


        /// <summary>
        /// Collects each distinct "$name$" macro in order of appearance; a space before the closing
        /// marker drops the candidate.
        /// </summary>
        public static ArrayList getAllUserDefinedMacros(string text) {
            ArrayList arr = new ArrayList();
            if (text == null || text.Length == 0) {
                return (arr);
            }

            int startPos = text.IndexOf(MacroMarker, 0);
            if (startPos == -1) {
                return (arr);
            }

            int length = text.Length;
            int pos = startPos + 1;
            int nextStartPos = pos;
            bool bStartClause = true;//pos is 1 after a $

            while (pos < length) {
                if (bStartClause) {
                    int c = text[pos];
                    if (c == MacroMarker) { //found a macro
                        string macro = text.Substring(startPos, pos - startPos + 1);
                        // Flag forms such as "$^x$" are folded to "$x$" so they share one entry.
                        if (macro.StartsWith(MacroMarker + "^") || macro.StartsWith(MacroMarker + "~") || macro.StartsWith(MacroMarker + ".")) {
                            macro = MacroMarker + macro.Substring(2);
                        }
                        if (!arr.Contains(macro)) {
                            arr.Add(macro);
                        }
                        startPos = pos + 1;
                        nextStartPos = startPos;
                        // The closing marker is not reused as an opener; the next search starts
                        // after it.
                        pos = startPos + 1;
                        bStartClause = false;
                    } else if (c == 32) { // found a space, we are not after a macro
                        startPos = text.IndexOf(MacroMarker, nextStartPos);
                        if (startPos == -1) {
                            break;
                        }
                        pos = startPos + 1;
                        nextStartPos = pos;
                        bStartClause = true;
                    } else {
                        pos++;
                    }
                } else {
                    startPos = text.IndexOf(MacroMarker, nextStartPos);
                    if (startPos == -1) {
                        break;
                    }
                    pos = startPos + 1;
                    nextStartPos = pos;
                    bStartClause = true;
                }
            }
            return (arr);
        }
    }
}
