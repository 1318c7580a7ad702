// Stand-in for the platform's source-code model: one enumeration over a list that serves every
// Sci*Enumeration interface.
namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;

	public partial class SciList : SciObjectEnumeration, SciElementEnumeration, SciClassEnumeration, SciNamespaceEnumeration,
		SciAttributeEnumeration, SciOperationEnumeration, SciInheritanceEnumeration, SciParameterEnumeration,
		SciAccessorEnumeration, SciExpressionEnumeration, SciStatementEnumeration, SciProjectEnumeration,
		SciFileEnumeration, SciNetAttributeEnumeration
	{
		private readonly IList items;
		private int index;

		public SciList(IList items)
		{
			this.items = items ?? new ArrayList();
		}

		public virtual bool hasMoreElements()
		{
			return index < items.Count;
		}

		public virtual object nextElement()
		{
			if (index >= items.Count)
			{
				throw new java.util.NoSuchElementException();
			}
			return items[index++];
		}

		public virtual SciObject nextSciObject() { return (SciObject)nextElement(); }
		public virtual SciElement nextSciElement() { return (SciElement)nextElement(); }
		public virtual SciClass nextSciClass() { return (SciClass)nextElement(); }
		public virtual SciNamespace nextSciNamespace() { return (SciNamespace)nextElement(); }
		public virtual SciAttribute nextSciAttribute() { return (SciAttribute)nextElement(); }
		public virtual SciOperation nextSciOperation() { return (SciOperation)nextElement(); }
		public virtual SciInheritance nextSciInheritance() { return (SciInheritance)nextElement(); }
		public virtual SciParameter nextSciParameter() { return (SciParameter)nextElement(); }
		public virtual SciAccessor nextSciAccessor() { return (SciAccessor)nextElement(); }
		public virtual SciExpression nextSciExpression() { return (SciExpression)nextElement(); }
		public virtual SciStatement nextSciStatement() { return (SciStatement)nextElement(); }
		public virtual SciProject nextSciProject() { return (SciProject)nextElement(); }
		public virtual SciFile nextSciFile() { return (SciFile)nextElement(); }
		public virtual SciNetAttribute nextSciNetAttribute() { return (SciNetAttribute)nextElement(); }
	}
}
