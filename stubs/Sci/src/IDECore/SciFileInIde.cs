// Stand-in for the parts of the platform's source-code model (Elrevia.SCI) that the IDE core
// (Elrevia.Together.IDECoreImpl) and the QA user interface (Elrevia.Together.QAui) call on a file: its qualified name, whether
// it is deleted, deleting it, the element or object at a text offset, and its item in the IDE's
// solution.
namespace Elrevia.SCI
{
	/// <summary>MOST_SPECIFIC is the innermost declared element, as SCI_POSITION_LEVEL_ELEMENT.</summary>
	public enum SciObjectAtPositionLevel { SCI_POSITION_LEVEL_ELEMENT, SCI_POSITION_LEVEL_OBJECT, MOST_SPECIFIC = SCI_POSITION_LEVEL_ELEMENT }

	public partial interface SciFile
	{
		string QualifiedName { get; }
		bool IsDeleted { get; }
		void Delete();
		/// <summary>The innermost element (or object) that covers the (zero-based) offset, or null.</summary>
		SciObject ObjectAtPosition(SciObjectAtPositionLevel level, int offset);
	}
}

namespace com.tormera.openapi.sci.model
{
	using Microsoft.CodeAnalysis;
	using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
	using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

	public partial class SciFileImpl : Elrevia.SCI.VS.ClsFile
	{
		private bool m_deleted;

		string Elrevia.SCI.SciFile.QualifiedName { get { return getQualifiedName(); } }

		bool Elrevia.SCI.SciFile.IsDeleted { get { return m_deleted || !System.IO.File.Exists(getQualifiedName()); } }

		void Elrevia.SCI.SciFile.Delete()
		{
			System.IO.File.Delete(getQualifiedName());
			m_deleted = true;
			com.tormera.openapi.sci.SciModelAccess.followFiles();
		}

		EnvDTE.ProjectItem Elrevia.SCI.VS.ClsFile.GetProjectItem()
		{
			EnvDTE.Solution solution = Elrevia.SCI.VS.ClsModel.Instance.Solution;
			return solution == null ? null : solution.FindProjectItem(getQualifiedName());
		}

		Elrevia.SCI.SciObject Elrevia.SCI.SciFile.ObjectAtPosition(Elrevia.SCI.SciObjectAtPositionLevel level, int offset)
		{
			for (SyntaxNode n = tree.GetRoot().FindToken(offset).Parent; n != null; n = n.Parent)
			{
				// A field's (or event field's) modifiers and type belong to its declaration, which answers its first variable.
				SyntaxNode d = n is CS.BaseFieldDeclarationSyntax ? ((CS.BaseFieldDeclarationSyntax)n).Declaration.Variables[0] : n is VB.FieldDeclarationSyntax ? ((VB.FieldDeclarationSyntax)n).Declarators[0].Names[0] : n;
				object o = level == Elrevia.SCI.SciObjectAtPositionLevel.SCI_POSITION_LEVEL_ELEMENT ? project.declared(d) : project.node(n) ?? project.declared(d);
				if (o is Elrevia.SCI.SciObject)
					return (Elrevia.SCI.SciObject)o;
			}
			return null;
		}
	}
}
