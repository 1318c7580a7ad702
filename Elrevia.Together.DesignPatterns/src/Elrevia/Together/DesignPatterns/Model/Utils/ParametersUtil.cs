/*
 * Turns loosely written parameter-list text, in C# or VB.NET style, into one of three outputs: a
 * normalized declaration list, a "#"-joined type list, or a comma-joined name list. Each public
 * entry point splits the text with splitParameters and hands every piece to parseParameter.
 * parseParameter strips modifier keywords with checkConstruct and returns type, name, prefix and
 * postfix, and types are then rendered through correctTypeName. correctTypeName keeps two static
 * lookup tables that are filled on its first call and shared afterwards. The language is chosen by
 * the exact strings "vbnet" and "csharp"; any other value gets plain "type name" output with C#
 * type names.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Model.ViewMaps;
using Elrevia.Together.OpenAPI3.Code.Enums;
using Elrevia.Together.OpenAPI3.Code.Extensions;
using Elrevia.Together.OpenAPI3.Code.Members;
using Elrevia.Together.OpenAPI3.Code.Extensions.ExtendedCodeMember;
using Elrevia.Together.OpenAPI3.Code.Extensions.ExtendedPackageMember;
using Elrevia.Together.OpenAPI3.Code;
using Elrevia.Together.OpenAPI3.Code.Enums.Visibilities;
using Elrevia.Together.OpenAPI3.Code.Operations;
using Elrevia.Together.OpenAPI3.Code.Parameters;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Properties;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Factories;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.ConsistencyChecks;
using Elrevia.Together.OpenAPI3.Model.CascadeDelete;
using Elrevia.Together.OpenAPI3.Model.Navigation;
using Elrevia.Together.OpenAPI3.Model.Constraints;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.DesignPatterns.Model;

namespace Elrevia.Together.DesignPatterns.Model.Utils {
	public class ParametersUtil {

		/// <summary>
		/// Builds a comma-separated declaration list. With decoration the modifier prefix is
		/// written, and in VB.NET also the default-value postfix; without it only names and types
		/// appear. Example in csharp with decoration: "ByRef x As Integer, y As String" gives "ref
		/// int x, string y". Null or blank input gives an empty string.
		/// </summary>
		public static string correctParametersList(string param, string lang, bool decoration) {
			
			if (param == null || param.Trim().Length == 0) {
				return "";
			}

			string result = "";
			string p = param.Trim();
			string[] ps;
			// The split skips commas nested in <>, [] or (), but a comma inside a default value
			// still starts a new parameter.
			ps = splitParameters(p);

			for (int i = 0; i < ps.Length; i++) {
				
				string[] correctedParameter = parseParameter(i, ps[i], lang);
				string type = correctedParameter[0];
				string name = correctedParameter[1];
				string prefix = correctedParameter[2];
				string postfix = correctedParameter[3];

				if (result.Length > 0) {
					result += ", ";
				}

				if ("vbnet".Equals(lang)) {

					// VB.NET puts the array brackets on the name, so "int[] a" becomes "a() As
					// Integer" and "int[][] a" becomes "a()() As Integer".
					if (type.IndexOf('[') > 0) {
						name += type.Substring(type.IndexOf('[')).Replace('[', '(').Replace(']', ')');
						type = type.Substring(0, type.IndexOf('['));
					}

					if (decoration) {
						result = result + prefix + name + " As " 
							+ correctTypeName(type, lang) + postfix;
					} else {
						result = result + name + " As " 
							+ correctTypeName(type, lang);
					}
					
				} else if ("csharp".Equals(lang)) {
					
					// C# output never includes the postfix, so a default value captured after
					// Optional does not appear here.
					if (decoration) {
						result = result + prefix + correctTypeName(type, lang) 
							+ " " + name;
					} else {
						result = result + correctTypeName(type, lang) + " " + name;
					}
					
				} else {
					// Other languages get no modifier prefix, since parseParameter builds prefixes
					// only for vbnet and csharp.
					result = result + correctTypeName(type, lang) + " " + name;
				}

			}

			return result;

		}
		
		// removes the given keyword from the parameter; returns null if the keyword is not there
		private static string checkConstruct(string text, string keyword) {
			// The keyword must be passed in lower case because only the text is lowered. It
			// matches only when followed by a space, and only its first occurrence is examined.
			int pos = text.ToLower().IndexOf(keyword + " ");
			if (pos >= 0) {
				// A match glued to a preceding character is rejected, so "out " inside "layout x"
				// leaves the text alone and null is returned.
				if (pos > 0 && text[pos-1] != ' ') {
					return null;
				}
				// Cuts out the keyword and its trailing space: "ByRef x As Integer" with "byref"
				// gives "x As Integer".
				return text.Substring(0, pos) + text.Substring(pos + keyword.Length + 1);
			}
			return null;
		}

		// splits on commas that are not nested in <>, [] or ()
		private static string[] splitParameters(string text) {
			ArrayList parts = new ArrayList();
			// Depth counts any opening <, [ or ( without matching bracket kinds. A closer at depth
			// zero is ignored, so depth never goes negative.
			int depth = 0;
			int start = 0;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (c == '<' || c == '[' || c == '(') {
					depth++;
				} else if ((c == '>' || c == ']' || c == ')') && depth > 0) {
					depth--;
				} else if (c == ',' && depth == 0) {
					parts.Add(text.Substring(start, i - start));
					start = i + 1;
				}
			}
			// The last piece is always added, so the result has at least one element. A trailing
			// comma yields an empty final piece, which parseParameter turns into an empty type
			// with a generated name.
			parts.Add(text.Substring(start));
			return (string[]) parts.ToArray(typeof(string));
		}


		/// <summary>
		/// Returns {type, name, prefix, postfix}. Modifiers are removed in a fixed order, each at
		/// most once, and the prefix follows that order rather than the input order: "Optional
		/// ByRef x" gives "ByRef Optional " in VB.NET. byref and ref map to the same prefix, as do
		/// paramarray and params, and byval is dropped with no prefix.
		/// </summary>
		private static string[] parseParameter(int index, string parameter, string lang) {
			
			string prefix = "";
			string postfix = "";
			
			string p = parameter.Trim();

			// replace special characters...
			p = p.Replace("\t", " ");
			p = p.Replace("\n", " ");

			int pos;

			string test = checkConstruct (p, "byval");
			if (test != null) {
				p = test;
			}

			test = checkConstruct (p, "byref");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "ByRef ";
				} else if ("csharp".Equals(lang)) {
					prefix += "ref ";
				}
			}

			test = checkConstruct (p, "optional");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "Optional ";
				}

				// The default value is kept from the '=' on, so "x As Integer = 5" yields postfix
				// " = 5" and leaves "x As Integer". An '=' at position 0 is not split off.
				pos = p.IndexOf("=");
				if (pos > 0) {
					postfix = " " + p.Substring(pos);
					p = p.Substring(0, pos).Trim();
				}
			}

			test = checkConstruct (p, "paramarray");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "ParamArray ";
				} else if ("csharp".Equals(lang)) {
					prefix += "params ";
				}
			}

			test = checkConstruct (p, "ref");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "ByRef ";
				} else if ("csharp".Equals(lang)) {
					prefix += "ref ";
				}
			}

			test = checkConstruct (p, "out");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "ByRef ";
				} else if ("csharp".Equals(lang)) {
					prefix += "out ";
				}
			}

			test = checkConstruct (p, "params");
			if (test != null) {
				p = test;
				if ("vbnet".Equals(lang)) {
					prefix += "ParamArray ";
				} else if ("csharp".Equals(lang)) {
					prefix += "params ";
				}
			}

			// Rewrites VB.NET order to "Type name", so "x As Integer" becomes "Integer x". The
			// search needs a space on both sides of "as", so an "As" at the very start is not
			// matched.
			pos = p.ToLower().IndexOf(" as ");
			if (pos > 0) {
				p = p.Substring(pos + 4) + " " + p.Substring(0, pos);
			}

			// Splitting at the last space keeps spaces inside the type, so "Dictionary<int,
			// string> d" gives type "Dictionary<int, string>" and name "d".
			pos = p.LastIndexOf(" ");
			
			string type = p;
			string name = null;

			if (pos > 0) {
				type = p.Substring(0, pos);
				name = p.Substring(pos + 1);
				// A VB.NET array name such as "a()" becomes name "a" with "[]" appended to the
				// type. Only one "[]" is appended, however many parentheses follow.
				if (name.IndexOf('(') > 0) {
				    name = name.Substring(0, name.IndexOf('('));
				    type += "[]";
				}
				
			} else {
				// Text with no space is taken as a type only and gets a 1-based generated name, so
				// "int" at index 0 becomes "parameter1".
				name = "parameter" + (index + 1);
			}

			string[] rtn = {type, name, prefix, postfix};
			
			return rtn;
		}

		/// <summary>
		/// Every type is preceded by "#" with no other separator, so "int x, string y" gives
		/// "#int#string". With includePrefix the modifiers come first, except that VB.NET drops
		/// "Optional ". For example, "Optional ByRef x As Integer" in vbnet gives "#ByRef Integer".
		/// </summary>
		public static string ParametersTypeList(string param, string lang, bool includePrefix) {
			
			if (param == null || param.Trim().Length == 0) {
				return "";
			}

			string result = "";
			string p = param.Trim();
			string[] ps;
			ps = splitParameters(p);

			for (int i = 0; i < ps.Length; i++) {
				
				string[] correctedParameter = parseParameter(i, ps[i], lang);
				string type = correctedParameter[0];

				if (includePrefix) {
					string prefix = correctedParameter[2];
					if ("vbnet".Equals(lang)) {
						string test = checkConstruct (prefix, "optional");
						if (test != null) {
							prefix = test;
						}
					}
					result = result + "#" + prefix + correctTypeName(type, lang);
				} else {
					result = result + "#" + correctTypeName(type, lang);
				}

			}

			return result;
		}

		/// <summary>
		/// Joins names with ", ". Pieces without a name contribute generated names such as
		/// "parameter2".
		/// </summary>
		public static string ParametersNameList(string param, string lang) {
			if (param == null || param.Trim().Length == 0) {
				return "";
			}

			string result = "";
			string p = param.Trim();
			string[] ps;
			ps = splitParameters(p);

			for (int i = 0; i < ps.Length; i++) {
				
				string[] correctedParameter = parseParameter(i, ps[i], lang);
				string name = correctedParameter[1];

				if (result.Length > 0) {
					result += ", ";
				}

				result += name;

			}

			return result;
		}

		#region Type list
		/// <summary>
		/// Both tables are built together on the first correctTypeName call, guarded by the
		/// csharpTypes null check alone.
		/// </summary>
		private static Hashtable csharpTypes, vbTypes;

		public static string correctTypeName(string type, string lang) {

			// Hashtable.Add throws on a repeated key, so each key added below must be new within
			// its table. Lookups are case-sensitive, which is why VB.NET keywords like "Integer"
			// and C# keywords like "int" need entries of their own.
			if (csharpTypes == null) {
				csharpTypes = new Hashtable();

				csharpTypes.Add("System.Object", "object");
				csharpTypes.Add("System.String", "string");
				csharpTypes.Add("System.Void", "void");
				csharpTypes.Add("System.Boolean", "bool");
				csharpTypes.Add("System.Byte", "byte");
				csharpTypes.Add("System.SByte", "sbyte");
				csharpTypes.Add("System.Char", "char");
				csharpTypes.Add("System.Decimal", "decimal");
				csharpTypes.Add("System.Double", "double");
				csharpTypes.Add("System.Single", "float");
				csharpTypes.Add("System.Int16", "short");
				csharpTypes.Add("System.Int32", "int");
				csharpTypes.Add("System.Int64", "long");
				csharpTypes.Add("System.UInt16", "ushort");
				csharpTypes.Add("System.UInt32", "uint");
				csharpTypes.Add("System.UInt64", "ulong");
				
				csharpTypes.Add("Object", "object");
				csharpTypes.Add("String", "string");
				csharpTypes.Add("Void", "void");
				csharpTypes.Add("Boolean", "bool");
				csharpTypes.Add("Byte", "byte");
				csharpTypes.Add("SByte", "sbyte");
				csharpTypes.Add("Char", "char");
				csharpTypes.Add("Decimal", "decimal");
				csharpTypes.Add("Double", "double");
				csharpTypes.Add("Single", "float");
				csharpTypes.Add("Int16", "short");
				csharpTypes.Add("Int32", "int");
				csharpTypes.Add("Int64", "long");
				csharpTypes.Add("UInt16", "ushort");
				csharpTypes.Add("UInt32", "uint");
				csharpTypes.Add("UInt64", "ulong");
				csharpTypes.Add("Integer", "int");
				csharpTypes.Add("Long", "long");

				vbTypes = new Hashtable();

				vbTypes.Add("System.Object", "Object");
				vbTypes.Add("System.String", "String");
				vbTypes.Add("System.Boolean", "Boolean");
				vbTypes.Add("System.Byte", "Byte");
				vbTypes.Add("System.Char", "Char");
				vbTypes.Add("System.Decimal", "Decimal");
				vbTypes.Add("System.Double", "Double");
				vbTypes.Add("System.Single", "Single");
				vbTypes.Add("System.Int16", "Short");
				vbTypes.Add("System.Int32", "Integer");
				vbTypes.Add("System.Int64", "Long");
				vbTypes.Add("Int16", "Short");
				vbTypes.Add("Int32", "Integer");
				vbTypes.Add("Int64", "Long");
				
				vbTypes.Add("string", "String");
				vbTypes.Add("bool", "Boolean");
				vbTypes.Add("byte", "Byte");
				vbTypes.Add("char", "Char");
				vbTypes.Add("decimal", "Decimal");
				vbTypes.Add("double", "Double");
				vbTypes.Add("short", "Short");
				vbTypes.Add("int", "Integer");
				vbTypes.Add("long", "Long");
				vbTypes.Add("float", "Single");
				
				vbTypes.Add("System.Void", "void");
				vbTypes.Add("Void", "void");

			}


			// Any array suffix from the first '[' is set aside and reattached after lookup, so
			// "System.Int32[]" becomes "int[]" in C#. Languages other than vbnet use the C# table,
			// and an unmapped type is returned as given.
			string t = type.Trim();
			string end = "";
			if (type.IndexOf("[") > 0) {
				t = type.Substring(0, type.IndexOf("["));
				end = type.Substring(type.IndexOf("["));
			}

			if ("vbnet".Equals(lang)) {
				if (vbTypes.Contains(t)) {
					t = vbTypes[t] as string;
					return t + end;
				}
			} else {
				if (csharpTypes.Contains(t)) {
					t = csharpTypes[t] as string;
					return t + end;
				}
			}

			return type;
		}
		#endregion
	}


}
