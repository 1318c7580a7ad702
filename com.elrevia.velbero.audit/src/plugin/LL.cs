/*
 * Reports source lines whose visible width exceeds max-line, which defaults to 80. Tabs expand to
 * tab stops, and trailing whitespace never counts. visitCompilationUnit takes the raw text, when
 * available, from AptObjectImpl. parseFile splits that text on \r, \n or \r\n and tracks the
 * column of the last non-whitespace character. checkLine reports an over-long line through an
 * AptPositionInternal that covers it. When end-line-comment is false, text from // onward is left
 * out of the width.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class LL : AuditRuleImpl
	{
		private long maxLine;
		private int tabSize;
		private bool endLineComment;

		public LL() : base(4)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			maxLine = registry.getIntegerValue("max-line", 80);
			tabSize = (int) registry.getIntegerValue("tab-size", 4);
			endLineComment = registry.getBooleanValue("end-line-comment", false);
		}

		public override void visitCompilationUnit(AptCompilationUnit file)
		{
			if (file is AptObjectImpl)
			{
				string text = ((AptObjectImpl) file).getText();
				if (text != null)
				{
					parseFile(text, file);
				}
			}
		}

		/// <param name="text">(not null) Contents of the file to check.</param>
		private void parseFile(string text, AptCompilationUnit file)
		{
			// start and pos are the offsets of the line's first character and of just past its
			// last character.
			int lineno = 1;
			int len = text.Length;
			int start = 0;
			int pos = 0;
			int column = 0;
			int endColumn = 0;
			bool comment = false;
			for (int i = 0; i < len; i++)
			{
				char c = text[i];
				if (c == '\r' || c == '\n')
				{
					if (c == '\r')
					{
						// \r\n is consumed as one break, so it does not produce an extra empty
						// line.
						if (i + 1 < len && text[i + 1] == '\n')
						{
							i++;
						}
					}
					this.checkLine(start, pos, lineno, endColumn, file);
					start = i + 1;
					pos = start;
					column = 0;
					endColumn = column;
					comment = false;
					lineno++;
				}
				else
				{
					pos++;
					// The flag is set on the first slash, so that slash is already left out of the
					// width.
					if (c == '/' && i + 1 < len && text[i + 1] == '/')
					{
						comment = true;
					}
					if (this.endLineComment || (!comment))
					{
						if (c == '\t')
						{
							// Moves to the next tab stop. With tabSize 4, column 5 becomes
							// (5/4+1)*4 = 8, and column 8 becomes 12.
							column = (column / this.tabSize + 1) * this.tabSize;
						}
						else
						{
							column++;
						}
						// Because endColumn moves only on visible characters, trailing spaces and
						// tabs never make a line too long.
						if (!java.lang.Character.isWhitespace(c))
						{
							endColumn = column;
						}
					}
				}
			}
			// Checks the last line when the text does not end in a break. After a final break,
			// this line is empty and never exceeds the limit.
			this.checkLine(start, pos, lineno, endColumn, file);
		}

		/// <param name="startOffset">Offset of line start in file.</param>
		/// <param name="endOffset">Offset of line end in file.</param>
		/// <param name="startLine">Line number of current line.</param>
		/// <param name="endColumn">Amount of tab-expanded characters in line.</param>
		/// <param name="file">AptFile being parsed.</param>
		private void checkLine(int startOffset, int endOffset, int startLine, int endColumn, AptCompilationUnit file)
		{
			// The comparison is strict, so a line of exactly max-line columns passes.
			if (endColumn > this.maxLine)
			{
				AptPosition position = new LL.AptPositionInternal(startOffset, endOffset, startLine, endColumn, file);
				this.message(position, "AuditLL.1", null);
			}
		}

		/// <summary>
		/// A one-line position that always starts at column 1, with the file as its scope and no
		/// method, class, comment or subposition.
		/// </summary>
		private class AptPositionInternal : AptPosition
		{
			public AptPositionInternal(int startOffset, int endOffset, int startLine, int endColumn, AptCompilationUnit file)
			{
				this.startOffset = startOffset;
				this.endOffset = endOffset;
				this.startLine = startLine;
				this.endColumn = endColumn;
				this.file = file;
				// The path is copied once from the file's own position.
				this.path = file.getPosition().getFilePath();
			}

			public virtual int getStartOffset()
			{
				return this.startOffset;
			}

			public virtual int getEndOffset()
			{
				return this.endOffset;
			}

			public virtual string getFilePath()
			{
				return this.path;
			}

			public virtual int getStartLine()
			{
				return this.startLine;
			}

			public virtual int getEndLine()
			{
				return this.startLine;
			}

			public virtual int getStartColumn()
			{
				return 1;
			}

			public virtual int getEndColumn()
			{
				return this.endColumn;
			}

			public virtual AptDeclaration getScope()
			{
				return this.file;
			}

			public virtual AptMethod getDeclaringMethod()
			{
				return null;
			}

			public virtual AptClass getDeclaringClass()
			{
				return null;
			}

			public virtual string getComment()
			{
				return null;
			}

			public virtual AptPosition getSubposition(int offs, int length)
			{
				return null;
			}

			public virtual bool isSourcePosition()
			{
				return true;
			}

			/// <summary>
			/// Orders positions by path, compared ordinally, then by start offset. When either path
			/// is null, the positions compare as equal.
			/// </summary>
			public virtual int compareTo(object o)
			{
				AptPosition other = (AptPosition) o;
				string path = this.getFilePath();
				string otherPath = other.getFilePath();
				if (path != null && otherPath != null)
				{
					int c = string.CompareOrdinal(path, otherPath);
					return c != 0 ? c : this.startOffset - other.getStartOffset();
				}
				return 0;
			}

			private int startOffset;
			private int endOffset;
			private int startLine;
			private int endColumn;
			private AptCompilationUnit file;
			private string path;
		}
	}
}
