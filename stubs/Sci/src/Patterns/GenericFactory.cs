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
		/// <summary>The model is read from source files and cannot make code from text: no language has a factory.</summary>
		public Elrevia.SCI.SciGenericFactory GetGenericFactory(string language)
		{
			return null;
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
		/// <summary>The model is read from source files: nothing can be pasted into it.</summary>
		public bool CanPaste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
			return false;
		}

		public Elrevia.SCI.SciObject Paste(Elrevia.SCI.SciObject obj, Elrevia.SCI.SciObject anchor, bool before)
		{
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
