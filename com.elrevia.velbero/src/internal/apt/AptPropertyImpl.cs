/*
 * Models a property declared with optional getter and setter methods and index parameters;
 * traversal adds the getter and then the setter after the inherited variable children.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptProperty;")]
	public class AptPropertyImpl : AptVariableImpl, AptProperty
	{
		private AptMethod getter;
		private AptMethod setter;
		private AptVariable[] parameters;

		/// <summary>
		/// Kind 310 is fixed here, and the two trailing base arguments are passed as null.
		/// </summary>
		public AptPropertyImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptVariable[] parameters, AptMethod getter, AptMethod setter):base(sourceAccessor, 310, ast, attributes, modifiers, type, null, null)
		{
			this.getter = getter;
			this.setter = setter;
			this.parameters = parameters;
		}

		public virtual AptMethod getGetter()
		{
			return getter;
		}

		public virtual AptMethod getSetter()
		{
			return setter;
		}
		
		public virtual bool isIndexer()
		{
			// The modifier bit is checked first, and parameters are read only when that bit is
			// clear, so they must be non-null in that case; for example, one parameter with the
			// bit clear makes this true.
			return (getModifiers() & 0x00200000) == 0x00200000 || parameters.Length > 0;
		}

		public virtual AptVariable[] getParameters()
		{
			return parameters;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitProperty(this);
		}

		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeProperty(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitDeclaration(getter);
			visitor.visitDeclaration(setter);
		}
	}
}
