/*
 * Builds a tree of analyzer categories. Each category holds its analyzer descriptors and
 * sub-categories in insertion order, plus a link to its parent. Adding a child rewrites that
 * child's parent link to this category, which keeps the links in step with the lists.
 * getDescriptors can filter by language and platform through each descriptor's parameter registry.
 * MemberwiseClone rebuilds the whole subtree with cloned children, and equality and hashing depend
 * only on the id.
 */
using com.ms.vjsharp.lang;
using java.util;
using java.lang;
using com.elrevia.velbero.core;
namespace com.elrevia.velbero.@internal.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/velbero/core/IAnalyzerCategory;System/ICloneable;")]
	public sealed class AnalyzerCategory : IAnalyzerCategory, System.ICloneable
	{
		private string id;
		private string name;
		private IAnalyzerCategory category;
        private ArrayList analyzers;
        private ArrayList categories;
		public AnalyzerCategory(string id, string name, IAnalyzerCategory category)
		{
			this.id = id;
			this.name = name;
			this.category = category;
            this.analyzers = new ArrayList();
            this.categories = new ArrayList();
		}
		public string getId()
		{
			return this.id;
		}
		public string getName()
		{
			return this.name;
		}
		public IAnalyzerCategory getCategory()
		{
			return this.category;
		}
		public void addDescriptor(IAnalyzerDescriptor entry)
		{
			((AnalyzerDescriptor)entry).setCategory(this);
			this.analyzers.add(entry);
		}
		public void addCategory(IAnalyzerCategory entry)
		{
			((AnalyzerCategory)entry).setCategory(this);
			this.categories.add(entry);
		}
		public IAnalyzerDescriptor[] getDescriptors()
		{
			return (IAnalyzerDescriptor[])this.analyzers.toArray(new IAnalyzerDescriptor[this.analyzers.size()]);
		}
		public IAnalyzerDescriptor[] getDescriptors(string language, string platformName)
		{
            AbstractList list = new ArrayList();
			Iterator enumerator = this.analyzers.iterator();
			while (enumerator.hasNext())
			{
				IAnalyzerDescriptor iAnalyzerDescriptor = (IAnalyzerDescriptor)enumerator.next();
				// A descriptor with no language parameter applies to every language. Otherwise its
				// boolean entry for this language decides, defaulting to false.
				IListParameter listParameter = ((IListParameter)iAnalyzerDescriptor.getParameterRegistry().getParameter("language", 5));
				if (listParameter == null || listParameter.getBooleanValue(language, false))
				{
					IStringParameter stringParameter = ((IStringParameter)iAnalyzerDescriptor.getParameterRegistry().getParameter("filter-out", 2));
					if (stringParameter != null)
					{
						string filterValue = stringParameter.getValue();
						// Exclusion is a substring match: a filter-out value of win32,linux drops
						// the descriptor for platform linux. A null platform name or null filter
						// value never excludes anything.
						if (platformName != null && filterValue != null && StringImpl.indexOf(filterValue, platformName) >= 0)
						{
							continue;
						}
					}
					list.add(iAnalyzerDescriptor);
				}
			}
			return (IAnalyzerDescriptor[])list.toArray(new IAnalyzerDescriptor[list.size()]);
		}
		public IAnalyzerCategory[] getCategories()
		{
			return (IAnalyzerCategory[])this.categories.toArray(new IAnalyzerCategory[this.categories.size()]);
		}
        public override string ToString()
		{
			return new StringBuffer().append("<AnalyzerCategory id=").append(this.id).append(" name=").append(this.name).append(" />").ToString();
		}
		public object Clone()
		{
			return MemberwiseClone();
		}
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public object MemberwiseClone()
		{
			// The clone keeps the same parent, and the string copies give it its own id and name
			// objects.
			AnalyzerCategory analyzerCategory = new AnalyzerCategory(StringImpl.createString(this.id), StringImpl.createString(this.name), this.category);
			IAnalyzerDescriptor[] descriptors = this.getDescriptors();
			int i;
			for (i = 0; i < descriptors.Length; i++)
			{
				// Each descriptor is cloned, and addDescriptor then points the copy's category at
				// the new category instead of this one.
				analyzerCategory.addDescriptor((IAnalyzerDescriptor)descriptors[i].MemberwiseClone());
			}
			IAnalyzerCategory[] categories = this.getCategories();
			for (i = 0; i < categories.Length; i++)
			{
				// Sub-categories clone recursively, so the whole subtree is duplicated and
				// re-parented under the copy.
				analyzerCategory.addCategory((AnalyzerCategory)categories[i].MemberwiseClone());
			}
			return analyzerCategory;
		}
		private void setCategory(IAnalyzerCategory category)
		{
			this.category = category;
		}
        public override bool Equals(object obj)
		{
			// Any IAnalyzerCategory with the same id is equal, whatever its name or contents.
			return obj is IAnalyzerCategory && StringImpl.equals(this.getId(), ((IAnalyzerCategory)obj).getId());
		}
        public override int GetHashCode()
		{
			return StringImpl.hashCode(this.getId());
		}
	}
}
