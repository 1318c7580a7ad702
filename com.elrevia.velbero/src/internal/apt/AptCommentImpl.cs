/*
 * Comment node that keeps the raw text, decides at construction whether it is a doc comment,
 * strips the delimiters on request and, when getLanguage() returns 1, scans the stripped content
 * for @ tags. getTags reparses on every call, so each call creates new tag objects. Each tag's
 * position is a subposition of the comment's position, offset by the tag's index in the stripped
 * content.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a comment (either stand-along or a doc comment)
	/// </summary>
	public class AptCommentImpl : AptObjectWithCachedPosition, AptComment
	{

		public static readonly AptCommentTag[] NO_TAGS = new AptCommentTag[0];
		private bool isDoc;
		private System.String text;
		public override System.String getText()
		{
			return text;
		}
		public virtual System.String getContent()
		{
			if (SupportClass.StringStartsWith(text, "//"))
				return text.Substring(2);
			else if (SupportClass.StringEquals(text, "/**/"))
				return "";
			else if (SupportClass.StringStartsWith(text, "/**"))
				return text.Substring(3, (text.Length) - (2) - (3));
			else if (SupportClass.StringStartsWith(text, "/*"))
				return text.Substring(2, (text.Length) - (2) - (2));
			else
				return text;
		}

		public AptCommentImpl(AptSourceAccessor sourceAccessor, System.Object ast, System.String text) : base(sourceAccessor, 511, ast)
		{
			this.text = text;
			String startSubstring = (getLanguage() == 1 )?  "/**" : "///";
			isDoc = SupportClass.StringStartsWith( text, startSubstring);
		}

		public AptCommentImpl(AptSourceAccessor sourceAccessor, System.Object ast, System.String text, bool isDoc)
			: this(sourceAccessor, ast, text) 
		{
			// This runs after the chained constructor, so the given flag replaces the prefix-based
			// result.
			this.isDoc = isDoc;
		}
		public virtual bool isDocumentation()
		{
			return isDoc;
		}
		public virtual AptCommentTag[] getTags()
		{
			return (getLanguage() == 1 )? createJavadocTags(getContent()) : NO_TAGS;
		}
		/// <summary><em>Parses the doc comment for javadoc tags @tag value.</em>
		/// </summary>
		private AptCommentTag[] createJavadocTags(System.String str)
		{
			SafeArrayList data = new SafeArrayList();
			int length = str.Length;
			// onNewLine is true at the start and after each line break, and stays true until a
			// character other than whitespace or '*' appears, so a line like " * @param x" still
			// counts as starting with its tag.
			bool onNewLine = true;
			int i = 0;
			AptPosition pos = getPosition();
			while (i < length)
			{
				char c = str[i];
				if (c == '\n' || c == '\r')
				{
					if ((c == '\r') && (i + 1 < length) && (str[i + 1] == '\n'))
						i++;
					// skip \r\n.
					i++;
					// begin a new line
					onNewLine = true;
				}
				else
				{
					if ((c == '@')) // a javadoc command
					{
						// find name
						int nameBegin = i;
						// The tag name runs from the '@' to the next whitespace, so "{@link Foo}"
						// yields the name "@link".
						int nameEnd = i + 1;
						while (nameEnd < length && !Char.IsWhiteSpace(str[nameEnd]))
						{
							nameEnd++;
						}
						// name extract
						System.String name = null;
						// get tag name
						if (onNewLine)
						{
							name = str.Substring(nameBegin, (nameEnd) - (nameBegin));
						}
						else if ((nameBegin - 1 >= 0 && str[nameBegin - 1] == '{'))
						{
							name = str.Substring(nameBegin, (nameEnd) - (nameBegin));
						}
						// An '@' counts as a tag only at the start of a line or right after '{';
						// otherwise name stays null and the character is skipped like any other.
						if (name != null)
						{
							//	comment tag (valid)
							// find value
							int valueBegin = nameEnd;
							int valueEnd;
							// Spaces and tabs after the name are skipped, but the scan stops at a
							// line break, so a tag with nothing after it gets an empty value.
							while (valueBegin < length && Char.IsWhiteSpace(str[valueBegin]))
							{
								if ((str[valueBegin] == '\n' || str[valueBegin] == '\r'))
									break;
								valueBegin++;
								// skip non EOL whitespaces;
							}
							// start of value
							if (onNewLine)
							{
								// A tag at the start of a line takes the rest of the line as its
								// value, so any inline tag later on that line becomes part of that
								// value.
								valueEnd = valueBegin;
								while (valueEnd < length && (str[valueEnd] != '\n' && str[valueEnd] != '\r'))
								{
									valueEnd++;
								}
							}
							else
							{
								// An inline tag's value is only letters and dots: in "{@link
								// AptClass.Foo}" it is "AptClass.Foo", stopping at '}'.
								valueEnd = valueBegin;
								while (valueEnd < length && (Char.IsLetter(str[valueEnd]) || str[valueEnd] == '.'))
								{
									// {@code AptClass.Foo}
									valueEnd++;
								}
							}
							// create tag
							int kind = 0;
							// Names not listed here, such as @see or @link, keep kind 0.
							if (SupportClass.StringEquals("@author", name))
							{
								kind = 4;
							}
							else if (SupportClass.StringEquals("@version", name))
							{
								kind = 5;
							}
							else if (SupportClass.StringEquals("@return", name))
							{
								kind = 1;
							}
							else if (SupportClass.StringEquals("@throws", name))
							{
								kind = 2;
							}
							else if (SupportClass.StringEquals("@param", name))
							{
								kind = 3;
							}
							AptCommentTagImpl tag = new AptCommentTagImpl(kind, name, str.Substring(valueBegin, (valueEnd) - (valueBegin)), pos.getSubposition(i, (valueEnd) - (i)));
							data.add( tag);
							i = valueEnd;
							// With a non-empty value the scan resumes right after it. With an
							// empty value onNewLine is cleared because c is '@', and the scan
							// also resumes at valueEnd, so a line break there is still seen.
							if (valueBegin != valueEnd)
							{
								// means we had a value after the tag
								continue;
							}
							onNewLine = false;
							continue;
						}
					}
					// This wasn't onNewLine if it was not an ignorable character.
					if (Char.IsWhiteSpace(c) == false && c != '*')
					{
						onNewLine = false;
					}
					i++;
				}
			}
			Object tempAux = data.toArray(new AptCommentTag[data.size()]);
			return (AptCommentTag[]) tempAux;
		}
	}
}
