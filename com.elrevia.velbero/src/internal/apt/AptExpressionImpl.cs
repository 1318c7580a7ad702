/*
 * Base node for every expression: it holds the static type, the value domain computed by data-flow
 * analysis, a list of audit-specific domain objects and the parenthesis count. Queries such as
 * getRuntimeType, overflow and getDomain read the domain once setValueDomain has stored it, and
 * fall back to the static type, null or BadDomain before that. isLValue and getAutoDereference
 * decide from the parent node's kind whether the expression is written to, and getOperands gathers
 * child expressions by running visitChildren with an OperandCollector.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.@internal.dataflow.values;
	using com.elrevia.velbero.util;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
	public class AptExpressionImpl : AptObjectWithCachedComment, com.elrevia.velbero.apt.AptExpression
	{
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public AptType type;
		/// <summary>
		/// Created lazily by addAuditSpecificDomain and searched by exact class in
		/// getAuditSpecificDomain.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public SafeArrayList asdList;
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public AptValueDomain domain;
		/// <summary>
		/// Visitor that appends each non-null expression it is handed to a shared list, ignoring
		/// other node kinds.
		/// </summary>
		[com.ms.vjsharp.cor.InnerAttribute]
		[com.ms.vjsharp.cor.JavaFlags(32)]
		public class OperandCollector : AptVisitor
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private AptExpressionImpl outer;
			[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.FINAL)]
			public readonly SafeArrayList operands;
			public override void  visit(AptObject expr)
			{
				if (expr != null && expr is AptExpression)
				{
					this.operands.add(expr);
				}
			}
			public OperandCollector(AptExpressionImpl outer, SafeArrayList operands) : base()
			{
				this.outer = outer;
				// Dereferencing the null outer instance forces a NullReferenceException, so the
				// collector cannot be built without one.
				if (outer == null)
				{
					outer.GetType();
				}
				this.operands = operands;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public int parenthesesLevel;
		public AptExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type) : base(sourceAccessor, kind, ast)
		{
			this.type = type;
		}
		public virtual AptType getType()
		{
			return this.type;
		}
		public virtual AptType getDeclaredType()
		{
			return this.getType();
		}
		/// <summary>
		/// Uses the front-end type of an object domain when the data-flow result supplies one, and
		/// otherwise the static type given at construction.
		/// </summary>
		public virtual AptType getRuntimeType()
		{
			if (this.domain is AptObjectDomain)
			{
				AptType result = ((AptObjectDomain) this.domain).frontEndType();
				if (result != null)
				{
					return result;
				}
			}
			return this.type;
		}
		public virtual AptExpression getExpressionBeforeCast()
		{
			return this;
		}
		public virtual AptDeclaration getReferencedDeclaration()
		{
			return null;
		}
		public virtual AptVariable getReferencedVariable()
		{
			return null;
		}
		public virtual AptValueDomain getDomain()
		{
			return domain != null?domain:BadDomain.get();
		}
		/// <summary>
		/// When the source accessor caches, returns the after-comment stored by the cached-comment
		/// base; otherwise it looks the comment up on each call.
		/// </summary>
		public virtual com.elrevia.velbero.apt.AptComment getCommentAfter()
		{
			if (sourceAccessor.needCache())
			{
				return myCommentAfter;
			}
			else
			{
				return base.getComment(false);
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public override bool needBefore()
		{
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public override bool needAfter()
		{
			return true;
		}
		/// <summary>
		/// Operands and arguments are compared by identity, not Equals. Example: in x += y the
		/// parent has kind ASSIGN_ADD, so x yields true and y yields false; the operand of an
		/// increment or decrement, or of an address-of expression, always counts as written.
		/// </summary>
		public virtual bool isLValue()
		{
			if (parent != null)
			{
				int kind = parent.getKind();
				switch (kind)
				{
					
					case AptObject_Fields.ASSIGNMENT: 
					case AptObject_Fields.ASSIGN_ADD: 
					case AptObject_Fields.ASSIGN_SUB: 
					case AptObject_Fields.ASSIGN_MUL: 
					case AptObject_Fields.ASSIGN_DIV: 
					case AptObject_Fields.ASSIGN_MOD: 
					case AptObject_Fields.ASSIGN_SHL: 
					case AptObject_Fields.ASSIGN_SHR: 
					case AptObject_Fields.ASSIGN_USHR: 
					case AptObject_Fields.ASSIGN_BITWISE: 
					case AptObject_Fields.ASSIGN_XOR: 
					case AptObject_Fields.ASSIGN_OR: 
						return ((AptAssignmentExpression) parent).getLeftOperand() == this;
					
					
					case AptObject_Fields.PRE_INC: 
					case AptObject_Fields.POST_INC: 
					case AptObject_Fields.POST_DEC: 
					case AptObject_Fields.PRE_DEC: 
					case AptObject.ADDRESS_OF_EXPRESSION: 
						return true;
					
					
					// For calls, only methods in C# and the interceptor languages are checked: the
					// argument at the same position as an out or ref parameter counts as written.
					case AptObject_Fields.USE: 
					case AptObject_Fields.METHOD_CALL: 
						AptMethodCallExpression callExpr = (AptMethodCallExpression) parent;
						AptMethod method = callExpr.getMethod();
						if (method != null)
						{
							if (method.getLanguage() == AptObject.CSHARP_LANGUAGE || method.getLanguage() == AptObject_Fields.INTERCEPTOR_C || method.getLanguage() == AptObject_Fields.INTERCEPTOR_PAS || method.getLanguage() == AptObject_Fields.INTERCEPTOR_RC || method.getLanguage() == AptObject_Fields.INTERCEPTOR_RIDL || method.getLanguage() == AptObject_Fields.INTERCEPTOR_SERIALIZER)
							{
								AptVariable[] parameters = method.getParameters();
								AptExpression[] args = callExpr.getArguments();
								for (int i = 0; i < parameters.Length && i < args.Length; i++)
								{
									if (args[i] == this)
									{
										return parameters[i].isOutParameter() || parameters[i].isRefParameter();
									}
								}
							}
						}
						break;
					
					
					}
			}
			return false;
		}
		/// <summary>
		/// Returns 0 for a written expression and 1 otherwise, as decided by isLValue.
		/// </summary>
		public virtual int getAutoDereference()
		{
			return isLValue()?0:1;
		}
		/// <summary>
		/// The order of the result follows the order in which the concrete subclass's visitChildren
		/// hands over its children.
		/// </summary>
		public virtual AptExpression[] getOperands()
		{
			SafeArrayList operands = new SafeArrayList();
			this.visitChildren(new AptExpressionImpl.OperandCollector(this, operands));
			return (AptExpression[]) operands.toArray(new AptExpression[operands.size()]);
		}
		/// <summary>
		/// Only language 16 code can be constant here: record initializers always, and calls to
		/// methods named High or Low in any letter case; a call with an unresolved method, and
		/// everything else, gives false.
		/// </summary>
		public virtual bool isConstant()
		{
			if (getLanguage() == 16 && this is AptRecordInitializerExpression)
			{
				return true;
			}
			else if (getLanguage() == 16 && this is AptMethodCallExpression)
			{
				AptMethodCallExpression methodCall = (AptMethodCallExpression) this;
				AptMethod method = methodCall.getMethod();
				if (method == null)
				{
					return false;
				}
				System.String methodName = method.getName();
				if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(methodName, "High") || com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(methodName, "Low"))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// isUsed, isChecked and isPassedByRef each test fixed bits of the inherited mask, which is
		/// not set in this class.
		/// </summary>
		public virtual bool isUsed()
		{
			return (this.mask & 16) != 0;
		}
		public virtual bool hasSideEffect()
		{
			return false;
		}
		public virtual bool isChecked()
		{
			return (this.mask & 64) != 0;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitExpression(this);
		}
		/// <summary>
		/// Three-way answer: TRUE when bit 1 of the integral domain's out-of-bounds flags is set,
		/// FALSE when the flags are zero, and null otherwise; for example flags 2 give null, as
		/// does a non-integral domain.
		/// </summary>
		public virtual java.lang.Boolean overflow()
		{
			AptValueDomain domain = this.getDomain();
			if (domain != null)
			{
				AptIntegralDomain intDomain = domain.asIntegral();
				if (intDomain != null)
				{
					int outOfBounds = intDomain.getOutOfBounds();
					if ((outOfBounds & 1) != 0)
					{
						return java.lang.Boolean.TRUE;
					}
					else if (outOfBounds == 0)
					{
						return java.lang.Boolean.FALSE;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Scans from the newest entry back, so with two added objects of the same class the later
		/// one is returned; subclasses of cls do not match.
		/// </summary>
		public virtual System.Object getAuditSpecificDomain(java.lang.Class cls)
		{
			if (this.asdList != null)
			{
				for (int i = this.asdList.size(); --i >= 0; )
				{
					System.Object l = this.asdList.get(i);
					if (com.ms.vjsharp.lang.ObjectImpl.getClass(l) == cls)
						return l;
				}
			}
			return null;
		}
		public virtual void  addAuditSpecificDomain(System.Object o)
		{
			if (this.asdList == null)
			{
				this.asdList = new SafeArrayList();
			}
			this.asdList.add(o);
		}
		public virtual void  setValueDomain(AptValueDomain domain)
		{
			this.domain = domain;
		}
		public virtual void  setNumberOfParentheses(int parentheseLevel)
		{
			this.parenthesesLevel = parentheseLevel;
		}
		/// <summary>
		/// Stores the argument in the inherited originalKind field, leaving kind itself untouched.
		/// </summary>
		public virtual void  setTranslatedKind(int originalKind)
		{
			this.originalKind = originalKind;
		}
		public virtual int getNumberOfParentheses()
		{
			return this.parenthesesLevel;
		}
		public virtual bool isPassedByRef()
		{
			return (this.mask & 49152) != 0;
		}
	}
}
