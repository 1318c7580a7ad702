/*
 * Reports literals of kind 63 based on the characters of their string value, unless the literal's
 * comment contains the configured suppression text. The pattern may contain a '?', which is
 * replaced by a counter that numbers the commented literals on one source line. fLastComment
 * remembers the previous such literal, so the counter restarts on each new line or compilation
 * unit.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
    public class SL : AuditRule {
        private bool            fIgnoreWhite = false;
        private bool            fIgnoreDigits = false;
        private string          fPattern = null;
        private int             fIndex = 0;
        
        private AptLiteralExpression   fLastComment = null;

        public SL() : base(2) {
        }
        
        public override void setParameters(IParameterRegistry registry) {
            fIgnoreWhite = registry.getBooleanValue("Ignore white spaces", false);
            fIgnoreDigits = registry.getBooleanValue("Ignore digits", false);
            fPattern = registry.getStringValue("Suppression comment", null);
        }

        public override void visitLiteralExpression(AptLiteralExpression literal) {
            if (literal.getKind() == 63) {
                string value = literal.getStringValue();
                
                if (fPattern != null) {
                    AptComment comment = literal.getComment(false);
                    
                    if (comment != null) {
                        string content = comment.getContent();
                        string pat = fPattern;
                        // Example: with pattern SKIP?, the first commented literal on a line needs
                        // SKIP1 in its comment and the second needs SKIP2; only the first '?' is
                        // replaced.
                        int pos = fPattern.IndexOf('?');
                        if (pos >= 0) {
                            if (fLastComment == null || 
                                fLastComment.getCompilationUnit() != literal.getCompilationUnit() ||
                                fLastComment.getPosition().getStartLine() != literal.getPosition().getStartLine()) 
                            {
                                fIndex = 0;
                            }
                            ++fIndex;
                            pat = fPattern.Substring(0, pos) + fIndex + fPattern.Substring(pos+1);
                        }
                        
                        // An ordinal substring match. A suppressed literal still becomes
                        // fLastComment, so the numbering continues on that line.
                        if (content.IndexOf(pat, StringComparison.Ordinal) >= 0) {
                            fLastComment = literal;
                            return;
                        }
                    }
                }
                
                // Scans backwards from the second-to-last character, skipping whitespace or digits
                // when those options are on, and stops at the first other character or at index 0.
                // A message is issued unless the scan ends at exactly 0. With both options off, a
                // 4-character value stops at index 2 and is reported, while a 2-character value
                // reaches 0 at once and is not.
                int index = value.Length - 1;
                while(--index > 0) {
                    if (fIgnoreWhite && java.lang.Character.isWhitespace(value[index]))
                        continue;
                    if (fIgnoreDigits && java.lang.Character.isDigit(value[index]))
                        continue;
                    break;
                }
                if (index != 0)
                    message(literal, "AuditSL.1", null);

                fLastComment = literal;
            }
        }
    }
}
