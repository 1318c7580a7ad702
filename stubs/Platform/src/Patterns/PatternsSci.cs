// Stands in for the platform's helpers between the source model and the UML model that the design
// patterns (DesignPatterns) call: the model element a source element stands for, its link properties kept as
// doc-comment tags, dependency links the model draws by itself, bounds written as "x,y,w,h",
// and the UML model read again from the sources once code has been pasted into them.
namespace Elrevia.Together.ModelPerformers.Basics
{
	using System.Text;
	using Elrevia.SCI;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class SciUtils
	{
		/// <summary>
		/// Whether a dependency link was made by the model itself from a type use in the source. The
		/// model here makes no links of its own, so every link is one that was drawn.
		/// </summary>
		public static bool IsAutoDependencyLink(Entity link)
		{
			return false;
		}

		/// <summary>Keeps a link property of a source element as the tag "link_" plus the property name.</summary>
		public static void SetLinkDocCommentProperty(SciElement element, string name, string value)
		{
			element.TagList.SetTag("link_" + ReplaceNonXmlChars(name), value);
		}

		/// <summary>The name with every character that may not stand in an XML name replaced by '_'.</summary>
		public static string ReplaceNonXmlChars(string name)
		{
			StringBuilder builder = new StringBuilder(name.Length);
			foreach (char c in name)
				builder.Append(char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.' ? c : '_');
			return builder.ToString();
		}
	}
}

namespace Elrevia.Together.OpenAPI3.SCI
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class SciHelper
	{
		private static readonly bool s_followsSources = FollowSources();

		/// <summary>Reads a project's sources into its model again whenever the source model reads them again.</summary>
		private static bool FollowSources()
		{
			com.tormera.openapi.sci.SciModelAccess.SourcesChanged += delegate(string projectName)
			{
				foreach (Entity project in ModelAccess.getInstance().Projects)
					if (project.getName() == projectName)
						foreach (ModelAccess.SourceReader reader in ModelAccess.SourceReaders)
							reader(project, project.getPropertyValue("$path"));
			};
			return true;
		}

		/// <summary>The model element linked with a source element: the one standing for it.</summary>
		public Element FindModelLink(Elrevia.SCI.SciElement element)
		{
			return FindModelNode(element);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Utils
{
	using System.Drawing;

	public partial class BoundsUtil
	{
		/// <summary>The rectangle of bounds text "x,y,w,h"; missing or unreadable parts count as 0.</summary>
		public static Rectangle createPositionsFromBounds(string bounds)
		{
			int[] values = new int[4];
			string[] parts = bounds == null ? new string[0] : bounds.Split(',');
			for (int i = 0; i < values.Length && i < parts.Length; i++)
				int.TryParse(parts[i].Trim(), out values[i]);
			return new Rectangle(values[0], values[1], values[2], values[3]);
		}
	}
}
