// Stand-in for the platform's source-code model: the model, its projects and the language helper,
// built from C# source files by Roslyn (Microsoft.CodeAnalysis.CSharp). A project is one
// compilation of the given files against the framework assemblies of the running runtime.
namespace com.tormera.openapi.sci
{
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using com.tormera.openapi.sci.model;

	public static partial class SciModelAccess
	{
		private static SciModel model;

		public static SciModel getModel()
		{
			return model;
		}

		public static void setModel(SciModel value)
		{
			model = value;
		}

		/// <summary>Loads every .cs file under the folder (bin and obj left out) as one project and makes it the current model.</summary>
		public static SciModel openFolder(string folder)
		{
			return openFolder(folder, "*.cs", openFiles);
		}

		/// <summary>Loads every file of the pattern under the folder (bin and obj left out), in name order, as one project opened by the opener.</summary>
		internal static SciModel openFolder(string folder, string pattern, System.Func<string, string[], SciModel> open)
		{
			List<string> files = new List<string>();
			folder = Path.GetFullPath(folder).TrimEnd('/', '\\');
			foreach (string f in Directory.GetFiles(folder, pattern, SearchOption.AllDirectories))
			{
				string rel = f.Substring(folder.Length).Replace('\\', '/');
				if (rel.Contains("/bin/") || rel.Contains("/obj/"))
				{
					continue;
				}
				files.Add(f);
			}
			files.Sort(System.StringComparer.Ordinal);
			SciModel m = open(Path.GetFileName(folder), files.ToArray());
			((SciProjectImpl)m.projects().nextElement()).folder = folder;
			return m;
		}

