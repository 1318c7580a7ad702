// Stands in for the platform source model's code factory (Elrevia.SCI.SciGenericFactory): makes
// classes, members, code blocks and accessors of one language from source text.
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
		/// <summary>C# code is made from text by parsing it on its own; other languages have no factory.</summary>
		public Elrevia.SCI.SciGenericFactory GetGenericFactory(string language)
		{
			return language == "csharp" ? new SciTextFactory() : null;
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

	public partial class SciClassImpl
	{
		/// <summary>A member made from text can be pasted into a class declared in a source file.</summary>
		public bool CanPaste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			return obj is Elrevia.SCI.SciMember && Declaration() != null;
		}

		/// <summary>
		/// Writes the member's text at the end of the class in its source file, reads the project's
		/// sources again and gives the member as the new model has it (null when it cannot).
		/// </summary>
		public Elrevia.SCI.SciObject Paste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			if (!CanPaste(obj, anchor, before))
				return null;
			Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax declaration = Declaration();
			string path = declaration.SyntaxTree.FilePath;
			string text = System.IO.File.ReadAllText(path);
			int end = declaration.CloseBraceToken.SpanStart;
			System.IO.File.WriteAllText(path, text.Substring(0, end) + obj.GetText().Trim() + System.Environment.NewLine + text.Substring(end));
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

		private Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax Declaration()
		{
			foreach (Microsoft.CodeAnalysis.SyntaxReference reference in symbol.DeclaringSyntaxReferences)
			{
				Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax declaration = reference.GetSyntax() as Microsoft.CodeAnalysis.CSharp.Syntax.TypeDeclarationSyntax;
				if (declaration != null && System.IO.File.Exists(declaration.SyntaxTree.FilePath))
					return declaration;
			}
			return null;
		}
	}

	public partial class SciAccessorImpl
	{
		/// <summary>The accessor's code block; the model is read from files, so a new body is not taken.</summary>
		public Elrevia.SCI.SciCodeBlock Body
		{
			get { return getCodeBlock() as Elrevia.SCI.SciCodeBlock; }
			set { throw new System.NotSupportedException("The source model is read from files and cannot be changed."); }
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
	/// Makes C# code from text: the text is parsed on its own (a member inside a class of its own),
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
				foreach (object o in ((Elrevia.SCI.SciFile)files.nextElement()).Objects)
					if (o is Elrevia.SCI.SciClass)
						return (Elrevia.SCI.SciClass)o;
			return null;
		}

		public Elrevia.SCI.SciMember NewMember(string text, Elrevia.SCI.SciClass container)
		{
			Elrevia.SCI.SciClass holder = ((Elrevia.SCI.SciProject)Parse("class SciTextMember {" + System.Environment.NewLine + text + System.Environment.NewLine + "}")).FindClass("SciTextMember");
			if (holder != null)
				foreach (object member in holder.Members)
					if (member is Elrevia.SCI.SciMember)
						return (Elrevia.SCI.SciMember)member;
			return null;
		}

		public Elrevia.SCI.SciCodeBlock NewCodeBlock(string text)
		{
			return null;
		}

		public Elrevia.SCI.SciAccessor NewAccessor(string text)
		{
			return null;
		}
	}
}

namespace com.tormera.openapi.sci
{
	public static partial class SciModelAccess
	{
		/// <summary>Raised with the project's name once its sources have been read again.</summary>
		public static event System.Action<string> SourcesChanged;

		/// <summary>Reads the project's source files again, as the current model, and tells whoever listens.</summary>
		internal static Elrevia.SCI.SciModel reopen(com.tormera.openapi.sci.model.SciProjectImpl project)
		{
			System.Collections.Generic.List<string> paths = new System.Collections.Generic.List<string>();
			java.util.Enumeration files = project.files();
			while (files.hasMoreElements())
				paths.Add(((Elrevia.SCI.SciFile)files.nextElement()).FileName);
			Elrevia.SCI.SciModel reopened = (Elrevia.SCI.SciModel)openFiles(project.getName(), paths.ToArray());
			if (SourcesChanged != null)
				SourcesChanged(project.getName());
			return reopened;
		}
	}
}
