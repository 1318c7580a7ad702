// Stands in for what the platform's source model reads and writes of a declaration for the model
// properties a templet of the design patterns (DesignPatterns) keeps: the usings (Imports) of the file that
// declares a type ("$usinglist"), and a field's initial value ("InitialValue") written into its declaration.
namespace Elrevia.SCI
{
	public partial interface SciElement
	{
		/// <summary>The using directives (VB.NET Imports) of the file that declares the element and of the namespace declarations around it there, one a line; null for none.</summary>
		string Usings { get; }

		/// <summary>Writes the initial value into a field's declaration, in the place of the one it has; null or "" takes it out.</summary>
		void Initialize(string value);
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.Text;
	using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
	using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

	public partial class SciElementImpl
	{
		string Elrevia.SCI.SciElement.Usings
		{
			get
			{
				SyntaxNode node = syntax();
				string[] usings = node == null ? new string[0] : node.Ancestors().Reverse().SelectMany(a => a.ChildNodes()).Where(u => u is CS.UsingDirectiveSyntax || u is VB.ImportsStatementSyntax).Select(u => u.ToString()).ToArray();
				return usings.Length == 0 ? null : string.Join(System.Environment.NewLine, usings);
			}
		}

		/// <summary>
		/// A C# field's "= value" after its name; a VB.NET field's after its As clause (an As New clause
		/// becomes the As clause of its type), where the field is the only one its declarator names.
		/// </summary>
		void Elrevia.SCI.SciElement.Initialize(string value)
		{
			SyntaxNode node = syntax();
			CS.VariableDeclaratorSyntax field = node as CS.VariableDeclaratorSyntax;
			VB.VariableDeclaratorSyntax declarator = node is VB.ModifiedIdentifierSyntax ? node.Parent as VB.VariableDeclaratorSyntax : null;
			SyntaxNode initializer = field != null ? (SyntaxNode)field.Initializer : declarator != null && declarator.Names.Count == 1 ? (SyntaxNode)declarator.Initializer ?? declarator.AsClause as VB.AsNewClauseSyntax : null;
			if (field == null && (declarator == null || declarator.Names.Count > 1))
				return;
			bool none = string.IsNullOrEmpty(value);
			string text = none ? "" : " = " + value;
			VB.AsNewClauseSyntax asNew = initializer as VB.AsNewClauseSyntax;
			if (asNew != null && !(asNew.NewExpression is VB.ObjectCreationExpressionSyntax))
				return;
			if (asNew != null)
				text = " As " + ((VB.ObjectCreationExpressionSyntax)asNew.NewExpression).Type + text;
			TextSpan span = initializer == null ? new TextSpan(node.Parent is VB.VariableDeclaratorSyntax ? node.Parent.Span.End : node.Span.End, 0) : TextSpan.FromBounds(initializer.GetFirstToken().GetPreviousToken().Span.End, initializer.Span.End);
			if (!none || initializer != null)
				SciSourceWriter.Write(project, new[] { new SciSourceWriter.Change(node.SyntaxTree.FilePath, span, text) });
		}
	}
}
