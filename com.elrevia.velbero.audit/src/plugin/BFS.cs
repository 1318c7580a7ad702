/*
 * Checks calls that have a format string and more than one argument: each placeholder must refer
 * to an existing argument, and every argument must be used. Calls of language 32 are parsed as
 * printf-style with per-argument type checks, and all others as brace-indexed placeholders. Both
 * parsers mark used argument slots in a placeholder array and return the placeholder count. A zero
 * return, from no placeholders or an unrecognised one, suppresses the unused-argument messages.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class BFS : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public BFS() : base(2) {
		}

		public override void visitMethodCallExpression(AptMethodCallExpression call) {
			AptExpression[] param = call.getArguments();

			if (param.Length >  1) {
				// The format may be wrapped in casts, and a non-literal format skips the check.
				// Arguments come from getFormatParameters, so an inline array initializer counts
				// as the argument list.
				if (((AptObject)call).getLanguage() == 32) {
					AptLiteralExpression format = skipCast(param[0]);
					if (format != null) {
						String formatStr = format.getStringValue();
						
						AptExpression[] exparam = getFormatParameters(param);
						bool[] placeholder = new bool[exparam.Length];

						int num = parseCppFormat(formatStr, format, exparam, placeholder);
						if (num > 0) {

							for (int i = 0; i < placeholder.Length; i++)
								if (!placeholder[i])
									message(param[0], "AuditBFS.2", new Object[] { exparam[i] });
						}
					}
				} else {
					// Only a literal format is checked, and a call with exactly one array argument
					// after the format is skipped. Unused arguments are reported by zero-based
					// index.
					if (((AptObject)param[0]).getKind() == AptObject.STRING_LITERAL_EXPRESSION)
						if (param.Length != 2 || !param[1].getDeclaredType().isArray()) {
							String formatStr = ((AptLiteralExpression)param[0]).getStringValue();
							bool[] placeholder = new bool[param.Length - 1];

							int num = parseJavaFormat(formatStr, param, placeholder);
							if (num > 0) {
								for (int i = 0; i < placeholder.Length; i++)
									if (!placeholder[i])
										message(param[0], "AuditBFS.2", new Object[] { new java.lang.Integer(i) });
							}
						}
				}
			}
		}
		
		/// <summary>
		/// Recursively unwraps nested casts and returns null when what remains is not a literal.
		/// </summary>
		private AptLiteralExpression skipCast(AptExpression p) {
			if (((AptObject)p).getKind() == AptObject.IMPLICIT_CAST_EXPRESSION)
				return skipCast(((AptUnaryExpression)(AptCastExpression)p).getOperand());
			if (((AptObject)p).getKind() == AptObject.STRING_LITERAL_EXPRESSION)
				return (AptLiteralExpression)p;
			return null;
		}

		/// <summary>
		/// When the second argument is an array creation with an initializer, its elements are the
		/// format arguments and any later call arguments are ignored. Otherwise all arguments after
		/// the format are used.
		/// </summary>
		private AptExpression[] getFormatParameters(AptExpression[] param) {
			if (((AptObject)param[1]).getKind() == AptObject.ARRAY_CREATION_EXPRESSION) {
				AptArrayCreationExpression arrayCreation = (AptArrayCreationExpression)param[1];
				AptArrayInitializerExpression initializer = arrayCreation.getInitializer();
				if (initializer != null)
					return initializer.getInitializers();
			}

			AptExpression[] exparam = new AptExpression[param.Length - 1];
			for (int i = 1; i < param.Length; i++)
				exparam[i - 1] = param[i];
			return exparam;
		}

		/// <summary>
		/// Reads each { followed by decimal digits, then a colon, comma or }, and skips to the closing }; with
		/// no digits the index is 0. Example: "{0} and {1}" with two arguments marks slots 0 and 1
		/// and returns 2. Any other character after the digits, or a missing }, returns 0 at once.
		/// An index with no matching argument gets AuditBFS.1 instead of a mark.
		/// </summary>
		private int parseJavaFormat(String format, AptExpression[] param, bool[] placeholder) {
			int num = 0;

			for (int pos = 0, len = format.Length; pos < len; pos++) 
				if (format.ToCharArray()[pos] == '{') {
					int index = 0;
					char chr = '\0';

					while ((++pos) < len) 
						if ((chr = format.ToCharArray()[pos]) >= '0' && chr <= '9')
							index = index * 10 + chr - '0';
						else
							break;

					if (chr != ':' && chr != ',' && chr != '}')
						return 0;

					while (chr != '}' && (++pos) < len)
						chr = format.ToCharArray()[pos];

					if (chr != '}')
						return 0;
					else 
						num++;

					if (index >= param.Length - 1)
						message(param[0], "AuditBFS.1", new Object[] { new java.lang.Integer(index) });							
					else
						placeholder[index] = true;
				}
	
			return num;
		}

		/// <summary>
		/// Consumes arguments in order, one per % conversion, and skips %%. Digits, . - + # * and
		/// the h, l, L modifiers are passed over until a conversion letter sets the expected type.
		/// Example: "%5.2f %s" expects a real type, then a pointer whose element type is integer.
		/// An unknown letter returns 0, and a conversion beyond the last argument gets AuditBFS.1
		/// with its one-based position.
		/// </summary>
		private int parseCppFormat(String format, AptLiteralExpression literal, AptExpression[] param, bool[] placeholder) {
			int num = 0;
			int index = 0;

			for (int pos = 0, len = format.Length; pos<len; pos++) {
				bool isInteger, isReal, isStr, isChar, isPointer;
				isInteger = isReal = isStr = isChar = isPointer = false;
				
				if (format.ToCharArray()[pos] == '%') 
					if (pos + 1 < len && format.ToCharArray()[pos + 1] == '%') { 
						pos++;
						continue;
					} else {
						char chr='\0';

						while ((++pos) < len) {
							chr = format.ToCharArray()[pos];

							if (chr >= '0' && chr <= '9' || 
								chr == '.' || chr == '-' || chr == '+' || chr == '#' || chr == '*')
								continue;
							
							if (chr == 'h') 
								continue;
							else if (chr == 'l' || chr == 'L') 
								continue;
							else if (chr == 'u' || chr == 'd' || chr == 'o' || chr == 'x')
								isInteger = true;
							else if (chr == 'f' || chr == 'e' || chr == 'E' || chr == 'g' || chr == 'G')
								isReal = true;
							else if (chr == 'c') 
								isChar = true;
							else if (chr == 's')
								isStr = true;
							else if (chr == 'p')
								isPointer = true;
							else 
								return 0;

							break;
						}

						// A format that ends inside a specification still counts and marks its
						// slot, but gets no type check because no flag is set.
						num++;
						if (index >= param.Length) {
							message(literal, "AuditBFS.1", new Object[] { new java.lang.Integer(index + 1) });
						} else {
							placeholder[index] = true;
								
							AptType ptype = param[index].getType();
							if (isInteger) {
								if (!ptype.isIntegerType())
									message(literal, "AuditBFS.3", new Object[] { param[index] });
							} else if (isReal) {
								if (!ptype.isRealType())
									message(literal, "AuditBFS.3", new Object[] { param[index] });
							} else if (isChar) {
								// %c accepts any integer type.
								if (!ptype.isIntegerType()) {
									message(literal, "AuditBFS.3", new Object[] { param[index] });
								}
							} else if (isPointer) {
								if (!ptype.isPointer()) 
									message(literal, "AuditBFS.3", new Object[] { param[index] });
							} else if (isStr) 
								if (!ptype.isPointer() || !ptype.getElementType().isIntegerType()) 
									message(literal, "AuditBFS.3", new Object[] { param[index] });							
						}

						index++;
					}
			}
			
			return num;
		}
	}
} /* com.elrevia.velbero.audit.plugin */
