/*
 * Reindents generated method-body text to match the indentation in the source file just before the
 * method. The constructors derive three indents from the text that precedes the method. The text
 * after its last newline becomes the closing indent. The leading whitespace of the line before
 * that becomes the base indent. The part of the base indent beyond the closing indent becomes the
 * first-line indent. FormatCode then drops blank lines, breaks lines after each opening brace and
 * before each closing brace, and adds one tab per open brace, so each line ends with a newline and
 * the whole result ends with the closing indent.
 */
using System;
using System.Collections;
using System.Text;
using Elrevia.SCI;

internal class CodeFormatter
{
	internal CodeFormatter( SciMethod sm):this( GetTextBeforeMethod(sm))
	{
	}

	// \u0432\u043e\u0437\u0432\u0440\u0430\u0449\u0430\u0435\u0442\u0020\u0432\u0441\u0435\u0020\u0434\u043e\u0020\u043d\u0430\u0447\u0430\u043b\u0430\u0020\u0442\u0435\u043b\u0430\u0020\u043c\u0435\u0442\u043e\u0434\u0430
	private static string GetTextBeforeMethod(  SciMethod method)
	{
		// Takes everything in the containing file before the method's start offset; an offset
		// beyond the file text length makes Substring throw.
		int startOffset = (  method).Positions.StartOffset;
		string fileText = ( (  method).ContainingFile).GetText();
		string before = fileText.Substring( 0, startOffset);
		return before;
	}

	private string indentation = "";

	private string firstLineIndentation = "";

	private string closingIndentation = "";

	//\u041a\u043e\u043d\u0441\u0442\u0440\u0443\u043a\u0442\u043e\u0440
	internal CodeFormatter()
	{
		indentation = new string( '\t', 1);
		closingIndentation = new string( '\t', 1);
		firstLineIndentation = new string( '\t', 1);
	} // end of CodeFormatter

	// \u0431\u0435\u0440\u0435\u043c\u0020\u0440\u0435\u0433\u0438\u043e\u043d\u0020\u043e\u0442\u0020\u043d\u0430\u0447\u0430\u043b\u0430\u0020\u0436\u0430\u0432\u044b\u0020\u0444\u0430\u0439\u043b\u0430\u0020\u0434\u043e\u0020\u043d\u0430\u0447\u0430\u043b\u0430\u0020\u043c\u0435\u0442\u043e\u0434\u0430
	internal CodeFormatter( string before):this()
	{
		StringBuilder whitespace = new StringBuilder();
		// \u0432\u044b\u0447\u0438\u0441\u043b\u044f\u0435\u043c\u0020\u043e\u0442\u0441\u0442\u0443\u043f
		int newlineIndex = before.LastIndexOf('\n');
		if( newlineIndex >= 0)
		{
			// Example: text ending in "\n\t\tint x;\n\t" gives closing indent "\t", base indent
			// "\t\t" taken from "\t\tint x;", and first-line indent "\t", the part of "\t\t" left
			// after removing "\t".
			closingIndentation = before.Substring(newlineIndex+1);
			before = before.Substring(0, newlineIndex);

			// \u0432\u044b\u0447\u0438\u0441\u043b\u044f\u0435\u043c\u0020\u043e\u0442\u0441\u0442\u0443\u043f\u0020\u043e\u0432
			newlineIndex = before.LastIndexOf('\n');
			if( newlineIndex >= 0)
			{
				for( int i=newlineIndex+1; i < before.Length; i++)
				{
					// Stops at the first non-whitespace character, so only the line's leading
					// whitespace is kept.
					if( ! Char.IsWhiteSpace( before[i]))
					{
						break;
					}
					whitespace.Append( before[i]);
				}
				indentation = whitespace.ToString();

				if( indentation.StartsWith( closingIndentation))
				{
					firstLineIndentation = indentation.Substring( closingIndentation.Length);
				}
				else
				{
					// When the base indent does not begin with the closing indent, the first line
					// falls back to a single tab.
					firstLineIndentation = new string( '\t', 1);
				}
				return;
			}
		}

		// Reached when the text has no newline or only one; all three indents then fall back to a
		// single tab.
		indentation = new string( '\t', 1);
		closingIndentation = new string( '\t', 1);
		firstLineIndentation = new string( '\t', 1);

	} // end of CodeFormatter

