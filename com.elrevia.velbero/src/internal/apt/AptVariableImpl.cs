/*
 * Holds a declared variable, parameter, field, event or property, told apart by its kind code. It
 * also keeps the variable's type, two initializer expressions, a parameter index and the offset
 * where its own declaration starts. Usage facts come from bits of the inherited mask, and the
 * initializer can also mark the value as used. Traversal visits the inherited children and then
 * the initializer. cleanDeep drops both initializer references once the base cleanup has run.
 */
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptVariable;")]
	public class AptVariableImpl : AptDeclarationImpl, AptVariable
	{
		private AptType type;
		private AptExpression initializer;
		private AptExpression initValue;
		private int parameterIndex;
		private int declarationStartOffs;
		public override void cleanDeep()
		{
			base.cleanDeep();
			if (this.initializer != null)
			{
				this.initializer = null;
			}
			if (this.initValue != null)
			{
				this.initValue = null;
			}
		}
		public virtual bool isLocalVariable()
		{
			return this.kind == AptObject.LOCAL_VARIABLE_DECLARATION;
		}
		public virtual bool isFormalParameter()
		{
			return this.kind == AptObject.FORMAL_PARAMETER_DECLARATION;
		}
		public virtual bool isObjectField()
		{
			return this.kind == AptObject.FIELD_DECLARATION;
		}
		public virtual bool isEvent()
		{
			return this.kind == AptObject.EVENT_DECLARATION;
		}
		public virtual bool isProperty()
		{
			return this.kind == AptObject.PROPERTY_DECLARATION;
		}
		public virtual AptExpression getInitializer()
		{
			return this.initializer;
		}
		public virtual AptExpression getInitValue()
		{
			return this.initValue;
		}
		/// <summary>
		/// The argument order is initValue first, initializer second, the reverse of the field
		/// order above.
		/// </summary>
		public virtual void setInitializer(AptExpression initValue, AptExpression initializer)
		{
			this.initValue = initValue;
			this.initializer = initializer;
		}
		public virtual int getParameterIndex()
		{
			// Stays 0 unless setParameterIndex was called.
			return this.parameterIndex;
		}
		public virtual void setType(AptType type)
		{
			this.type = type;
		}
		public virtual AptType getType()
		{
			return this.type;
		}
		public virtual void setParameterIndex(int parameterIndex)
		{
			this.parameterIndex = parameterIndex;
		}
		public virtual void setDeclarationStartOffset(int offs)
		{
			this.declarationStartOffs = offs;
		}
		public virtual AptPosition getDeclarationPosition()
		{
			AptPosition position = this.getPosition();
			// The subposition starts declarationStartOffs into the position and runs to its end.
			// For a position spanning 100 to 160 with an offset of 20, the length passed is 60 -
			// 20 = 40.
			return position.getSubposition(this.declarationStartOffs, position.getEndOffset() - position.getStartOffset() - this.declarationStartOffs);
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitVariable(this);
		}
		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeVariable(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			// The initializer is visited after the inherited children and may be null.
			visitor.visitExpression(this.initializer);
		}
		public virtual bool hasDisjointLiveArea()
		{
			return (this.mask & 32) != 0;
		}
		public virtual bool isValueUsed()
		{
			// Bit 16, or an initializer whose isUsed is true, marks the value as used; with a null
			// initializer only the bit counts.
			return (this.mask & 16) != 0 || (this.initializer != null && this.initializer.isUsed());
		}
		public virtual bool isValueSet()
		{
			return (this.mask & ASSIGNED) != 0;
		}
		public virtual bool isSingleDeclaration()
		{
			return (this.mask & MULTIVAR_DECL) == 0;
		}
		public AptVariableImpl(AptSourceAccessor sourceAccessor, int kind, object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptExpression initValue, AptExpression initializer) : base(sourceAccessor, kind, ast, attributes, modifiers)
		{
			this.type = type;
			this.initValue = initValue;
			this.initializer = initializer;
		}
	}
}
