/*
 * Splits parameter text at every comma and reads each piece as "name As Type" or as "Type name"
 * split at the first space, storing types and names in parallel lists. Each part is checked with
 * NameUtil, and FormatParameters rewrites the list in the target language's order.
 */
using System;
using System.Collections;
using System.Text;
using Elrevia.Together.DesignPatterns.Model.Utils;

/// <summary>
/// Parameter list of a method signature, split into types and names.
/// </summary>
internal class ParameterList {

	private string text;
	private string lang;
	private ArrayList types = new ArrayList();
	private ArrayList names = new ArrayList();
	private bool invalid = false;

	public ParameterList(string from, string lang) {
		text = from;
		this.lang = lang;

		if (from != null && from.Trim().Length > 0) {
			string[] ps = from.Split(',');

			for (int i = 0; i < ps.Length; i++) {
				string type = null;
				string name = null;
				string p = ps[i].Trim();

				int pos = p.ToLower().IndexOf(" as ");
				if (pos > 0) {
					type = p.Substring(pos + 4).Trim();
					name = p.Substring(0, pos).Trim();
				} else if (p.IndexOf(' ') > 0) {
					type = p.Substring(0, p.IndexOf(' ')).Trim();
					name = p.Substring(p.IndexOf(' ') + 1).Trim();
				} else {
					// A piece without a space ends parsing at once, keeping only the earlier
					// pieces.
					invalid = true;
					return;
				}

				if (!invalid) {
					invalid = !NameUtil.checkType(type, this.lang);
				}
				if (!invalid) {
					invalid = !NameUtil.checkName(name, this.lang);
				}

				// Pieces are stored even after a failed check.
				types.Add(type);
				names.Add(name);
			}
		}
	}

	public string FormatParameters() {
		if (text != null) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < types.Count; i++) {
				if (sb.Length > 0) {
					sb.Append(", ");
				}
				// The output order follows lang, so "a As Integer" parsed for csharp is written as
				// "Integer a".
				if ("vbnet".Equals(lang)) {
					sb.Append(names[i]);
					sb.Append(" As ");
					sb.Append(types[i]);
				} else {
					sb.Append(types[i]);
					sb.Append(' ');
					sb.Append(names[i]);
				}
			}
			return sb.ToString();
		}
		return null;
	}

	public bool IsInvalid() {
		return invalid;
	}
}
