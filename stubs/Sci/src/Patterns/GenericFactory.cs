// Stands in for the platform source model's code factory (Elrevia.SCI.SciGenericFactory): makes
// classes, members, code blocks and accessors of one language from source text; and for pasting
// code into the classes and namespaces of the sources (SciContainer), which moves code already there.
namespace Elrevia.SCI
{
	public partial interface SciGenericFactory
	{
		SciClass NewClass(string text);
		SciMember NewMember(string text, SciClass container);
		SciCodeBlock NewCodeBlock(string text);
		SciAccessor NewAccessor(string text);
	}

	public partial interface SciModel
	{
		SciGenericFactory GetGenericFactory(string language);
	}
}

namespace com.tormera.openapi.sci.model
{
	public partial class SciModelImpl
	{
		/// <summary>C# and VB.NET code is made from text by parsing it on its own; other languages have no factory.</summary>
		public Elrevia.SCI.SciGenericFactory GetGenericFactory(string language)
		{
			return language == "csharp" ? new SciTextFactory() : language == "vbnet" ? new SciVisualBasicTextFactory() : null;
		}
	}
}

namespace Elrevia.SCI
{
	using System.Collections;

	public partial interface SciProject
	{
		SciClass FindClass(string qualifiedName);
	}

	public partial interface SciModel
	{
		IEnumerable GetDependencies(SciProject project);
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;

	public partial class SciProjectImpl
	{
		public Elrevia.SCI.SciClass FindClass(string qualifiedName)
		{
			return findClass(qualifiedName) as Elrevia.SCI.SciClass;
		}
	}

	public partial class SciModelImpl
	{
		/// <summary>The projects the given project depends on.</summary>
		public IEnumerable GetDependencies(Elrevia.SCI.SciProject project)
		{
			return SciExpression.list(dependencies((com.tormera.openapi.sci.SciProject)project));
		}
	}
}

namespace Elrevia.SCI
{
	using System.Collections;

	/// <summary>An element that code can be pasted into.</summary>
	public partial interface SciContainer : SciElement
	{
		bool CanPaste(SciObject obj, SciObject anchor, bool before);
		SciObject Paste(SciObject obj, SciObject anchor, bool before);
	}

	public partial interface SciClass : SciContainer
	{
	}

	public partial interface SciNamespace : SciContainer
	{
	}

	public partial interface SciAccessor
	{
		SciCodeBlock Body { get; set; }
	}

	public partial interface SciCompoundMember
	{
		IEnumerable Accessors { get; }
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
	using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

	public partial class SciClassImpl
	{
		/// <summary>
		/// A member made from text, or a class made from text or declared elsewhere in the sources, can
		/// be pasted into a class declared in a source file (not into the class pasted itself) that may
		/// hold it (Holds); a class of the sources not into a generic type, whose type arguments the
		/// sources naming it would lack.
		/// </summary>
		public bool CanPaste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			return (obj is Elrevia.SCI.SciMember || obj is Elrevia.SCI.SciClass) && Declaration() != null && !SciSourceEdit.Encloses(obj, Declaration())
				&& Holds(Declaration(), obj is SciElementImpl ? ((SciElementImpl)obj).block() : null)
				&& !(obj is SciClassImpl && ((SciClassImpl)obj).Declaration() != null && ((Microsoft.CodeAnalysis.INamedTypeSymbol)symbol).IsGenericType);
		}