	// \u0443\u043b\u0443\u0447\u0448\u0430\u0435\u0442\u0020\u0444\u043e\u0440\u043c\u0430\u0442\u0438\u0440\u043e\u0432\u0430\u043d\u0438\u0435
	//\u0441\u0433\u0435\u043d\u0435\u0440\u0438\u0440\u0043\u043e\u0432\u0430\u043d\u043d\u044b\u0445\u0020\u043c\u0435\u0442\u043e\u0434\u043e\u0432
	//\u043e\u0442\u0431\u0440\u0430\u0441\u044b\u0432\u0430\u0435\u0442\u0020\u043f\u0443\u0441\u0442\u044b\u0435\u0020\u0441\u0442\u0440\u043e\u043a\u0438
	internal string FormatCode( string code)
	{
		// Null input yields null, not the closing indent alone.
		if( code == null)
		{
			return null;
		}

		// Splitting on both \n and \r turns each \r\n into an extra empty piece, which the
		// blank-line skip below discards.
		string[] codeLines = code.Split( new char[]{'\n', '\r'});

		// - Get rid of empty lines
		// - Indent the things appropriately

		ArrayList lines = new ArrayList();

		// \u0442\u0435\u043a\u0443\u0449\u0438\u0439\u0020\u043e\u0442\u0441\u0442\u0443\u043f
		int currentIndentation = 0;

		// True until the first non-blank line is emitted; that line gets only the first-line
		// indent, and every later line gets the base indent plus one tab per open brace.
		bool after_prepend = true;

		foreach( string line_ in codeLines)
		{
			string line = line_.Trim();

			if( line.Length == 0)
			{
				continue;
			}

			// Comment lines are indented but never scanned, so braces inside them do not change
			// the depth.
			if( line.StartsWith("//"))	// if this is a comment, add it as is
			{
				line = (after_prepend ? firstLineIndentation : indentation + new string('\t', currentIndentation)) + line;
				after_prepend = false;
				lines.Add( line);
			}
			else
			{
				StringBuilder sb = new StringBuilder( after_prepend ? firstLineIndentation : indentation + new string('\t', currentIndentation));
				after_prepend = false;
				// Scans the trimmed line so original spacing between tokens is kept; braces
				// inside string literals also split lines.
				for( int point=0; point < line.Length; point++)
				{
					char c = line[point];

					if( c != '}' && c != '{')
					{
						sb.Append( c);
					}
					else if( c == '{')
					{
						// \u043d\u043e\u0432\u0430\u044f\u0020\u0441\u0442\u0440\u043e\u0447\u043a\u0430
						sb.Append(c);
						// Example: "if(a){b();}" at depth 0 emits "if(a){", then "b();" at depth
						// 1, then "}" back at depth 0.
						lines.Add( sb.ToString());
						currentIndentation ++;
						sb = new StringBuilder( indentation + new string( '\t', currentIndentation));
					}
					else if( c == '}')
					{
						// \u043d\u043e\u0432\u0430\u044f\u0020\u0441\u0442\u0440\u043e\u0447\u043a\u0430
						if( currentIndentation > 0)
						{
							// Depth never goes below zero, so surplus closing braces stay at the
							// base indent.
							currentIndentation --;
						}
						// A pending line holding only indentation is not added; the closing brace
						// then starts a fresh line at the reduced depth.
						if( sb.ToString().Trim().Length > 0)
						{
							lines.Add( sb.ToString());
						}
						sb = new StringBuilder( indentation + new string( '\t', currentIndentation) + c);
					}
				} // iterate over the code
				// Whatever follows the last brace, or the pending closing brace itself, becomes
				// the final entry for this input line.
				lines.Add( sb.ToString());
			}
		}

		StringBuilder result = new StringBuilder(10);
		foreach( string line in lines)
		{
			// Drops entries that are only indentation, such as the one left behind when an input
			// line ends with {.
			if( line.Trim().Length > 0)
			{
				result.Append( line);
				result.Append( '\n');
			}
		}

		// \u0434\u043e\u0430\u0432\u043b\u044f\u0435\u043c
		result.Append( closingIndentation);

		return result.ToString();
	} // end of FormatCode

} // end of CodeFormatter
