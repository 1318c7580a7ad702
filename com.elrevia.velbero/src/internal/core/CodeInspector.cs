/*
 * Describes one extension of a plug-in (a code inspector, reporter or filter) and, for code
 * inspectors, the registry of analyzer categories and descriptors it runs. The run class names the
 * ICodeInspector implementation; analyzers whose inspectors share it run together.
 */
using com.elrevia.velbero.core;
using java.lang;
using java.net;

namespace com.elrevia.velbero.@internal.core
{
	public class CodeInspector : ICodeInspectorDescriptor
	{
		private readonly string id;
		private readonly string name;
		private readonly string category;
		private readonly string runClass;
		private readonly Plugin plugin;
		private readonly IParameterRegistry parameters;
		/// <summary>
		/// Filled by addCategory and addDescriptor while the manifest is read;
		/// createExecutableCodeInspector hands this same object to every inspector it makes, so
		/// they all see one shared set of lists.
		/// </summary>
		private readonly Registry registry = new Registry();

		public CodeInspector(string id, string name, string category, string runClass, IParameterRegistry parameters, Plugin plugin)
		{
			this.id = id;
			this.name = name;
			this.category = category;
			this.runClass = runClass;
			this.parameters = parameters;
			this.plugin = plugin;
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getCategory()
		{
			return category;
		}

		public virtual string getRunClass()
		{
			return runClass;
		}

		public virtual Plugin getPlugin()
		{
			return plugin;
		}

		public virtual URL getLocation()
		{
			return plugin.getLocation();
		}

		public virtual URL getLocalizedLocation()
		{
			return plugin.getLocalizedLocation();
		}

		public virtual URL find(string path)
		{
			return plugin.find(path);
		}

		public virtual IParameterRegistry getParameterRegistry()
		{
			return parameters;
		}

		public virtual IAnalyzerRegistry getRegistry()
		{
			return registry;
		}

		public virtual void addCategory(IAnalyzerCategory topCategory)
		{
			// Only top-level categories go in here; nested ones are reached through each
			// category's own getCategories, which is how the registry's getCategory searches them.
			registry.categories.add(topCategory);
		}

		public virtual void addDescriptor(IAnalyzerDescriptor descriptor)
		{
			registry.descriptors.add(descriptor);
		}

		public virtual IExtension createExecutableExtension()
		{
			// createExecutable returns null when the class cannot be loaded or made, or is no
			// IExtension; parameters are set only on a real instance and only when present.
			IExtension extension = (IExtension) plugin.createExecutable(runClass, Class.FromType(typeof(IExtension)));
			if (extension != null && parameters != null)
			{
				extension.setParameters(parameters);
			}
			return extension;
		}

		public virtual ICodeInspector createExecutableCodeInspector()
		{
			ICodeInspector inspector = (ICodeInspector) plugin.createExecutable(runClass, Class.FromType(typeof(ICodeInspector)));
			if (inspector != null)
			{
				if (parameters != null)
				{
					inspector.setParameters(parameters);
				}
				// The registry is configured after the parameters are set, and only on an instance
				// that was actually created.
				inspector.configureRegistry(registry);
			}
			return inspector;
		}

		public override string ToString()
		{
			// For example, id x and run class a.B give "<CodeInspector id=x class=a.B />".
			return new StringBuffer().append("<CodeInspector id=").append(id).append(" class=").append(runClass).append(" />").ToString();
		}

		private sealed class Registry : IAnalyzerRegistry
		{
			internal readonly java.util.ArrayList categories = new java.util.ArrayList();
			internal readonly java.util.ArrayList descriptors = new java.util.ArrayList();

			public IAnalyzerCategory[] getCategories()
			{
				// Returns a new array copied from the list at this moment; categories added later
				// do not appear in it.
				return (IAnalyzerCategory[]) categories.toArray(new IAnalyzerCategory[categories.size()]);
			}

			public IAnalyzerCategory getCategory(string categoryId)
			{
				return find(getCategories(), categoryId);
			}

			/// <summary>
			/// Depth-first search: each category is tested, then its whole subtree, before its next
			/// sibling. For top-level A (holding B) and C, asking for C tests A, then B, then C.
			/// The first match in that order wins, and null means no match at any depth.
			/// </summary>
			private static IAnalyzerCategory find(IAnalyzerCategory[] list, string categoryId)
			{
				for (int i = 0; i < list.Length; i++)
				{
					if (list[i].getId().Equals(categoryId))
					{
						return list[i];
					}
					IAnalyzerCategory inner = find(list[i].getCategories(), categoryId);
					if (inner != null)
					{
						return inner;
					}
				}
				return null;
			}

			public IAnalyzerDescriptor[] getDescriptors()
			{
				return (IAnalyzerDescriptor[]) descriptors.toArray(new IAnalyzerDescriptor[descriptors.size()]);
			}

			public IAnalyzerDescriptor getDescriptor(string descriptorId)
			{
				// The descriptor list is flat and holds analyzers from every nesting level, so no
				// recursion is needed here; the first descriptor with an equal id is returned, and
				// null when none matches.
				for (int i = 0; i < descriptors.size(); i++)
				{
					IAnalyzerDescriptor descriptor = (IAnalyzerDescriptor) descriptors.get(i);
					if (descriptor.getId().Equals(descriptorId))
					{
						return descriptor;
					}
				}
				return null;
			}
		}
	}
}
