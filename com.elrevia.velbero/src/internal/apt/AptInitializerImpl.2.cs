/*
 * Presents an initializer block as an AptMethod, so visitors and analyzers reach it through their
 * method paths: visit calls visitMethod and analyze calls analyzeMethod. Apart from the body,
 * every answer is fixed: no parameters, overrides, preconditions or return attributes, a void
 * return type, an empty signature, and isInitializer as the only true kind flag. hasSideEffect
 * also answers true.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptMethod;")]
	public class AptInitializerImpl : AptDeclarationImpl, AptMethod
	{
		/// <summary>
		/// Shared by getExceptions and getDeclaredExceptions, so both return the same array
		/// instance.
		/// </summary>
		private static readonly AptClass[] noExceptions;
		private AptCompoundStatement body;

		public override AptClass[] getExceptions()
		{
			return noExceptions;
		}

		public virtual AptClass[] getDeclaredExceptions()
		{
			return noExceptions;
		}

		public virtual AptVariable[] getParameters()
		{
			// This and the other empty-array getters build a new zero-length array on each call.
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

		public virtual string getSignature()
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
		/// Returns null rather than an empty array, so callers must check for null here, unlike the
		/// other array getters.
		/// </summary>
		public virtual AptMethod[] getAlwaysCalledMethods()
		{
			return null;
		}

		public virtual AptConstructorInvocationExpression getConstructorInvocation()
		{
			return null;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitMethod(this);
		}

		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeMethod(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// Only the body is visited.
			visitor.visitStatement(body);
		}

		public virtual com.elrevia.velbero.dataflow.IKnownMethod getKnownInfo()
		{
			return null;
		}
	}
}
