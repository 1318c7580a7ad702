/*
 * Describes one analyzer: its id, display name, implementation name, library, parameter registry,
 * owning category, code inspector and the plugin that creates its executable. Runtime state lives
 * in the registry, so isEnabled and enable read and write its enabled parameter.
 * AnalyzerCategory.getDescriptors filters descriptors by the language and filter-out parameters
 * held there. AnalyzerCategory.addDescriptor resets the category link when the descriptor joins a
 * category.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.core;
using java.lang;
using java.util;
namespace com.elrevia.velbero.@internal.core
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/velbero/core/IAnalyzerDescriptor;System/ICloneable;")]
	public sealed class AnalyzerDescriptor : IAnalyzerDescriptor, System.ICloneable
	{
		private string id;
		private string name;
		private string impl;
		private string library;
		private IParameterRegistry registry;
		private IAnalyzerCategory category;
		private ICodeInspectorDescriptor inspector;
		private Plugin plugin;
		public AnalyzerDescriptor(string id, string name, string impl, string library, IParameterRegistry registry, IAnalyzerCategory category, ICodeInspectorDescriptor inspector, Plugin plugin)
		{
			this.id = id;
			this.name = name;
			this.impl = impl;
			this.library = library;
			this.registry = registry;
			this.category = category;
			this.inspector = inspector;
			this.plugin = plugin;
		}
		public string getId()
		{
			return this.id;
		}
		public string getName()
		{
			return this.name;
		}
		public string getImplementation()
		{
			return this.impl;
		}
		public object createExecutable(string className, Class requiredClass)
		{
			// Creation is handed entirely to the plugin, which must be non-null.
			return this.plugin.createExecutable(className, requiredClass);
		}
		public string getLibrary()
		{
			return this.library;
		}
		public IParameterRegistry getParameterRegistry()
		{
			return this.registry;
		}
		public IAnalyzerCategory getCategory()
		{
			return this.category;
		}
		public ICodeInspectorDescriptor getInspector()
		{
			return this.inspector;
		}
		public override string ToString()
		{
			return new StringBuffer().append("<AnalyzerDescriptor id=").append(this.id).append(" name=\"").append(this.name).append("\" />").ToString();
		}
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			// The shallow copy shares id, name, category, inspector and plugin with the original.
			// Only the registry is cloned, so the copy gets its own registry object.
			AnalyzerDescriptor analyzerDescriptor = (AnalyzerDescriptor)base.MemberwiseClone();
			analyzerDescriptor.registry = (IParameterRegistry)this.registry.MemberwiseClone();
			return analyzerDescriptor;
		}
		public object Clone()
		{
			return MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public void setCategory(IAnalyzerCategory category)
		{
			this.category = category;
		}
        public override bool Equals(object obj)
		{
			// Equal descriptors need the same id and equal inspectors, and getInspector on this
			// side must not return null. The hash uses only the id, which stays consistent with
			// this.
			return obj is IAnalyzerDescriptor && StringImpl.equals(this.getId(), ((IAnalyzerDescriptor)obj).getId()) && this.getInspector().Equals(((IAnalyzerDescriptor)obj).getInspector());
		}
        public override int GetHashCode()
		{
			return StringImpl.hashCode(this.getId());
		}
		public bool isEnabled()
		{
			// A registry without an enabled entry reports the analyzer as disabled.
			return this.getParameterRegistry().getBooleanValue("enabled", false);
		}
		public void enable(bool enabled)
		{
			// Type code 1 is the value BooleanParameter.getType returns. Without such a parameter
			// the call does nothing, and isEnabled keeps its old answer.
			IBooleanParameter booleanParameter = (IBooleanParameter)this.getParameterRegistry().getParameter("enabled", 1);
			if (booleanParameter != null)
			{
				booleanParameter.setValue(enabled);
			}
		}
	}
}
