/*
 * Reports string literals that are not externalized. Before reporting, it filters out literals in
 * configured methods, resource string declarations, literals whose trailing comment holds the
 * suppression text, and literals made only of ignored characters. setParameters must run before
 * any literal is visited, because notCheckedMethods is created only there. Counting literals for
 * the suppression text depends on visit order, since prevLiteral and literalIndex carry state from
 * one literal to the next on a line.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using java.lang;
using java.util;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>SL</code>: <em>Possible I18N coding issue: hard-coded literal</em>.
	/// <p>
	/// Finds not externalized literal and produces audit message.</p>
	/// 
	/// </summary> */
	public class SL:AuditRuleImpl {
		
		/// <summary>  True to ignore white space characters </summary>
		private bool ignoreSpaces;
		
		/// <summary>  True to ignore digits </summary>
		private bool ignoreDigits;
		
		/// <summary>  Optional comment text suppressing the message; '?' stands for the literal's index on its line </summary>
		private String suppressionComment;
		
		/// <summary>  Number of literal on each line </summary>
		private int literalIndex;
		
		/// <summary>  Last visited literal </summary>
		private AptLiteralExpression prevLiteral;
		
		/// <summary>Names of methods whose literals are not checked.</summary>
		private HashSet notCheckedMethods;
		
		public SL():base(2) {
		}
		
		public override void  setParameters(IParameterRegistry registry) {
			ignoreSpaces = registry.getBooleanValue("Ignore white spaces", false);
			ignoreDigits = registry.getBooleanValue("Ignore digits", false);
			suppressionComment = registry.getStringValue("Suppression comment", null);
			notCheckedMethods = new HashSet();
			// Each entry of the list parameter adds its id as a method name to skip; without the
			// list, every method is checked.
			IListParameter generatedList = (IListParameter) registry.getParameter("generated-list", 5);
			if (generatedList != null) {
				IParameter[] methods = generatedList.getParameters(false);
				for (int i = 0; i < methods.Length; i++) {
					notCheckedMethods.add(methods[i].getId());
				}
			}
		}
		
		private bool isResourceString(AptLiteralExpression literal) {
			AptObject parentObj = literal.getParent();
			// Climbs past all enclosing expressions to the first owner that is not an expression.
			// The literal counts as a resource string only if that owner is a declaration of kind
			// 306 with modifier bit 8388608 set.
			while (parentObj is AptExpression) {
				parentObj = parentObj.getParent();
			}
			if (parentObj is AptDeclaration) {
				AptDeclaration decl = (AptDeclaration) parentObj;
				return decl.getKind() == AptObject.FIELD_DECLARATION && (decl.getModifiers() & 8388608) == 8388608;
			}
			return false;
		}
		
		public override void  visitLiteralExpression(AptLiteralExpression literal) {
			AptMethod decl = literal.getDeclaringMethod();
			// Methods are matched by simple name, so every overload of a listed name is skipped.
			if (decl != null && notCheckedMethods.contains(decl.getName())) {
				return ;
			}
			if (literal.getKind() == AptObject.STRING_LITERAL_EXPRESSION && !isResourceString(literal)) {
				String str = literal.getStringValue();
				if (suppressionComment != null) {
					AptComment comment = literal.getCommentAfter();
					if (comment != null) {
						String content = comment.getContent();
						String searchStr = suppressionComment;
						int index = suppressionComment.IndexOf('?');
						if (index >= 0) {
							// Counts the literals on the same line
							if (prevLiteral == null || prevLiteral.getCompilationUnit() != literal.getCompilationUnit() || prevLiteral.getPosition().getStartLine() != literal.getPosition().getStartLine()) {
								literalIndex = 0;
							}
							literalIndex++;
							// The '?' is replaced with the literal's 1-based position on its line,
							// so with a suppression text of skip-? the second literal on a line
							// needs skip-2 in its trailing comment.
							searchStr = suppressionComment.Substring(0, (index) - (0)) + literalIndex + suppressionComment.Substring(index + 1);
						}
						if (content.IndexOf(searchStr, StringComparison.Ordinal) >= 0) {
							prevLiteral = literal;
							return ;
						}
					}
				}
				// Surrounding double quotes are stripped, so a value holding ab in quotes is
				// examined as ab, while a lone quote character is left as it is.
				if (str.Length >= 2 && str[0] == '"' && str[str.Length - 1] == '"') {
					str = str.Substring(1, str.Length - 2);
				}
				// One-character strings are skipped only when the literal's language is 16; in
				// every other language they are checked like longer ones.
				if (str.Length != 1 || literal.getLanguage() != 16) {
					if (str.Length > 0) {
						int i;
						// Reports on the first character that is not ignored; with both options
						// set, 12 3 passes while 12a is reported.
						for (i = 0; i < str.Length; i++) {
							if (!ignoreSpaces || !Character.isWhitespace(str[i])) {
								if (!ignoreDigits || !Character.isDigit(str[i])) {
									message(literal, "AuditSL.1", null);
									break;
								}
							}
						}
					}
					else if (!ignoreSpaces) {
						// An empty string is reported unless white space is ignored.
						message(literal, "AuditSL.1", null);
					}
				}
				prevLiteral = literal;
			}
		}
	}
}