		/// <summary>
		/// Whether the type may hold the declaration, as the member commands have it: an enum only a
		/// value, and a value only an enum; an interface no field, constructor, destructor or body (in
		/// C# no type); a C# struct no destructor or parameterless constructor; a C# static class no
		/// destructor, indexer, operator or constructor with parameters; a VB.NET type no module.
		/// </summary>
		private static bool Holds(Microsoft.CodeAnalysis.SyntaxNode type, Microsoft.CodeAnalysis.SyntaxNode member)
		{
			if (member is CS.VariableDeclaratorSyntax || member is VB.ModifiedIdentifierSyntax)
				member = member.Parent.Parent;
			bool value = member is CS.EnumMemberDeclarationSyntax || member is VB.EnumMemberDeclarationSyntax, enumType = type is CS.EnumDeclarationSyntax || type is VB.EnumBlockSyntax, csType = member is CS.BaseTypeDeclarationSyntax || member is CS.DelegateDeclarationSyntax;
			bool vbType = member is VB.TypeBlockSyntax || member is VB.EnumBlockSyntax || member is VB.DelegateStatementSyntax;
			if (enumType || value || member is VB.ModuleBlockSyntax)
				return enumType && value;
			CS.ConstructorDeclarationSyntax constructor = member as CS.ConstructorDeclarationSyntax;
			if (type is CS.StructDeclarationSyntax)
				return !(member is CS.DestructorDeclarationSyntax) && (constructor == null || constructor.ParameterList.Parameters.Count > 0 || constructor.Modifiers.Any(m => m.Text == "static"));
			if (type is CS.ClassDeclarationSyntax && ((CS.ClassDeclarationSyntax)type).Modifiers.Any(m => m.Text == "static"))
				return !(member is CS.DestructorDeclarationSyntax || member is CS.IndexerDeclarationSyntax || member is CS.OperatorDeclarationSyntax || member is CS.ConversionOperatorDeclarationSyntax) && (constructor == null || constructor.ParameterList.Parameters.Count == 0);
			if (!(type is CS.InterfaceDeclarationSyntax || type is VB.InterfaceBlockSyntax) || vbType)
				return true;
			bool body = member != null && member.DescendantNodesAndSelf().Any(n => n is CS.BlockSyntax || n is CS.ArrowExpressionClauseSyntax || n is VB.MethodBlockBaseSyntax || n is VB.PropertyBlockSyntax || n is VB.EventBlockSyntax);
			return !(csType || body || member is CS.FieldDeclarationSyntax || member is VB.FieldDeclarationSyntax || constructor != null || member is CS.DestructorDeclarationSyntax);
		}

		/// <summary>
		/// Writes the member's or class's text at the end of the class in its source file as the file is
		/// once an element of these sources has left its old place, reads the project's sources again and gives the
		/// pasted element as the new model has it (null when it cannot).
		/// </summary>
		public Elrevia.SCI.SciObject Paste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			if (!CanPaste(obj, anchor, before))
				return null;
			Microsoft.CodeAnalysis.SyntaxNode declaration = Declaration();
			string path = declaration.SyntaxTree.FilePath;
			int start = declaration.SpanStart;
			string pasting = SciSourceEdit.Cut(project, obj, path, ref start);
			string text = System.IO.File.ReadAllText(path);
			declaration = declaration.SyntaxTree.WithChangedText(Microsoft.CodeAnalysis.Text.SourceText.From(text)).GetRoot().FindToken(start).Parent.AncestorsAndSelf().First(n => n is CS.BaseTypeDeclarationSyntax || n is VB.TypeBlockSyntax || n is VB.EnumBlockSyntax);
			int end = declaration is VB.TypeBlockSyntax ? ((VB.TypeBlockSyntax)declaration).EndBlockStatement.SpanStart : declaration is VB.EnumBlockSyntax ? ((VB.EnumBlockSyntax)declaration).EndEnumStatement.SpanStart : ((CS.BaseTypeDeclarationSyntax)declaration).CloseBraceToken.SpanStart;
			CS.EnumDeclarationSyntax values = declaration as CS.EnumDeclarationSyntax;
			if (values != null && values.Members.Count > values.Members.SeparatorCount)
			{
				text = text.Insert(values.Members.Last().Span.End, ",");
				end++;
			}
			int line = text.LastIndexOf('\n', end - 1) + 1;
			if (text.Substring(line, end - line).Trim().Length == 0)
			{
				pasting = SciSourceEdit.Indent(pasting, text.Substring(line, end - line) + (project.isVisualBasic() ? "    " : "\t"));
				end = line;
			}
			SciSourceWriter.WriteText(path, text.Substring(0, end) + pasting + System.Environment.NewLine + text.Substring(end));
			string name = ((Elrevia.SCI.SciElement)obj).Name;
			Elrevia.SCI.SciClass pasted = null;
			foreach (Elrevia.SCI.SciProject reopened in SciModelAccess.reopen(project).Projects)
				pasted = reopened.FindClass(getQualifiedName());
			if (pasted == null)
				return null;
			foreach (Elrevia.SCI.SciElement member in pasted.Members)
				if (member.Name == name)
					return member;
			return null;
		}

