/*
 * Holds one comment as raw text and content, decides from the text's opening whether it is a
 * documentation comment, and for language 1 parses tags out of the content. The tag scan walks the
 * content character by character. It keeps a line-start flag that decides which @ words count as
 * tags.
 */
namespace com.elrevia.velbero.@internal.apt {
    using System;
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.elrevia.velbero.apt;
    using Character = java.lang.Character;
    
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptComment;")]
    public class AptCommentImpl: AptObjectImpl, AptComment {
        [JavaFlags(24)]
        public static readonly AptCommentTag[] NO_TAGS;
        private bool documentation;
        private System.String text;
        private System.String content;
        public virtual System.String getText() {
            return text;
        }
        public virtual System.String getContent() {
            return content;
        }
        public AptCommentImpl(object ast, System.String text, System.String content):base(134, ast) {
            this.text = text;
            this.content = content;
            System.String prefix = getLanguage() == 1?"/**":"///";
            documentation = StringImpl.startsWith(text, prefix);
        }
        public virtual bool isDocumentation() {
            return documentation;
        }
        /// <summary>
        /// For language 1, tags are parsed again from content on every call; other languages get
        /// NO_TAGS.
        /// </summary>
        public virtual AptCommentTag[] getTags() {
            if (getLanguage() == 1) return _getTags(content);
            return NO_TAGS;
        }
        private AptCommentTag[] _getTags(System.String text) {
            com.elrevia.velbero.util.SafeArrayList buf = new com.elrevia.velbero.util.SafeArrayList();
            int cend = StringImpl.length(text);
            bool lineStart = true;
            int i = 0;
            AptPosition position = getPosition();
            while (i < cend) {
                char c = StringImpl.charAt(text, i);
                if (c == '\n' || c == '\r') {
                    // A CR LF pair counts as one line break.
                    if  (c == '\r' && i + 1 < cend && StringImpl.charAt(text, i+1) == '\n') i++;
                    i++;
                    lineStart = true;
                } else {
                    if (c == '@') {
                        int j = i + 1;
                        while (j < cend && !Character.isWhitespace(StringImpl.charAt(text, j))) j++;
                        System.String name = null;
                        if (lineStart) {
                            name = StringImpl.substring(text, i, j);
                        } else if (i - 1 >= 0 && StringImpl.charAt(text, i - 1) == '{') {
                            name = StringImpl.substring(text, i, j);
                        }
                        if (name != null) {
                            // Skip white space
                            while (j < cend && Character.isWhitespace(StringImpl.charAt(text, j))) {
                                // Stops at a line break, so a tag with no text does not take the
                                // next line as its text.
                                if (StringImpl.charAt(text, j) == '\n' || StringImpl.charAt(text, j) == '\r') break;
                                j++;
                            }
                            // Get comment text
                            int k = j;
                            if (lineStart) {
                                // Chop at end of line
                                while (j < cend && StringImpl.charAt(text, j) != '\n' && StringImpl.charAt(text, j) != '\r') j++;
                            } else {
                                // Chop for first word
                                while (j < cend && (Character.isLetter(StringImpl.charAt(text, j)) || StringImpl.charAt(text, j) == '.')) j++;
                            }
                            // Create a tag
                            int kind = 0; // see AptCommentTag
                            // Names not listed here, such as @link, keep kind 0.
                            if (StringImpl.equals("@author", name)) kind = 4;
                            else if (StringImpl.equals("@version", name)) kind = 5;
                            else if (StringImpl.equals("@return", name)) kind = 1;
                            else if (StringImpl.equals("@throws", name)) kind = 2;
                            else if (StringImpl.equals("@param", name)) kind = 3;
                            // The tag's position runs from the @ to the end of its text.
                            AptCommentTag tag = new AptCommentTagImpl(kind, name, StringImpl.substring(text, k, j), position.getSubposition(i, j - i));
                            ((java.util.ArrayList)buf).add(tag);
                            i = j;
                            // When text was consumed, i already sits on the next unread character,
                            // so the loop continues without the extra i++. With empty text an
                            // inline tag falls through so lineStart is updated and the position
                            // advances past the '@'.
                            if (k != j || lineStart) continue; // don't bypass white space
                        }
                    }
                    // Whitespace and asterisks leave lineStart set, so in " * @param" the @ still
                    // counts as being at line start.
                    if (!Character.isWhitespace(c) && c != '*') lineStart = false;
                    i++;
                }
            }
            return (AptCommentTag[]) buf.toArray(new AptCommentTag[((java.util.ArrayList)buf).size()]);
        }
    }
}
