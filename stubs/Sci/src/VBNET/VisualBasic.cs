// Stands in for the platform's source-code model of VB.NET projects: a project's .vb files read by
// Roslyn (Microsoft.CodeAnalysis.VisualBasic) into the same model as C# sources, and the modifiers of
// a member's declaration (Overloads, ReadOnly, WriteOnly, Default, WithEvents) read from its source
// and written into its source file.
namespace com.tormera.openapi.sci
{
	using System.IO;
	using System.Linq;
	using com.tormera.openapi.sci.model;

	public static partial class SciModelAccess
	{
		/// <summary>Loads every .vb file under the folder (bin and obj left out) as one VB.NET project and makes it the current model.</summary>
		public static SciModel openVisualBasicFolder(string folder)
		{
			return openFolder(folder, "*.vb", openVisualBasicFiles);
		}

		internal static SciModel openVisualBasicFiles(string projectName, string[] paths)
		{
			SciModelImpl m = new SciModelImpl();
			m.addProject(new SciProjectImpl(m, projectName, paths.Select(p => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(p), path: Path.GetFullPath(p))).ToList()));
			model = m;
			return m;
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.CodeAnalysis.VisualBasic.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciProjectImpl
	{
		/// <summary>A VB.NET project of the parsed files, against the framework assemblies a C# project gets.</summary>
		internal SciProjectImpl(SciModelImpl model, string name, List<SyntaxTree> visualBasicTrees)
		{
			this.model = model;
			this.name = name;
			compilation = VisualBasicCompilation.Create(name, visualBasicTrees, FrameworkReferences(), new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
			foreach (SyntaxTree t in visualBasicTrees)
			{
				addFile(new SciVisualBasicFileImpl(this, t));
			}
		}

		/// <summary>Whether the project's sources are VB.NET.</summary>
		internal bool isVisualBasic()
		{
			return compilation is VisualBasicCompilation;
		}
	}

	/// <summary>A .vb source file: its types are the classes, modules, structures, interfaces, enums and delegates it declares.</summary>
	internal class SciVisualBasicFileImpl : SciFileImpl
	{
		internal SciVisualBasicFileImpl(SciProjectImpl project, SyntaxTree tree) : base(project, tree)
		{
		}

		public override SciClassEnumeration classes()
		{
			ArrayList list = new ArrayList();
			foreach (SyntaxNode n in tree.GetRoot().DescendantNodes(d => d is CompilationUnitSyntax || d is NamespaceBlockSyntax))
			{
				SciElement e = n is TypeBlockSyntax || n is EnumBlockSyntax || n is DelegateStatementSyntax ? project.declared(n) : null;
				if (e != null && !list.Contains(e))
				{
					list.Add(e);
				}
			}
			return new SciList(list);
		}
	}

	public partial class SciElementImpl
	{
		private static SyntaxKind keywordOf(Elrevia.SCI.SciProperty property)
		{
			switch (property)
			{
				case Elrevia.SCI.SciProperty.OVERLOADS: return SyntaxKind.OverloadsKeyword;
				case Elrevia.SCI.SciProperty.READ_ONLY: return SyntaxKind.ReadOnlyKeyword;
				case Elrevia.SCI.SciProperty.WRITE_ONLY: return SyntaxKind.WriteOnlyKeyword;
				case Elrevia.SCI.SciProperty.PARAMETRIZED_PROPERTY: return SyntaxKind.DefaultKeyword;
				case Elrevia.SCI.SciProperty.WithEvents: return SyntaxKind.WithEventsKeyword;
			}
			return SyntaxKind.None;
		}

		/// <summary>The statement that carries the modifiers of a VB.NET member (field, method, property, event); null for anything else.</summary>
		private static SyntaxNode declaration(SyntaxNode n)
		{
			if (n is ModifiedIdentifierSyntax && n.Parent is VariableDeclaratorSyntax)
				n = n.Parent.Parent;
			if (n is MethodBlockBaseSyntax)
				n = ((MethodBlockBaseSyntax)n).BlockStatement;
			if (n is PropertyBlockSyntax)
				n = ((PropertyBlockSyntax)n).PropertyStatement;
			return n is MethodBaseSyntax || n is FieldDeclarationSyntax ? n : null;
		}

		private static SyntaxTokenList modifiers(SyntaxNode declaration)
		{
			return declaration is FieldDeclarationSyntax ? ((FieldDeclarationSyntax)declaration).Modifiers : ((MethodBaseSyntax)declaration).Modifiers;
		}

		/// <summary>Whether the member's declaration spells the modifier; null where the modifier is no keyword of the declaration.</summary>
		internal bool? hasKeyword(Elrevia.SCI.SciProperty property)
		{
			SyntaxNode d = declaration(syntax());
			SyntaxKind keyword = keywordOf(property);
			if (d == null || keyword == SyntaxKind.None)
			{
				return null;
			}
			return modifiers(d).Any(keyword);
		}

		/// <summary>
		/// Adds the modifier's keyword after the declaration's modifiers, or takes it out, in the source
		/// file as it is now (the declaration found again by its place), and reads the project again.
		/// A property made ReadOnly loses its Set, one made WriteOnly its Get, and one that is no longer
		/// either gets the one it lacks, empty, as VB.NET requires. False where the modifier is no
		/// keyword of the declaration.
		/// </summary>
		internal bool writeKeyword(Elrevia.SCI.SciProperty property, bool value)
		{
			bool? has = hasKeyword(property);
			if (has == null || has == value)
			{
				return has != null;
			}
			SyntaxNode d = declaration(syntax());
			string path = d.SyntaxTree.FilePath;
			string text = File.ReadAllText(path);
			SyntaxNode current = SciSourceEdit.FindAgain(d, text);
			PropertyBlockSyntax block = current.Parent as PropertyBlockSyntax;
			if (block != null && (property == Elrevia.SCI.SciProperty.READ_ONLY || property == Elrevia.SCI.SciProperty.WRITE_ONLY))
			{
				string accessor = property == Elrevia.SCI.SciProperty.READ_ONLY ? "Set" : "Get", indent = block.EndPropertyStatement.GetLeadingTrivia().ToString() + "    ";
				AccessorBlockSyntax spelled = block.Accessors.FirstOrDefault(a => a.IsKind(accessor == "Set" ? SyntaxKind.SetAccessorBlock : SyntaxKind.GetAccessorBlock));
				if (value && spelled != null)
					text = text.Remove(spelled.FullSpan.Start, spelled.FullSpan.Length);
				else if (!value && spelled == null)
					text = text.Insert(block.EndPropertyStatement.FullSpan.Start, indent + accessor + System.Environment.NewLine + indent + "End " + accessor + System.Environment.NewLine);
			}
			SyntaxTokenList tokens = modifiers(current);
			SyntaxKind keyword = keywordOf(property);
			if (value && tokens.Count > 0)
			{
				text = text.Insert(tokens.Last().Span.End, " " + SyntaxFacts.GetText(keyword));
			}
			else if (value)
			{
				text = text.Insert(current.ChildTokens().First().SpanStart, SyntaxFacts.GetText(keyword) + " ");
			}
			else
			{
				SyntaxToken token = tokens.First(t => t.IsKind(keyword));
				text = text.Remove(token.SpanStart, token.FullSpan.End - token.SpanStart);
			}
			File.WriteAllText(path, text);
			SciModelAccess.reopen(project);
			return true;
		}
	}
}
