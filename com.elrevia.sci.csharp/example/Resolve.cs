/*
 * Loads the given C# files into a source-code model, finds the expression at a LINE:COLUMN of the
 * first file, and prints its text, the element it refers to and its type. Main checks the
 * arguments and turns a bad position or an I/O error into exit code 2. describe opens the model
 * and resolves the expression. offsetOf turns the 1-based position into the character offset that
 * findExpression takes.
 */
using System;
using System.IO;
using com.elrevia.sci.csharp.resolution;
using com.elrevia.sci.jcparser;
using com.tormera.openapi.sci;
using com.tormera.openapi.sci.model;

namespace com.elrevia.sci.csharp.example
{
	/// <summary>
	/// The library's start: loads C# files into the source-code model and, for the expression at a
	/// line and column of the first file, prints what it refers to and its type, as the resolver
	/// works them out.
	/// </summary>
	public class Resolve
	{
		public static int Main(string[] args)
		{
			string[] position = args.Length < 2 ? null : args[1].Split(':');
			int line = 0, column = 0;
			if (position == null || position.Length != 2 || !int.TryParse(position[0], out line) || !int.TryParse(position[1], out column))
			{
				Console.Error.WriteLine("usage: com.elrevia.sci.csharp.example FILE.cs LINE:COLUMN [OTHER.cs ...]");
				return 2;
			}
			// files is args[0] followed by args[2] onward, skipping the position, so "a.cs 3:4
			// b.cs" yields [a.cs, b.cs].
			string[] files = new string[args.Length - 1];
			files[0] = args[0];
			Array.Copy(args, 2, files, 1, args.Length - 2);
			try
			{
				Console.Write(describe(files, line, column));
			}
			catch (ArgumentOutOfRangeException e) when (e.ParamName == "position")
			{
				// The filter matches the parameter name that offsetOf throws with. Only the first
				// line of the message is printed, which drops the parameter-name line that .NET
				// may append.
				Console.Error.WriteLine(e.Message.Split('\n')[0].TrimEnd('\r'));
				return 2;
			}
			catch (IOException e)
			{
				Console.Error.WriteLine(e.Message);
				return 2;
			}
			return 0;
		}

		/// <summary>The report for the expression at the 1-based line and column of files[0].</summary>
		public static string describe(string[] files, int line, int column)
		{
			SciModel model = SciModelAccess.openFiles("example", files);
			SciProjectImpl project = (SciProjectImpl)model.projects().nextSciProject();
			SciFile file = project.findFile(files[0]);
			SciExpression expression = project.findExpression(file, offsetOf(file.getText(), line, column));
			if (expression == null)
			{
				return "no expression at " + line + ":" + column + "\n";
			}
			SciSymTable symTable = new CSharpSymTable();
			SciScope scope = expression.getContainingScope();
			ExpressionResolver.ExpressionEvaluationResult result = ExpressionResolver.evaluateExpression(expression, scope, symTable);
			SciElement element = result == null ? null : result.getReferencedElement();
			if (element == null && result != null && result.getResolutionResult() is ResolutionNamespace)
			{
				element = ((ResolutionNamespace)result.getResolutionResult()).getNamespace();
			}
			SciType type = ExpressionResolver.getExpressionType(expression, scope, new CSharpTypeFactory(), symTable);
			return "expression: " + expression.getText() + "\n"
				+ "refers to: " + (element == null ? "nothing" : kindName(element) + " " + nameOf(element)) + "\n"
				+ "type: " + (type == null ? "unknown" : type.getCanonicalText()) + "\n";
		}

		/// <summary>The offset of a 1-based line and column; a position outside the file or the line is refused.</summary>
		private static int offsetOf(string text, int line, int column)
		{
			string[] lines = text.Split('\n');
			// A trailing newline leaves an empty last Split entry that is not a line: "a\nb\n"
			// gives three entries but a count of 2.
			int count = text.EndsWith("\n") ? lines.Length - 1 : lines.Length;
			// Columns are measured without a trailing '\r', so the carriage return of a CRLF line
			// cannot be chosen.
			if (line < 1 || line > count || column < 1 || column > lines[line - 1].TrimEnd('\r').Length)
			{
				throw new ArgumentOutOfRangeException("position", line + ":" + column + " is outside the file (" + count + " lines)"
					+ (line < 1 || line > count ? "" : " or line " + line + " (" + lines[line - 1].TrimEnd('\r').Length + " columns)"));
			}
			int offset = 0;
			for (int l = 1; l < line; l++)
			{
				offset += lines[l - 1].Length + 1;
			}
			return offset + column - 1;
		}

		private static string nameOf(SciElement element)
		{
			if (element is SciOperation && element.getContainingClass() != null)
			{
				return element.getContainingClass().getQualifiedName() + "." + ((SciOperation)element).getSignature();
			}
			return element.getQualifiedName();
		}

		private static string kindName(SciElement element)
		{
			// COMPOUND_MEMBER prints as property and ATTRIBUTE prints as field, and any kind not
			// listed prints as element.
			switch (element.getKind())
			{
				case SciElement_Kind.CLASS: return "class";
				case SciElement_Kind.STRUCT: return "struct";
				case SciElement_Kind.INTERFACE: return "interface";
				case SciElement_Kind.ENUM: return "enum";
				case SciElement_Kind.DELEGATE: return "delegate";
				case SciElement_Kind.EVENT: return "event";
				case SciElement_Kind.COMPOUND_MEMBER: return "property";
				case SciElement_Kind.INDEXER: return "indexer";
				case SciElement_Kind.ATTRIBUTE: return "field";
				case SciElement_Kind.OPERATION: return "method";
				case SciElement_Kind.NAMESPACE: return "namespace";
				case SciElement_Kind.PARAMETER: return "parameter";
				case SciElement_Kind.LOCAL_VARIABLE: return "local";
				case SciElement_Kind.CONSTRUCTOR: return "constructor";
			}
			return "element";
		}
	}
}
