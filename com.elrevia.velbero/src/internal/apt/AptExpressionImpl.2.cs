/*
 * Models a typed expression node: it stores a static type, an optional data-flow value domain,
 * extra per-audit domain objects and a parenthesis count. isLValue derives from the parent node
 * whether this node is written through it, and getAutoDereference builds on that answer.
 * getRuntimeType and overflow read the domain given through setValueDomain. getOperands gathers
 * child nodes by running visitChildren with the nested OperandCollector, and subclasses override
 * visit, visitChildren, isConstant and hasSideEffect for each expression kind.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.values;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
	public class AptExpressionImpl : AptObjectImpl, AptExpression
	{
		[JavaFlags(0x4)] public AptType type;
		[JavaFlags(0x4)] public SafeArrayList asdList;
		[JavaFlags(0x4)] public AptValueDomain domain;
		[JavaFlags(0x4)] public int parenthesesLevel;

		public virtual AptType getType()
		{
			return type;
		}

		public virtual AptType getExplicitType()
		{
			return getType();
		}

		public virtual AptType getRuntimeType()
		{
			// Prefers the type carried by an object domain over the static type; the field is read
			// directly, so an unset domain falls back to type.
			return !(domain is AptObjectDomain) ? type : ((AptObjectDomain)domain).frontEndType();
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
			// Never hands back the field's null: an expression with no domain set reports
			// BadDomain.get() instead.
			return domain != null ? domain : BadDomain.@get();
		}

		/// <summary>
		/// True when the parent writes through this node: the left operand of a parent of kinds 29
		/// to 40, any child of kinds 85 to 88, or an argument bound to an out or ref parameter of a
		/// resolved call.
		/// </summary>
		public virtual bool isLValue()
		{
			if (parent != null)
			{
				int pkind = parent.getKind();
				switch (pkind)
				{
					case 29:
					case 30:
					case 31:
					case 32:
					case 33:
					case 34:
					case 35:
					case 36:
					case 37:
					case 38:
					case 39:
					case 40:
						return ((AptBinaryExpression)(AptAssignmentExpression)parent).getLeftOperand() == this;
					case 85:
					case 86:
					case 87:
					case 88:
						return true;
					case 26:
					case 72:
						AptMethodCallExpression call = (AptMethodCallExpression)parent;
						AptMethod methodDecl = call.getMethod();
						// Only resolved methods whose language code is 2 are checked; arguments
						// are matched by reference, so a node that is the call's target rather
						// than an argument falls through to false.
						if (methodDecl != null && ((AptObject)methodDecl).getLanguage() == 2)
						{
							AptVariable[] parameters = ((AptMethod)methodDecl).getParameters();
							AptExpression[] args = call.getArguments();
							for (int i = 0; i < parameters.Length; ++i)
							{
								if (args[i] == this)
								{
									return ((AptDeclaration)parameters[i]).isOutParameter() || ((AptDeclaration)parameters[i]).isRefParameter();
								}
							}
						}
						break;
				}
			}
			return false;
		}

		public virtual int getAutoDereference()
		{
			// Lvalues get 0 and every other expression gets 1.
			return isLValue() ? 0 : 1;
		}

		public virtual AptExpression[] getOperands()
		{
			SafeArrayList expressions = new SafeArrayList();
			// The collector appends each non-null object its visit receives, so the result lists
			// children in the order this node's visitChildren supplies them.
			visitChildren(new OperandCollector(this, expressions));
			return (AptExpression[])expressions.toArray(new AptExpression[((java.util.ArrayList)expressions).size()]);
		}

		public virtual bool isConstant()
		{
			return false;
		}

		public virtual bool isUsed()
		{
			return (mask & 16) != 0;
		}

		public virtual bool hasSideEffect()
		{
			return false;
		}

		public virtual bool isChecked()
		{
			return (mask & 64) != 0;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitExpression(this);
		}

		/// <summary>
		/// Three-way answer from the integral domain's out-of-bounds bits: TRUE when bit 1 is set,
		/// FALSE when only bit 2 is set, null otherwise or when the domain is not integral; with
		/// both bits set (3) the answer is TRUE because bit 1 is tested first.
		/// </summary>
		public virtual java.lang.Boolean overflow()
		{
			AptValueDomain domain = getDomain();
			if (domain != null)
			{
				AptIntegralDomain integralDomain = domain.asIntegral();
				if (integralDomain != null)
				{
					int outOfBounds = integralDomain.getOutOfBounds();
					if ((outOfBounds & 1) != 0)
					{
						return java.lang.Boolean.TRUE;
					}
					if ((outOfBounds & 2) != 0)
					{
						return java.lang.Boolean.FALSE;
					}
				}
			}

			return null;
		}

		public virtual object getAuditSpecificDomain(java.lang.Class cls)
		{
			if (asdList != null)
			{
				// Scans from the end so the most recently added match wins; classes must be equal
				// exactly, so a subclass instance does not match a base class.
				for (int i = ((java.util.ArrayList)asdList).size(); i-- > 0;)
				{
					object o = ((java.util.ArrayList)asdList).get(i);
					if (com.ms.vjsharp.lang.ObjectImpl.getClass(o) == cls)
					{
						return o;
					}
				}
			}
			return null;
		}

		public virtual void addAuditSpecificDomain(object o)
		{
			// The list is created on first add, and duplicates are kept.
			if (asdList == null)
			{
				asdList = new SafeArrayList();
			}
			((java.util.ArrayList)asdList).add(o);
		}

		public virtual void setValueDomain(AptValueDomain domain)
		{
			this.domain = domain;
		}

		public virtual void setNumberOfParentheses(int parentheseLevel)
		{
			parenthesesLevel = parentheseLevel;
		}

		public virtual int getNumberOfParentheses()
		{
			return parenthesesLevel;
		}

		public virtual bool isPassedByRef()
		{
			// True when either bit of 0xC000 is set in the inherited mask.
			return (mask & 0xC000) != 0;
		}

		public AptExpressionImpl(int kind, object ast, AptType type)
			:base(kind, ast)
		{
			this.type = type;
		}
		#region Inner Types
		[InnerAttribute]
		[JavaFlags(0x20)]
		public class OperandCollector : AptVisitor
		{
			private AptExpressionImpl outer;
			[JavaFlags(0x10)] public readonly SafeArrayList operands;

			public override void visit(AptObject expr)
			{
				if (expr != null)
				{
					((java.util.ArrayList)operands).add(expr);
				}
			}

			public OperandCollector(AptExpressionImpl outer, SafeArrayList operands)
			{
				this.outer = outer;
				ObjectImpl.getClass(outer);
				this.operands = operands;
			}
		}
		#endregion Inner Types
	}
}