		/// <summary>The class's declaration in a source file: a C# type or enum declaration, a VB.NET class, structure, module, interface or enum block.</summary>
		private Microsoft.CodeAnalysis.SyntaxNode Declaration()
		{
			foreach (Microsoft.CodeAnalysis.SyntaxReference reference in symbol.DeclaringSyntaxReferences)
			{
				Microsoft.CodeAnalysis.SyntaxNode declaration = reference.GetSyntax() as Microsoft.CodeAnalysis.CSharp.Syntax.BaseTypeDeclarationSyntax ?? (Microsoft.CodeAnalysis.SyntaxNode)(reference.GetSyntax().Parent as Microsoft.CodeAnalysis.VisualBasic.Syntax.TypeBlockSyntax) ?? reference.GetSyntax().Parent as Microsoft.CodeAnalysis.VisualBasic.Syntax.EnumBlockSyntax;
				if (declaration != null && System.IO.File.Exists(declaration.SyntaxTree.FilePath))
					return declaration;
			}
			return null;
		}
	}

	public partial class SciNamespaceImpl
	{
		/// <summary>A class made from text or declared elsewhere in the sources can be pasted into a namespace that has a folder.</summary>
		public bool CanPaste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			return obj is Elrevia.SCI.SciClass && Folder() != null;
		}

		/// <summary>The folder of the namespace's first source file, else the project's folder.</summary>
		private string Folder()
		{
			foreach (SciClassImpl c in SciExpression.list(classes()))
				if (c.syntax() != null && System.IO.File.Exists(c.syntax().SyntaxTree.FilePath))
					return System.IO.Path.GetDirectoryName(c.syntax().SyntaxTree.FilePath);
			return project.folder;
		}

		/// <summary>A file of the project's language named after the name in the folder that is not there yet ("Name.cs", else "Name2.cs", ...; "Name.vb" in VB.NET).</summary>
		private string NewFile(string folder, string name)
		{
			string extension = project.isVisualBasic() ? ".vb" : ".cs";
			string path = System.IO.Path.Combine(folder, name + extension);
			for (int n = 2; System.IO.File.Exists(path); n++)
				path = System.IO.Path.Combine(folder, name + n + extension);
			return path;
		}

		/// <summary>A declaration of the namespace holding the code, in the project's language, with a line break at its end.</summary>
		private string NamespaceDeclaration(string ns, string code)
		{
			string nl = System.Environment.NewLine;
			if (project.isVisualBasic())
				return "Namespace " + ns + nl + (code.Length == 0 ? "" : SciSourceEdit.Indent(code, "    ") + nl) + "End Namespace" + nl;
			return "namespace " + ns + nl + "{" + nl + (code.Length == 0 ? "" : SciSourceEdit.Indent(code, "\t") + nl) + "}" + nl;
		}

