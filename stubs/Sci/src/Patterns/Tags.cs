// Stands in for the source model's doc-comment tags (Elrevia.SCI.SciTagList, SciTag): the model is
// read from source files, so the tags set on an element are kept with the element in memory.
namespace Elrevia.SCI
{
	using System.Collections;

	public partial interface SciElement
	{
		SciTagList TagList { get; }
	}

	public partial class SciTag
	{
		public SciTag(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }
		public string Value { get; set; }
	}

	public partial class SciTagList
	{
		private readonly ArrayList m_tags = new ArrayList();

		public IList Tags()
		{
			return m_tags;
		}

		/// <summary>Gives the named tag the value, adding the tag when the element has none of that name.</summary>
		public void SetTag(string name, string value)
		{
			foreach (SciTag tag in m_tags)
			{
				if (tag.Name == name)
				{
					tag.Value = value;
					return;
				}
			}
			m_tags.Add(new SciTag(name, value));
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	public partial class SciElementImpl
	{
		private readonly Elrevia.SCI.SciTagList m_tagList = new Elrevia.SCI.SciTagList();

		Elrevia.SCI.SciTagList Elrevia.SCI.SciElement.TagList { get { return m_tagList; } }
	}
}
