// Stand-in for the platform's C# front end (com.elrevia.sci.jcparser): the symbol table it hands
// to the resolver (com.elrevia.sci.csharp): the members, constructors and nested classes of a class, read from the
// source-code model.
namespace com.elrevia.sci.jcparser
{
	using System.Collections;
	using com.elrevia.sci.csharp;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;
	using com.tormera.openapi.sci.model;

	public partial class CSharpSymTable : SciSymTable
	{
		/// <summary>Nested classes, fields, properties, indexers, events and methods (constructors left out).</summary>
		public virtual SciObjectEnumeration classGetObjects(SciClass clazz)
		{
			ArrayList list = new ArrayList();
			SciElementEnumeration members = clazz.members();
			while (members.hasMoreElements())
			{
				SciElement e = members.nextSciElement();
				if (e.getKind() != SciElement_Kind.CONSTRUCTOR && e.getKind() != SciElement_Kind.DESTRUCTOR)
				{
					list.Add(e);
				}
			}
			return new SciList(list);
		}

		public virtual SciObjectEnumeration classGetConstructors(SciClass clazz)
		{
			ArrayList list = new ArrayList();
			SciOperationEnumeration operations = clazz.operations();
			while (operations.hasMoreElements())
			{
				SciOperation o = operations.nextSciOperation();
				if (o.getKind() == SciElement_Kind.CONSTRUCTOR)
				{
					list.Add(o);
				}
			}
			return new SciList(list);
		}

		public virtual SciClassEnumeration classGetInnerClasses(SciClass clazz)
		{
			return clazz.classes();
		}
	}
}