		/// <summary>
		/// Writes the class into a new file named after it, inside a declaration of the namespace,
		/// in the folder of the namespace's first source file (else the project's folder), the file
		/// starting with the usings (Imports) of the class's file and, where the class stood in another
		/// namespace, one of that namespace where they lack it; a class of these sources leaves its old place. The
		/// project's sources are read again, with the new file, and the class is given as the new
		/// model has it.
		/// </summary>
		public Elrevia.SCI.SciObject Paste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			if (!CanPaste(obj, anchor, before))
				return null;
			string name = ((Elrevia.SCI.SciElement)obj).Name, ns = getQualifiedName(), folder = Folder(), nl = System.Environment.NewLine;
			int none = 0;
			SciElementImpl element = obj as SciElementImpl;
			Microsoft.CodeAnalysis.SyntaxNode node = element == null ? null : element.block();
			string written = node == null ? null : ((Elrevia.SCI.SciElement)element).Usings, usings = written == null ? "" : written + nl;
			string home = node == null || element.symbol.ContainingNamespace.IsGlobalNamespace ? ns : element.symbol.ContainingNamespace.ToDisplayString();
			string own = (project.isVisualBasic() ? "Imports " : "using ") + home + (project.isVisualBasic() ? "" : ";") + nl;
			if (home != ns && !(nl + usings).Contains(nl + own))
				usings += own;
			string text = SciSourceEdit.Cut(project, obj, null, ref none);
			string path = NewFile(folder, name);
			System.IO.File.WriteAllText(path, (usings.Length == 0 ? "" : usings + nl) + (ns.Length == 0 ? SciSourceEdit.Indent(text, "") + nl : NamespaceDeclaration(ns, text)));
			foreach (Elrevia.SCI.SciProject reopened in SciModelAccess.reopen(project, path).Projects)
				return reopened.FindClass(ns.Length == 0 ? name : ns + "." + name);
			return null;
		}
	}

	public partial class SciProjectImpl
	{
		/// <summary>The folder the project was opened from (openFolder), where new files go.</summary>
		internal string folder;
	}

	public partial class SciAccessorImpl
	{
		/// <summary>
		/// The accessor's code block (a VB.NET accessor's statements); a new one is written into the source file in its place
		/// (a VB.NET auto-property is first written out with the Get and Set blocks it has, empty, as a C# one has its accessors).
		/// </summary>
		public Elrevia.SCI.SciCodeBlock Body
		{
			get { return syntax() != null && syntax().Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.AccessorBlockSyntax ? new SciVisualBasicBlockImpl(project, (Microsoft.CodeAnalysis.VisualBasic.Syntax.AccessorBlockSyntax)syntax().Parent) : getCodeBlock() as Elrevia.SCI.SciCodeBlock; }
			set
			{
				Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax auto = (syntax() ?? ((SciElementImpl)getContainingMember()).syntax()) as Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax;
				if (auto == null || auto.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyBlockSyntax)
				{
					SciSourceEdit.SetBody(project, syntax(), value.GetText());
					return;
				}
				string path = auto.SyntaxTree.FilePath, text = System.IO.File.ReadAllText(path), nl = System.Environment.NewLine;
				Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax property = SciSourceEdit.FindAgain(auto, text) as Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyStatementSyntax;
				if (property != null)
				{
					int line = text.LastIndexOf('\n', System.Math.Max(property.SpanStart - 1, 0)) + 1;
					string indentation = text.Substring(line, property.SpanStart - line), inner = nl + indentation + "    ";
					bool readOnly = property.Modifiers.Any(m => m.Text.ToLowerInvariant() == "readonly"), writeOnly = property.Modifiers.Any(m => m.Text.ToLowerInvariant() == "writeonly");
					text = text.Insert(property.Span.End, (writeOnly ? "" : inner + "Get" + inner + "End Get") + (readOnly ? "" : inner + "Set(value" + (property.AsClause == null ? "" : " " + property.AsClause) + ")" + inner + "End Set") + nl + indentation + "End Property");
					SciSourceWriter.WriteText(path, text);
				}
				Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyBlockSyntax block = SciSourceEdit.FindAgain(auto, text) as Microsoft.CodeAnalysis.VisualBasic.Syntax.PropertyBlockSyntax;
				Microsoft.CodeAnalysis.VisualBasic.Syntax.AccessorBlockSyntax accessor = block == null ? null : block.Accessors.FirstOrDefault(a => (a.BlockStatement.DeclarationKeyword.Text.ToLowerInvariant() == "get") == (getKind() == com.tormera.openapi.sci.SciElement_Kind.GETTER));
				if (accessor != null)
					SciSourceEdit.SetBody(project, accessor.BlockStatement, value.GetText());
			}
		}
	}

	public partial class SciCompoundMemberImpl
	{
		public IEnumerable Accessors
		{
			get { return SciExpression.list(accessors()); }
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	/// <summary>
	/// Makes C# code from text: the text is parsed on its own (a class in its namespace, a member inside a class of its own, an enum's value inside an enum),
	/// outside the open model.
	/// </summary>
	internal class SciTextFactory : Elrevia.SCI.SciGenericFactory
	{
		private static SciProjectImpl Parse(string text)
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".cs");
			System.IO.File.WriteAllText(path, text);
			try
			{
				return new SciProjectImpl(new SciModelImpl(), "template", new string[] { path });
			}
			finally
			{
				System.IO.File.Delete(path);
			}
		}

		public Elrevia.SCI.SciClass NewClass(string text)
		{
			java.util.Enumeration files = Parse(text).files();
			while (files.hasMoreElements())
				for (java.util.Enumeration classes = ((com.tormera.openapi.sci.SciFile)files.nextElement()).classes(); classes.hasMoreElements(); )
					return classes.nextElement() as Elrevia.SCI.SciClass;
			return null;
		}

		public Elrevia.SCI.SciMember NewMember(string text, Elrevia.SCI.SciClass container)
		{
			bool value = container is com.tormera.openapi.sci.SciElement && ((com.tormera.openapi.sci.SciElement)container).getKind() == com.tormera.openapi.sci.SciElement_Kind.ENUM;
			Elrevia.SCI.SciClass holder = ((Elrevia.SCI.SciProject)Parse((value ? "enum" : "class") + " SciTextMember {" + System.Environment.NewLine + text + System.Environment.NewLine + "}")).FindClass("SciTextMember");
			if (holder != null)
				foreach (object member in holder.Members)
					if (member is Elrevia.SCI.SciMember)
						return (Elrevia.SCI.SciMember)member;
			return null;
		}

		/// <summary>The text as the body of a method of its own: a block (the text a code block gives) as it is, else statements put in braces.</summary>
		public Elrevia.SCI.SciCodeBlock NewCodeBlock(string text)
		{
			Microsoft.CodeAnalysis.SyntaxNode statement = Microsoft.CodeAnalysis.CSharp.SyntaxFactory.ParseStatement(text);
			bool block = statement is Microsoft.CodeAnalysis.CSharp.Syntax.BlockSyntax && !statement.ContainsDiagnostics;
			SciOperationImpl holder = NewMember("void SciTextBlock()" + System.Environment.NewLine + (block ? text : "{" + System.Environment.NewLine + text + System.Environment.NewLine + "}"), null) as SciOperationImpl;
			return holder == null ? null : holder.getCodeBlock() as Elrevia.SCI.SciCodeBlock;
		}

		/// <summary>The text as the accessor of a property of its own; null when it holds no accessor.</summary>
		public Elrevia.SCI.SciAccessor NewAccessor(string text)
		{
			SciCompoundMemberImpl holder = NewMember("object SciTextAccessor" + System.Environment.NewLine + "{" + System.Environment.NewLine + text + System.Environment.NewLine + "}", null) as SciCompoundMemberImpl;
			if (holder != null)
				foreach (object accessor in holder.Accessors)
					return accessor as Elrevia.SCI.SciAccessor;
			return null;
		}
	}

	/// <summary>Writes a new body into a declaration's source file and reads the project's sources again.</summary>
	internal static class SciSourceEdit
	{
		/// <summary>Whether the object is a declaration of the sources that holds the node (the node's own declaration included).</summary>
		internal static bool Encloses(Elrevia.SCI.SciObject obj, Microsoft.CodeAnalysis.SyntaxNode node)
		{
			SciElementImpl element = obj as SciElementImpl;
			Microsoft.CodeAnalysis.SyntaxNode declaration = element == null ? null : element.block();
			return declaration != null && declaration.SyntaxTree.FilePath == node.SyntaxTree.FilePath && declaration.Span.Contains(node.Span);
		}

		/// <summary>
		/// The object's text to paste, with the comments before it (a VB.NET enum's value naming other values by its name alone, as a C# one's text is). An element declared in the project's sources is moved: its
		/// declaration (a field's where it declares the field alone), with the comments before it (an enum's value, or a field beside others, with the comma beside it, the field pasted in a declaration of its own; a VB.NET member without its Implements clause), leaves its file (a file left blank goes, as does one a type left, SciSourceWriter.Left); where
		/// that file is the one pasted into (path), the offset to paste at follows.
		/// </summary>
		internal static string Cut(SciProjectImpl project, Elrevia.SCI.SciObject obj, string path, ref int offset)
		{
			SciElementImpl element = obj as SciElementImpl;
			Microsoft.CodeAnalysis.SyntaxNode old = element != null && element.project == project ? element.block() : null;
			if (old is Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclaratorSyntax && ((Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclarationSyntax)old.Parent).Variables.Count == 1)
				old = old.Parent.Parent;
			Microsoft.CodeAnalysis.SyntaxNode made = element == null ? null : element.block() is Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclaratorSyntax ? element.block().Parent.Parent : element.block();
			Microsoft.CodeAnalysis.VisualBasic.Syntax.EnumMemberDeclarationSyntax value = made as Microsoft.CodeAnalysis.VisualBasic.Syntax.EnumMemberDeclarationSyntax;
			if (value != null && value.Initializer != null && System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<Microsoft.CodeAnalysis.VisualBasic.Syntax.IdentifierNameSyntax>(value.Initializer.Value.DescendantNodesAndSelf())))
				made = value.WithInitializer(null);
			if (old == null || !System.IO.File.Exists(old.SyntaxTree.FilePath))
				return (element != null && element.project.isVisualBasic() ? made.ToFullString() : (made == null ? "" : made.GetLeadingTrivia().ToFullString()) + obj.GetText()).Trim();
			Microsoft.CodeAnalysis.Text.TextSpan span = SciElementImpl.spanOf(old);
			Microsoft.CodeAnalysis.CSharp.Syntax.BaseFieldDeclarationSyntax field = old.Parent == null ? null : old.Parent.Parent as Microsoft.CodeAnalysis.CSharp.Syntax.BaseFieldDeclarationSyntax;
			string file = old.SyntaxTree.FilePath, before = System.IO.File.ReadAllText(file), rest = before.Remove(span.Start, span.Length);
			if (file == path && span.Start < offset)
				offset -= span.Length;
			if ((rest.Trim().Length == 0 || SciSourceWriter.Left(project, file, before, rest, new string[0])) && file != path)
				System.IO.File.Delete(file);
			else
				System.IO.File.WriteAllText(file, rest, SciSourceWriter.EncodingOf(file));
			if (field != null)
				return field.WithDeclaration(field.Declaration.WithVariables(Microsoft.CodeAnalysis.CSharp.SyntaxFactory.SingletonSeparatedList((Microsoft.CodeAnalysis.CSharp.Syntax.VariableDeclaratorSyntax)old))).ToFullString().Trim();
			return (project.isVisualBasic() ? SciElementImpl.movedText(old) : old.ToFullString()).Trim();
		}

		/// <summary>
		/// The text (its first line trimmed) with each line indented by the indentation given, in place
		/// of the least indentation of its other lines.
		/// </summary>
		internal static string Indent(string text, string indentation)
		{
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			int least = int.MaxValue;
			for (int i = 1; i < lines.Length; i++)
				if (lines[i].Trim().Length > 0)
					least = System.Math.Min(least, lines[i].Length - lines[i].TrimStart().Length);
			for (int i = 0; i < lines.Length; i++)
				lines[i] = lines[i].Trim().Length == 0 ? "" : indentation + (i == 0 ? lines[i] : lines[i].Substring(least));
			return string.Join(System.Environment.NewLine, lines);
		}

		/// <summary>
		/// The declaration found again in the text its file has now: by its place among its parent's
		/// children, from the root down, in the text parsed as the declaration's language.
		/// </summary>
		internal static Microsoft.CodeAnalysis.SyntaxNode FindAgain(Microsoft.CodeAnalysis.SyntaxNode declaration, string text)
		{
			System.Collections.Generic.List<int> places = new System.Collections.Generic.List<int>();
			for (Microsoft.CodeAnalysis.SyntaxNode node = declaration; node.Parent != null; node = node.Parent)
				places.Insert(0, System.Linq.Enumerable.ToList(node.Parent.ChildNodes()).IndexOf(node));
			Microsoft.CodeAnalysis.SyntaxNode current = declaration.SyntaxTree.WithChangedText(Microsoft.CodeAnalysis.Text.SourceText.From(text)).GetRoot();
			foreach (int place in places)
				current = System.Linq.Enumerable.ElementAt(current.ChildNodes(), place);
			return current;
		}

		/// <summary>
		/// The declaration is found again in the file as it is now (FindAgain) and its body,
		/// expression body or ';' is replaced by the block (a VB.NET one's statements, between its first and its End line, by the block's lines).
		/// </summary>
		internal static void SetBody(SciProjectImpl project, Microsoft.CodeAnalysis.SyntaxNode declaration, string block)
		{
			string path = declaration.SyntaxTree.FilePath;
			string text = System.IO.File.ReadAllText(path);
			Microsoft.CodeAnalysis.SyntaxNode current = FindAgain(declaration, text);
			Microsoft.CodeAnalysis.SyntaxNode body = null;
			Microsoft.CodeAnalysis.SyntaxToken semicolon = default(Microsoft.CodeAnalysis.SyntaxToken);
			Microsoft.CodeAnalysis.CSharp.Syntax.AccessorDeclarationSyntax accessor = current as Microsoft.CodeAnalysis.CSharp.Syntax.AccessorDeclarationSyntax;
			Microsoft.CodeAnalysis.CSharp.Syntax.BaseMethodDeclarationSyntax method = current as Microsoft.CodeAnalysis.CSharp.Syntax.BaseMethodDeclarationSyntax;
			if (accessor != null)
			{
				body = (Microsoft.CodeAnalysis.SyntaxNode)accessor.Body ?? accessor.ExpressionBody;
				semicolon = accessor.SemicolonToken;
			}
			else if (method != null)
			{
				body = (Microsoft.CodeAnalysis.SyntaxNode)method.Body ?? method.ExpressionBody;
				semicolon = method.SemicolonToken;
			}
			else if (current.Parent is Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodBlockBaseSyntax)
			{
				Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodBlockBaseSyntax statements = (Microsoft.CodeAnalysis.VisualBasic.Syntax.MethodBlockBaseSyntax)current.Parent;
				block = (block.Trim().Length == 0 ? "" : block.TrimEnd() + System.Environment.NewLine) + statements.EndBlockStatement.GetLeadingTrivia().ToFullString();
				SciSourceWriter.WriteText(path, text.Substring(0, statements.BlockStatement.FullSpan.End) + block + text.Substring(statements.EndBlockStatement.SpanStart));
				com.tormera.openapi.sci.SciModelAccess.reopen(project);
				return;
			}
			else
				throw new System.NotSupportedException(current + " has no body.");
			int start = body != null ? body.SpanStart : semicolon.SpanStart;
			int end = semicolon.Span.Length > 0 ? semicolon.Span.End : body.Span.End;
			SciSourceWriter.WriteText(path, text.Substring(0, start) + block + text.Substring(end));
			com.tormera.openapi.sci.SciModelAccess.reopen(project);
		}
	}
}

