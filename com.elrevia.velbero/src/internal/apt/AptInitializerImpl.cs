/*
 * Presents an initializer block as an AptMethod so method-oriented visitors and analyzers can
 * handle it: visit goes to visitMethod, analyze to analyzeMethod, and its only child is the body.
 * Every method-specific query gets a fixed answer: no parameters, a void return, an empty
 * signature, no overrides or conditions, and isInitializer true.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptMethod;")]
	public class AptInitializerImpl : AptDeclarationImpl, com.elrevia.velbero.apt.AptMethod
	{
		/// <summary>
		/// Shared by getExceptions and getDeclaredExceptions, so both return the same array
		/// instance.
		/// </summary>
		private static readonly AptClass[] EMPTY_EXCEPTIONS_SET = new AptClass[0];
		private AptCompoundStatement body;
		public AptInitializerImpl(AptSourceAccessor sourceAccessor, AptClass owner, AptCompoundStatement body) : base(sourceAccessor, AptObject.CLASS_INITIALIZER_DECLARATION, null, new AptAttribute[0], new AptModifier[0])
		{
			this.body = body;
			setParent(owner);
			if (body is AptObjectImpl)
				((AptObjectImpl) body).setParent(this);
		}
		public override AptClass[] getExceptions()
		{
			return EMPTY_EXCEPTIONS_SET;
		}
		public virtual AptTemplate getTemplate()
		{
			return null;
		}
		public virtual AptClass[] getDeclaredExceptions()
		{
			return EMPTY_EXCEPTIONS_SET;
		}
		/// <summary>
		/// Each call allocates a new empty array, so callers get a distinct instance every time.
		/// </summary>
		public virtual AptVariable[] getParameters()
		{
			return new AptVariable[0];
		}
		public virtual AptType getReturnType()
		{
			return AptTypeImpl.Void;
		}
		public virtual AptCompoundStatement getBody()
		{
			return body;
		}
		public virtual System.String getSignature()
		{
			return "";
		}
		public virtual AptExpression[] getPreconditions()
		{
			return new AptExpression[0];
		}
		public virtual AptExpression[] getPostconditions()
		{
			return new AptExpression[0];
		}
		public virtual bool isConstructor()
		{
			return false;
		}
		public virtual bool isDestructor()
		{
			return false;
		}
		public virtual bool isOperator()
		{
			return false;
		}
		public virtual bool isInitializer()
		{
			return true;
		}
		public virtual bool isGetter()
		{
			return false;
		}
		public virtual bool isSetter()
		{
			return false;
		}
		public virtual bool isDelegate()
		{
			return false;
		}
		/// <summary>
		/// Always reports a side effect, since the body is not inspected here.
		/// </summary>
		public virtual bool hasSideEffect()
		{
			return true;
		}
		public virtual AptMethod[] getOverridden()
		{
			return new AptMethod[0];
		}
		public virtual AptMethod[] getOverriddenClosure()
		{
			return new AptMethod[0];
		}
		public virtual AptMethod[] getOverriders()
		{
			return new AptMethod[0];
		}
		public virtual AptMethod[] getOverridersClosure()
		{
			return new AptMethod[0];
		}
		public virtual AptAttribute[] getReturnAttributes()
		{
			return new AptAttribute[0];
		}
		/// <summary>
		/// Unlike the array queries above, this and the two constructor queries below return null
		/// rather than an empty array, so callers must check for null.
		/// </summary>
		public virtual AptMethod[] getAlwaysCalledMethods()
		{
			return null;
		}
		public virtual AptConstructorInvocationExpression getConstructorInvocation()
		{
			return null;
		}
		public virtual AptExpression[] getConstructorInitialization()
		{
			return null;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitMethod(this);
		}
		public override void  analyze(com.elrevia.velbero.apt.AptAnalyzer analyzer)
		{
			analyzer.analyzeMethod(this);
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitStatement(body);
		}
		/// <summary>
		/// Also null, as are getReferencedTemplate and getDefinition below.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.IKnownMethod getKnownInfo()
		{
			return null;
		}
		/// <summary>
		/// Reads the OBSCURE bit of the inherited mask, which this class never sets.
		/// </summary>
		public virtual bool isObscure()
		{
			return (this.mask & AptObjectImpl.OBSCURE) != 0;
		}
		public virtual AptTemplateParameter[] getTemplateParameters()
		{
			return new AptTemplateParameter[0];
		}
		public virtual AptTemplate getReferencedTemplate()
		{
			return null;
		}
		public virtual AptMethod getDefinition()
		{
			return null;
		}
	}
}