		/// <summary>Loads the given .cs files as one project and makes it the current model.</summary>
		public static SciModel openFiles(string projectName, params string[] paths)
		{
			SciModelImpl m = new SciModelImpl();
			m.addProject(new SciProjectImpl(m, projectName, paths));
			model = m;
			return m;
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciModelImpl : SciModel
	{
		private readonly ArrayList projectList = new ArrayList();
		private readonly SciCSharpHelperImpl helper = new SciCSharpHelperImpl();

		public virtual void addProject(SciProject project)
		{
			projectList.Add(project);
		}

		public virtual SciProjectEnumeration projects()
		{
			return new SciList(projectList);
		}

		public virtual SciProjectEnumeration dependencies(SciProject project)
		{
			return new SciList(null);
		}

		public virtual SciLanguageHelper getLanguageHelper(string language)
		{
			return language == "csharp" || language == "vbnet" ? helper : null;
		}

		internal SciCSharpHelperImpl getHelper()
		{
			return helper;
		}
	}

	public partial class SciProjectImpl : SciProject
	{
		private static readonly string[] FrameworkAssemblies = { "mscorlib.dll", "System.dll", "System.Core.dll", "System.Xml.dll", "System.Data.dll", "System.Drawing.dll" };

		private readonly SciModelImpl model;
		private readonly string name;
		internal readonly Compilation compilation;
		private readonly List<SciFileImpl> fileList = new List<SciFileImpl>();
		private readonly Dictionary<SyntaxTree, SciFileImpl> fileByTree = new Dictionary<SyntaxTree, SciFileImpl>();
		private readonly Dictionary<SyntaxTree, SemanticModel> semanticModels = new Dictionary<SyntaxTree, SemanticModel>();
		private readonly Dictionary<ISymbol, SciElement> elements = new Dictionary<ISymbol, SciElement>(SymbolEqualityComparer.Default);
		private readonly Dictionary<SyntaxNode, object> nodes = new Dictionary<SyntaxNode, object>();

		public SciProjectImpl(SciModelImpl model, string name, string[] paths)
		{
			this.model = model;
			this.name = name;
			List<SyntaxTree> trees = new List<SyntaxTree>();
			foreach (string p in paths)
			{
				trees.Add(CSharpSyntaxTree.ParseText(File.ReadAllText(p), path: Path.GetFullPath(p)));
			}
			compilation = CSharpCompilation.Create(name, trees, FrameworkReferences(),
				new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, allowUnsafe: true));
			foreach (SyntaxTree t in trees)
			{
				addFile(new SciFileImpl(this, t));
			}
		}

		/// <summary>The framework assemblies of the running runtime that a project compiles against.</summary>
		private static List<MetadataReference> FrameworkReferences()
		{
			string dir = Path.GetDirectoryName(typeof(object).Assembly.Location);
			List<MetadataReference> refs = new List<MetadataReference>();
			foreach (string a in FrameworkAssemblies)
			{
				string path = Path.Combine(dir, a);
				if (File.Exists(path))
				{
					refs.Add(MetadataReference.CreateFromFile(path));
				}
			}
			return refs;
		}

		/// <summary>A file of the project, found by its tree and by its tree's root.</summary>
		private void addFile(SciFileImpl f)
		{
			fileList.Add(f);
			fileByTree[f.tree] = f;
			nodes[f.tree.GetRoot()] = f;
		}

		internal SciModelImpl getModel()
		{
			return model;
		}

		internal SemanticModel semantic(SyntaxTree tree)
		{
			SemanticModel sm;
			if (!semanticModels.TryGetValue(tree, out sm))
			{
				sm = compilation.GetSemanticModel(tree);
				semanticModels[tree] = sm;
			}
			return sm;
		}

		internal SciFileImpl file(SyntaxTree tree)
		{
			SciFileImpl f;
			return tree != null && fileByTree.TryGetValue(tree, out f) ? f : null;
		}

		/// <summary>The one model element standing for a symbol (generic uses map to their definition).</summary>
		internal SciElement element(ISymbol symbol)
		{
			if (symbol == null)
			{
				return null;
			}
			if (symbol is IMethodSymbol && ((IMethodSymbol)symbol).ReducedFrom != null)
			{
				symbol = ((IMethodSymbol)symbol).ReducedFrom;
			}
			if (!(symbol is IArrayTypeSymbol) && !(symbol is IPointerTypeSymbol))
			{
				symbol = symbol.OriginalDefinition;
			}
			if (symbol is INamespaceSymbol)
			{
				// One namespace of a name across source and referenced assemblies.
				symbol = compilation.GetCompilationNamespace((INamespaceSymbol)symbol) ?? symbol;
			}
			SciElement e;
			if (elements.TryGetValue(symbol, out e))
			{
				return e;
			}
			e = SciElementImpl.create(this, symbol);
			elements[symbol] = e;
			return e;
		}

		/// <summary>The one model object standing for a syntax node (file, namespace declaration, block, statement or expression).</summary>
		internal object node(SyntaxNode n)
		{
			if (n == null)
			{
				return null;
			}
			object o;
			if (nodes.TryGetValue(n, out o))
			{
				return o;
			}
			o = SciCodeFactory.create(this, n);
			nodes[n] = o;
			return o;
		}

		internal void register(SyntaxNode n, object o)
		{
			nodes[n] = o;
		}

		internal SciType type(ITypeSymbol t, SyntaxNode syntax)
		{
			return new SciTypeImpl(this, t, syntax, false);
		}

		/// <summary>The nearest model scope around a syntax node (not the node itself).</summary>
		internal SciScope scopeOf(SyntaxNode n)
		{
			for (SyntaxNode p = n.Parent; p != null; p = p.Parent)
			{
				SciScope s = scopeAt(p);
				if (s != null)
				{
					return s;
				}
			}
			return visualBasicScopeOf(n);
		}

		/// <summary>The model scope a syntax node itself stands for, or null.</summary>
		internal SciScope scopeAt(SyntaxNode p)
		{
			if (p is CompilationUnitSyntax || p is BaseNamespaceDeclarationSyntax || p is BlockSyntax)
			{
				return (SciScope)node(p);
			}
			if (p is ArrowExpressionClauseSyntax && !(p.Parent is LocalFunctionStatementSyntax))
			{
				return (SciScope)node(p);
			}
			if (p is SwitchStatementSyntax || p is ForStatementSyntax || p is CommonForEachStatementSyntax || p is UsingStatementSyntax
				|| p is FixedStatementSyntax || p is CatchClauseSyntax)
			{
				return (SciScope)node(p);
			}
			if (p is StatementSyntax && !(p is LocalFunctionStatementSyntax) && !(p is LabeledStatementSyntax))
			{
				return (SciScope)node(p);
			}
			if (p is BaseTypeDeclarationSyntax || p is DelegateDeclarationSyntax || p is BaseMethodDeclarationSyntax
				|| p is AccessorDeclarationSyntax || p is BasePropertyDeclarationSyntax)
			{
				return declared(p) as SciScope;
			}
			if (p is VariableDeclaratorSyntax && p.Parent != null && p.Parent.Parent is BaseFieldDeclarationSyntax)
			{
				return declared(p) as SciScope;
			}
			return null;
		}

		internal SciElement declared(SyntaxNode declaration)
		{
			return element(semantic(declaration.SyntaxTree).GetDeclaredSymbol(declaration));
		}

		/// <summary>The innermost expression whose span holds the offset, in the given file.</summary>
		public virtual SciExpression findExpression(SciFile file, int offset)
		{
			SyntaxTree tree = ((SciFileImpl)file).tree;
			SyntaxToken token = tree.GetRoot().FindToken(offset);
			for (SyntaxNode n = token.Parent; n != null; n = n.Parent)
			{
				if (n is ExpressionSyntax)
				{
					SciExpression e = node(n) as SciExpression;
					if (e != null)
					{
						return e;
					}
				}
			}
			return null;
		}

		public virtual SciFile findFile(string path)
		{
			string full = Path.GetFullPath(path);
			foreach (SciFileImpl f in fileList)
			{
				if (f.tree.FilePath == full)
				{
					return f;
				}
			}
			return null;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual SciNamespace getRootNamespace()
		{
			return (SciNamespace)element(compilation.GlobalNamespace);
		}

		public virtual SciClass findClass(string qualifiedName)
		{
			INamedTypeSymbol t = compilation.GetTypeByMetadataName(qualifiedName);
			if (t == null)
			{
				// Nested classes are named with dots in the model, generic ones without their arity.
				int dot = qualifiedName.LastIndexOf('.');
				SciElementImpl outer = (SciElementImpl)(dot > 0 ? findClass(qualifiedName.Substring(0, dot)) : null) ?? (SciElementImpl)findNamespace(dot > 0 ? qualifiedName.Substring(0, dot) : "");
				if (outer != null)
				{
					t = ((INamespaceOrTypeSymbol)outer.symbol).GetTypeMembers(qualifiedName.Substring(dot + 1)).FirstOrDefault();
				}
			}
			return (SciClass)element(t);
		}

		public virtual SciNamespace findNamespace(string qualifiedName)
		{
			INamespaceSymbol ns = compilation.GlobalNamespace;
			if (!string.IsNullOrEmpty(qualifiedName))
			{
				foreach (string part in qualifiedName.Split('.'))
				{
					ns = ns.GetNamespaceMembers().FirstOrDefault(n => n.Name == part);
					if (ns == null)
					{
						return null;
					}
				}
			}
			return (SciNamespace)element(ns);
		}

		public virtual SciLanguageHelper getLanguageHelper()
		{
			return model.getHelper();
		}

		public virtual SciProjectEnumeration dependencies()
		{
			return model.dependencies(this);
		}

		public virtual SciClass findKnownClass(string qualifiedName)
		{
			return findClass(qualifiedName);
		}

		public virtual SciType newTypeReference(SciClass clazz)
		{
			return new SciTypeImpl(this, (ITypeSymbol)((SciElementImpl)clazz).symbol, null, false);
		}

		public virtual SciType newArrayTypeReference(SciType elementType, string dimensions)
		{
			ITypeSymbol t = SciTypeImpl.symbolOf(elementType);
			string[] ranks = dimensions.Split(new[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = ranks.Length - 1; i >= 0; i--)
			{
				t = compilation.CreateArrayTypeSymbol(t, ranks[i].Count(c => c == ',') + 1);
			}
			return new SciTypeImpl(this, t, null, false);
		}

		public virtual SciFileEnumeration files()
		{
			return new SciList(fileList.ToList());
		}

		public virtual string getText()
		{
			return name;
		}

		public virtual string getLanguage()
		{
			return "csharp";
		}

		public virtual SciProject getProject()
		{
			return this;
		}

		public virtual SciTextPositions getPositions()
		{
			return null;
		}

		public virtual SciFile getContainingFile()
		{
			return null;
		}

		public virtual SciScope getContainingScope()
		{
			return null;
		}

		public virtual SciObjectEnumeration objects()
		{
			return new SciList(fileList.ToList());
		}

		public virtual SciElementEnumeration declaredElements()
		{
			return new SciList(new ArrayList { getRootNamespace() });
		}
	}

	public partial class SciTextPositionsImpl : SciTextPositions
	{
		private readonly Location location;

		public SciTextPositionsImpl(Location location)
		{
			this.location = location;
		}

		public virtual int getStartOffset()
		{
			return location.SourceSpan.Start;
		}

		public virtual int getEndOffset()
		{
			return location.SourceSpan.End;
		}

		/// <summary>1-based line of the start.</summary>
		public virtual int getStartLine()
		{
			return location.GetLineSpan().StartLinePosition.Line + 1;
		}

		/// <summary>1-based column of the start.</summary>
		public virtual int getStartColumn()
		{
			return location.GetLineSpan().StartLinePosition.Character + 1;
		}
	}
}