namespace com.tormera.openapi.sci
{
	public static partial class SciModelAccess
	{
		/// <summary>Raised with the project's name once its sources have been read again.</summary>
		public static event System.Action<string> SourcesChanged;

		/// <summary>Reads the project's source files that are still there and the new ones again, in the project's language, as the current model, and tells whoever listens.</summary>
		internal static Elrevia.SCI.SciModel reopen(com.tormera.openapi.sci.model.SciProjectImpl project, params string[] newFiles)
		{
			System.Collections.Generic.List<string> paths = new System.Collections.Generic.List<string>();
			java.util.Enumeration files = project.files();
			while (files.hasMoreElements())
			{
				string path = ((Elrevia.SCI.SciFile)files.nextElement()).FileName;
				if (System.IO.File.Exists(path))
					paths.Add(path);
			}
			paths.AddRange(System.Linq.Enumerable.Except(newFiles, paths));
			Elrevia.SCI.SciModel reopened = (Elrevia.SCI.SciModel)(project.isVisualBasic() ? openVisualBasicFiles(project.getName(), paths.ToArray()) : openFiles(project.getName(), paths.ToArray()));
			foreach (com.tormera.openapi.sci.model.SciProjectImpl p in SciExpression.list(((SciModel)reopened).projects()))
				p.folder = project.folder;
			TellChanges(project, reopened);
			if (SourcesChanged != null)
				SourcesChanged(project.getName());
			return reopened;
		}
	}
}
