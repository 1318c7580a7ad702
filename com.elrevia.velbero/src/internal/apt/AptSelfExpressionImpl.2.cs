namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptSelfExpression;")]
	public class AptSelfExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptSelfExpression
	{
		///////////////////////////////////////////////////////////////////////
		// AptSelfExpression interface
		//
		
		/// <summary> Returns the referenced class. This method is a convenience method; it
		/// is equivalent to <tt>getType().getReferencedClass()</tt>.
		/// 
		/// </summary>
		/// <returns> the referenced class.
		/// Returns <tt>null</tt> if unresolved.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptClass getReferencedClass()
		{
			// Throws if this expression was built with a null type.
			return type.getReferencedClass();
		}
		
		/// <summary> The base of the referenced symbol. It is usually an expression
		/// (e.g. the target object for an instance variable) or a type (e.g.
		/// a class qualifier for a static member).
		/// </summary>
		/// <returns> the jx expression which contains this member expression,
		/// or null if no expression is used.</returns>
		///
		virtual public com.elrevia.velbero.apt.AptExpression getBase()
		{
			return ((com.elrevia.velbero.apt.AptExpression)_base);
		}

		/// <summary>
		/// Kind code is supplied by the caller, so one class serves several self-expression kinds;
		/// base may be null.
		/// </summary>
		public AptSelfExpressionImpl(int kind, object ast, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptExpression @base) : base(kind, ast, type)
		{
			this._base = @base;
		}

		public AptSelfExpressionImpl(int kind, object ast, com.elrevia.velbero.apt.AptType type) : this(kind, ast, type, null)
		{
		}

		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSelfExpression(this);
		}

		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// The base is handed to the visitor even when null, so visitors must tolerate a
			// missing base.
			visitor.visitExpression(_base);
		}
		private com.elrevia.velbero.apt.AptExpression _base;
	}
}
