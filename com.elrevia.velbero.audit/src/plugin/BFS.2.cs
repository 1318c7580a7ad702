/*
 * Checks calls whose first argument is a literal MessageFormat-style pattern against the number of
 * arguments that follow it. Each {n} placeholder marks target[n], and an index with no matching
 * argument reports AuditBFS.1. When at least one placeholder was found, each argument that no
 * placeholder uses reports AuditBFS.2.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class BFS : AuditRule {

		public BFS() : base(2) {
		}

		public override void visitMethodCallExpression(AptMethodCallExpression call) {
			AptExpression[] args = call.getArguments();
			if (args.Length > 1 && args[0].getKind() == 63) {
				// A call with exactly two arguments whose second one is an array is skipped.
				if (args.Length != 2 || !args[1].getExplicitType().isArray()) {
					// check MessageFormat pattern
					string pattern = ((AptLiteralExpression)args[0]).getStringValue();
					bool[] target = new bool[args.Length - 1];
					int n = 0;
					for (int i = 0, count = pattern.Length; i < count; ++i) {
						if (pattern[i] == '{') {
							// self-numbered argument
							int arg = 0;
							char ch = '\0';
							// Digits are accumulated in base ten, so "{12}" gives 12 and "{}"
							// gives 0. A malformed or unclosed specifier abandons the whole check.
							while (++i < count && (ch = pattern[i]) >= '0' && ch <= '9') {
								arg = arg * 10 + (ch - '0');
							}
							if (ch == ':' || ch == ',' || ch == '}') {
								while (ch != '}' && ++i < count) {
									ch = pattern[i];
								}
								if (ch == '}') {
									++n;
									// Example: "{0} {2}" followed by two arguments gives target
									// length 2, so {2} reports AuditBFS.1, and argument 1, never
									// marked, reports AuditBFS.2.
									if (arg >= args.Length-1) {
										message(args[0], "AuditBFS.1", new object[] {new java.lang.Integer(arg)});
									} else {
										target[arg] = true;
									}
								} else {
									return;	// unclosed argument specifier
								}
							} else {
								return;	// incorrect argument specifier
							}
						}
					}
					if (n > 0) {
						for (int i = 0; i < target.Length; ++i) {
							if (!target[i]) {
								message(args[0], "AuditBFS.2", new object[] {new java.lang.Integer(i)});
							}
						}
					}
				}
			}
		}
	}
}
