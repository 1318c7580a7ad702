// Stand-in for the parts of the platform's .NET source-code model (Elrevia.SCI) that the QA user
// interface (Elrevia.Together.QAui) calls: scopes and their objects, class parts, files by qualified name, the
// element at a position, member kinds, the language helper, the model's change event, and the
// model following its files as they change on disk.
namespace Elrevia.SCI
{
	using System.Collections;

	public partial interface SciModel
	{
		/// <summary>Tells the model's listeners that the model may have changed.</summary>
		void FireChangeEvent();
	}

	public partial interface SciScope : SciObject
	{
		IEnumerable Objects { get; }
	}

	public partial interface SciFile : SciScope
	{
	}

	public partial interface SciNamespaceDeclaration : SciScope
	{
	}

	public partial interface SciClass : SciScope
	{
		bool IsSingleParted { get; }
		/// <summary>One part per declaration of the class (partial classes have several).</summary>
		IEnumerable Parts { get; }
	}

	public partial interface SciClassPart : SciScope
	{
		SciClass CorrespondingClass { get; }
	}

	public partial interface SciMemberDefinition : SciObject
	{
		SciElement Member { get; }
	}

	public partial interface SciFunction : SciElement { }
	public partial interface SciMethod : SciMember, SciFunction { }
	public partial interface SciDelegate : SciClass, SciFunction { }
	public partial interface SciField : SciVariable, SciMember { }
	public partial interface SciAccessor : SciElement { }
	public partial interface SciCompoundMember : SciMember { }

	public partial interface SciLanguageHelper { }

	public partial interface SciDelphiHelper : SciLanguageHelper
	{
		bool IsDelphiDotNet(SciProject project);
	}

	public partial interface SciProject
	{
		SciLanguageHelper GetLanguageHelper();
	}

	public partial class SciElementKind
	{
		/// <summary>A class that stands for a whole compilation unit (no C# class is one).</summary>
		public const int KIND_COMPILATION_UNIT = -1;
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using com.tormera.openapi.sci;

	public partial class SciModelImpl
	{
		public event System.EventHandler Changed;

		void Elrevia.SCI.SciModel.FireChangeEvent()
		{
			if (Changed != null)
				Changed(this, System.EventArgs.Empty);
		}
	}

	public partial class SciProjectImpl
	{
		private readonly System.DateTime readTime = System.DateTime.UtcNow;

		/// <summary>Whether a source file of the project was written, or is gone, since the project read it.</summary>
		internal bool changedOnDisk()
		{
			foreach (Elrevia.SCI.SciFile f in SciExpression.list(files()))
				if (!System.IO.File.Exists(f.FileName) || System.IO.File.GetLastWriteTimeUtc(f.FileName) > readTime)
					return true;
			return false;
		}

		Elrevia.SCI.SciLanguageHelper Elrevia.SCI.SciProject.GetLanguageHelper() { return getLanguageHelper() as Elrevia.SCI.SciLanguageHelper; }
	}

	public partial class SciFileImpl
	{
		IEnumerable Elrevia.SCI.SciScope.Objects { get { return SciExpression.list(objects()); } }
	}

	public partial class SciNamespaceDeclarationImpl : Elrevia.SCI.SciNamespaceDeclaration
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		IEnumerable Elrevia.SCI.SciScope.Objects { get { return SciExpression.list(objects()); } }
	}

	/// <summary>A using directive is one of the objects of its file or namespace declaration.</summary>
	public partial class SciDirectiveImpl : Elrevia.SCI.SciObject
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
	}

	internal partial class SciVisualBasicNamespaceDeclarationImpl : Elrevia.SCI.SciNamespaceDeclaration
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return (Elrevia.SCI.SciProject)getProject(); } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		IEnumerable Elrevia.SCI.SciScope.Objects { get { return SciExpression.list(objects()); } }
		IEnumerable Elrevia.SCI.SciScope.DeclaredElements { get { return SciExpression.list(declaredElements()); } }
	}

	public partial class SciElementImpl : Elrevia.SCI.SciScope
	{
		IEnumerable Elrevia.SCI.SciScope.Objects { get { return SciExpression.list(objects()); } }
	}

	public partial class SciClassImpl
	{
		bool Elrevia.SCI.SciClass.IsSingleParted { get { return symbol.DeclaringSyntaxReferences.Length <= 1; } }

		IEnumerable Elrevia.SCI.SciClass.Parts
		{
			get
			{
				ArrayList parts = new ArrayList();
				foreach (SyntaxReference r in symbol.DeclaringSyntaxReferences)
					parts.Add(new SciClassPartImpl(this, r.GetSyntax()));
				return parts;
			}
		}
	}

	/// <summary>One declaration of a class: the file and text it stands in.</summary>
	public partial class SciClassPartImpl : Elrevia.SCI.SciClassPart
	{
		private readonly SciClassImpl clazz;
		private readonly SyntaxNode syntax;

		internal SciClassPartImpl(SciClassImpl clazz, SyntaxNode syntax)
		{
			this.clazz = clazz;
			this.syntax = syntax;
		}

		public Elrevia.SCI.SciClass CorrespondingClass { get { return clazz; } }
		public string GetText() { return syntax.ToFullString(); }
		public Elrevia.SCI.SciProject Project { get { return clazz.project; } }

		public Elrevia.SCI.SciFile ContainingFile
		{
			get
			{
				foreach (object f in SciExpression.list(clazz.project.files()))
					if (((SciFileImpl)f).tree == syntax.SyntaxTree)
						return (Elrevia.SCI.SciFile)f;
				return null;
			}
		}

		public Elrevia.SCI.SciTextPositions Positions { get { return new SciTextPositionsImpl(syntax.GetLocation()); } }
		public IEnumerable Objects { get { return ((Elrevia.SCI.SciScope)clazz).Objects; } }
	}

	public partial class SciOperationImpl : Elrevia.SCI.SciMethod { }
	public partial class SciDelegateImpl : Elrevia.SCI.SciDelegate { }
	public partial class SciFieldImpl : Elrevia.SCI.SciField { }
	public partial class SciAccessorImpl : Elrevia.SCI.SciAccessor { }
	public partial class SciCompoundMemberImpl : Elrevia.SCI.SciCompoundMember { }
}

namespace Elrevia.SCI
{
	public partial interface SciFile
	{
		/// <summary>The file's name without its folder.</summary>
		string Name { get; }
	}
}

namespace com.tormera.openapi.sci.model
{
	public partial class SciFileImpl
	{
		string Elrevia.SCI.SciFile.Name { get { return getName(); } }
	}
}

namespace com.tormera.openapi.sci
{
	public static partial class SciModelAccess
	{
		/// <summary>
		/// Reads a project of the current model again when its files changed on disk since they were
		/// read, as the IDE's source model follows its files.
		/// </summary>
		internal static void followFiles()
		{
			if (model == null)
				return;
			foreach (com.tormera.openapi.sci.model.SciProjectImpl p in SciExpression.list(model.projects()))
				if (p.changedOnDisk())
				{
					reopen(p);
					return;
				}
		}
	}
}
