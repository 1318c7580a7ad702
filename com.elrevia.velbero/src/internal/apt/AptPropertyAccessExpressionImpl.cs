/*
 * Models a property access as a call to the property's accessor method. It keeps the target
 * object, the property reference and the index arguments. The referenced declaration and the
 * thrown exceptions come from the accessor method, and visitors see the node as a method call
 * expression. Equality adds the property reference, target and arguments to the inherited
 * structural check.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces(@"1;com/elrevia/velbero/apt/AptPropertyAccessExpression;")]
	public class AptPropertyAccessExpressionImpl : AptExpressionImpl, AptPropertyAccessExpression
	{
		private AptExpression target;
		private AptPropertyReference propRef;
		private AptExpression[] arguments;

		public override AptDeclaration getReferencedDeclaration()
		{
			return getMethod();
		}

		public virtual AptMethod getMethod()
		{
			// propRef must be set, because both getMethod and getProperty read it without a null
			// check.
			return propRef.getMethod();
		}

		public virtual bool isSelfVariable()
		{
			return getTarget() == null;
		}

		public virtual AptVariable getVariable()
		{
			return getProperty();
		}

		public virtual AptProperty getProperty()
		{
			return propRef.getProperty();
		}

  	public virtual AptExpression getTarget()
  	{
  		return target;
  	}
  	
 		public virtual AptExpression getReference()
 		{
 			return target;
 		}

		public virtual AptExpression[] getArguments()
		{
			return arguments;
		}
		
		public override AptClass[] getExceptions()
		{
			AptDeclaration declaration = getMethod();
			// Exceptions come from the accessor method rather than from the target and arguments;
			// when no method is resolved, the shared empty array is returned.
			return declaration == null ? AptObjectImpl.EMPTY_CLASS_SET : declaration.getExceptions();
		}
		public override bool hasSideEffect()
		{ 
			return true;
		}

		public virtual bool isExecutedAlwaysCall()
		{
			return (mask & CALLED_ALWAYS) != 0;
		}

		public override void  visit(AptVisitor visitor)
		{
			// Dispatches as a method call, so visitors handle property accesses with their
			// method-call logic.
			visitor.visitMethodCallExpression(this);
		}

		public override void  visitChildren(AptVisitor visitor)
		{
			// Children are the target followed by the arguments, which fixes the order used by the
			// inherited child comparison and by child lists.
			visitor.visitExpression(target);
			visitor.visitExpressions(arguments);
		}
		
		#region Setters

		public virtual void  setArguments(AptExpression[] arguments)
		{
			this.arguments = arguments;
		}
  
  	/// <since>4.5</since>
  	private bool comparePropRef(AptPropertyAccessExpressionImpl o)
		{
			return ((propRef == null) && (o.propRef == null)) || ((propRef != null) && (o.propRef != null) && propRef.Equals(o.propRef));
		}
  
  	private bool compareTarget(AptPropertyAccessExpressionImpl o)
		{
			return ((target == null) && (o.target == null)) || ((target != null) && (o.target != null) && (target.Equals(o.target)));
		}

		public override bool Equals(System.Object o)
		{
			AptPropertyAccessExpressionImpl p = this;
			if (base.Equals(o) && p.comparePropRef((AptPropertyAccessExpressionImpl) o) && p.compareTarget((AptPropertyAccessExpressionImpl) o))
			{
				AptExpression[] oargs = ((AptPropertyAccessExpressionImpl) o).getArguments();
				// Two null argument arrays count as equal; otherwise both arrays must be non-null,
				// of equal length and equal element by element.
				if ((arguments == null) && (oargs == null))
				{
					return true;
				}
				else if ((arguments != null) && (oargs != null) && (arguments.Length == oargs.Length))
				{
					for (int i = 0; i < arguments.Length; i++)
					{
						if ((arguments[i] == null) || (!arguments[i].Equals(oargs[i])))
						{
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Combines the kind, property reference and target with XOR, using 0 for a missing
			// target; arguments do not contribute.
			return kind ^ ((System.Object) propRef is System.String?StringImpl.hashCode((System.String)(System.Object) propRef):ObjectImpl.hashCode(propRef)) ^ ((target != null)?((System.Object) target is System.String?StringImpl.hashCode((System.String)(System.Object) target):ObjectImpl.hashCode(target)):0);
		}

		public AptPropertyAccessExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression target, AptPropertyReference propRef, AptExpression[] arguments):base(sourceAccessor, kind, ast, type)
		{
			this.target = target;
			this.propRef = propRef;
			this.arguments = arguments;
		}
		#endregion Setters
		public virtual bool isDirectInitCall()
		{
			return false;
		}
	}
}
