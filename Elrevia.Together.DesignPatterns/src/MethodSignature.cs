/*
 * Parses method text such as "int Foo(int a)" into a return type, a name and a ParameterList, and
 * records whether the text is invalid. The constructor accepts four shapes and checks each part
 * found with NameUtil and ParameterList. The accessors return the trimmed parts, which ToString
 * reassembles.
 */
using System;
using System.Text;
using Elrevia.Together.DesignPatterns.Model.Utils;

/// <summary>
/// Method signature split into return type, name and parameters.
/// </summary>
internal class MethodSignature {

	private string lang;
	private string returnType;
	private string name;
	private ParameterList parameters;
	private bool invalid = false;

	public MethodSignature(string from, string lang) {
		from = from.Trim();
		this.lang = lang;

		int space = from.IndexOf(' ');
		int open = from.IndexOf('(');
		int close = from.IndexOf(')');

		// Shapes accepted, in order: "int Foo(int a)", "int Foo", "Foo(int a)" and a bare "Foo".
		// Anything else, such as "int Foo(", is invalid, and the return type is only the text
		// before the first space.
		if (space > 0 && open > space && close > open) {
			returnType = from.Substring(0, space);
			name = from.Substring(space + 1, open - space - 1);
			parameters = new ParameterList(from.Substring(open + 1, close - open - 1), this.lang);
		} else if (space > 0 && open < 0 && close < 0) {
			returnType = from.Substring(0, space);
			name = from.Substring(space + 1);
		} else if ((space > open || space < 0) && open > 0 && close > open) {
			name = from.Substring(0, open);
			parameters = new ParameterList(from.Substring(open + 1, close - open - 1), this.lang);
		} else if (space < 0 && open < 0 && close < 0) {
			name = from;
		} else {
			invalid = true;
		}

		if (!invalid && returnType != null) {
			invalid = !NameUtil.checkType(returnType, this.lang);
		}
		if (!invalid && name != null) {
			invalid = !NameUtil.checkName(name, this.lang);
		}
		if (!invalid && parameters != null) {
			invalid = parameters.IsInvalid();
		}
	}

	public string MethodName() {
		// Trimming matters because "void Foo (int a)" stores the name as "Foo " with a trailing
		// space.
		if (name != null) {
			return name.Trim();
		}
		return null;
	}

	public string ReturnType() {
		if (returnType != null) {
			return returnType.Trim();
		}
		return null;
	}

	public string ParameterListText() {
		if (parameters != null && parameters.FormatParameters() != null) {
			return parameters.FormatParameters().Trim();
		}
		return null;
	}

	public override string ToString() {
		StringBuilder sb = new StringBuilder();
		if (ReturnType() != null) {
			sb.Append(ReturnType());
		} else {
			// With no return type, "Foo()" prints as "void Foo()", and without parentheses "Foo"
			// prints as "void Foo".
			sb.Append("void");
		}
		sb.Append(" ");
		if (MethodName() != null) {
			sb.Append(MethodName());
		}
		if (ParameterListText() != null) {
			sb.Append("(");
			sb.Append(ParameterListText());
			sb.Append(")");
		}
		return sb.ToString();
	}

	public bool IsInvalid() {
		return invalid;
	}
}
