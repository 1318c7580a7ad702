namespace com.elrevia.velbero.@internal.apt
{
    using System;
    using java = com.ms.vjsharp;
    using apt=com.elrevia.velbero.apt;
    using dataflow=com.elrevia.velbero.dataflow;
    using internal1=com.elrevia.velbero.@internal;
    using dataflow1=com.elrevia.velbero.@internal.dataflow;
    using util=com.elrevia.velbero.util;

    /// <remarks>
    /// An abstract Apt object<para>
    /// <b>Parents:</b> AptObject interface</para><para>
    /// <b>Children:</b> None</para><para>
    /// <b>Semantics:</b> The AST object is the basic class that all model objects inherit.</para>
    /// </remarks>
	public class AptObjectImpl : apt.AptObject
	{
	  /// <returns> Type of object</returns>
	  public virtual  int getKind()
	  {
		  return kind;
	  }

	  /// <returns> The parent of this object</returns>
	  public virtual  apt.AptObject getParent()
	  {
		  return parent;
	  }

	  /// <summary> Sets the parent. Should only be called by the implementation.</summary>
	  public virtual  void  setParent(apt.AptObject parent)
	  {
		  this.parent = parent;
	  }

	  /// <summary> If a constructor is made without the proper parent attribute the parents can be inserted into the tree using this method.</summary>
	  public virtual  void  buildTree()
	  {
		  // Each visited child gets this object as parent and then has its own children
		  // re-parented, recursively down the whole subtree.
		  visitChildren(new TreeBuilder(this));
	  }

	  /// <summary>Gets the children of this object in an arbitrary order.</summary>
	  public virtual  apt.AptObject[] getChildren()
	  {
          util.SafeArrayList list = new util.SafeArrayList();
		  // The collector records only the direct children passed to the visitor; it does not
		  // descend.
		  visitChildren(new ChildCollector(list));
          return (apt.AptObject[]) list.toArray(new apt.AptObject[list.size()]);
	  }

	  /// <summary> Gets the position for this object in the source code.</summary>
	  public virtual  apt.AptPosition getPosition()
	  {
		  return sourceAccessor.getPosition(this);
	  }

	  /// <summary> Gets the method that contains this object.</summary>
	  public virtual  apt.AptMethod getDeclaringMethod()
	  {
		for (apt.AptObject parent = getParent() ; parent != null ; parent = parent.getParent())
		  if (parent is apt.AptMethod)
			return (apt.AptMethod) parent;
		return null;
	  }

	  /// <summary> Gets the class that contains this object.</summary>
	  public virtual  apt.AptClass getDeclaringClass()
	  {
		for (apt.AptObject parent = getParent() ; parent != null ; parent = parent.getParent())
		  if (parent is apt.AptClass)
			return (apt.AptClass) parent;
		return null;
	  }

	  /// <summary>Gets the file of this object</summary>
	  public virtual  apt.AptCompilationUnit getCompilationUnit()
	  {
		  return sourceAccessor.getCompilationUnit(this);
	  }

	  /// <summary>Gets the package of this object.</summary>
	  public virtual  apt.AptPackage getPackage()
	  {
		for (apt.AptObject parent = getParent() ; parent != null ; parent = parent.getParent())
		  if (parent is apt.AptPackage)
			return (apt.AptPackage) parent;
		return null;
	  }

	  /// <summary>Gets the apt model.</summary>
	  public virtual  apt.AptModel getModel()
	  {
		for (apt.AptObject parent = getParent() ; parent != null ; parent = parent.getParent())
		  if (parent is apt.AptModel)
			return (apt.AptModel) parent;
		return null;
	  }
	  
	  /// <summary>Returns <code>true</code> if this object is reachable.</summary>
	  public virtual bool isReachable()
	  {
		  return (mask & REACHABLE) != 0;
	  }

	  /// <summary>Implements the visitor pattern.</summary>
	  public virtual  void  visit(apt.AptVisitor visitor)
	  {
		visitor.visit(this);
	  }

	  public virtual  void  visitChildren(apt.AptVisitor visitor)
	  {
		
	  }

	  /// <summary>Gets the source language.</summary>
	  public virtual int getLanguage()
	  {
		  return sourceAccessor.getLanguage(this);
	  }

        /// <summary>Gets the comment for this object.</summary>
        /// <param name="before">If <code>true</code> return the first comment before this object and not comments that can relate to this object. Only C# differentiates between comments.</param>
	  public virtual apt.AptComment getComment(bool before)
	  {
		  return sourceAccessor.getComment(this, before);
	  }


      public AptObjectImpl(int kind, object ast) { this.kind = kind; this.ast = ast; }

      /// <summary>Gets the exceptions thrown by this object.</summary>
      /// <returns> An array containing all the thrown exceptions. The array can be empty but not 
      /// <code>null</code>.</returns>
      public virtual apt.AptClass[] getExceptions()
	  {
		ExceptionClosureBuilder builder = new ExceptionClosureBuilder();
		visitChildren(builder);
		// Exceptions from all direct children are merged in a set, so a class thrown by two
		// children appears once.
		return (apt.AptClass[]) (builder.closure.toArray(new apt.AptClass[builder.closure.size()]));
	  }
	  
	  public virtual void  setBits(int bits)
	  {
		  mask |= bits;
	  }
	  public virtual int getMask()
	  {
		  return mask;
	  }
	  public virtual void  clearBits(int bits)
	  {
		  mask &= ~ bits;
	  }
	  public virtual void  reset()
	  {
		  // Clears only the per-pass VISITED and REACHABLE bits so analysis can run again; the
		  // other flags persist.
		  mask &= ~(VISITED | REACHABLE);
	  }
	  public virtual apt.AptDeclaration getTopScope()
	  {
		apt.AptObject o = this;
		// The search includes this object itself before walking up to its parents.
		do 
		{
		  if (o is apt.AptDeclaration)
		  {
			apt.AptDeclaration scope = (apt.AptDeclaration) o;
			if (scope.isTopScope())
			  return scope;
		  }
		}
		while ((o = o.getParent()) != null);
		return null;
	  }

	  /// <summary>Two objects are equal if they have the same kind and equal children.</summary>
	  public override bool Equals(object o)
	  {
		if (o is apt.AptObject)
		{
		  apt.AptObject other = (apt.AptObject) o;
		  if (kind == other.getKind())
		  {
			apt.AptObject[] children = getChildren();
			apt.AptObject[] otherChildren = other.getChildren();
			if (children.Length == otherChildren.Length)
			{
			  for (int i = 0; i < children.Length; i++)
				if (!children[i].Equals(otherChildren[i]))
				  return false;
			  // Objects without children are equal only to themselves, so leaf nodes
			  // compare by reference through the override only.
			  return children.Length > 0 || o == (object) this;
			}
		  }
		}
		return false;
	  }

	  public override int GetHashCode()
	  {
		ChildrenHashCode builder = new ChildrenHashCode();
		visitChildren(builder);
		// XOR of the children's hashes ignores their order, so swapped children hash the same
		// while Equals still compares them in order.
		return kind ^ builder.hashCode;
	  }

	  /// <summary>Gets the underlying syntax tree object.</summary>
	  public virtual object getUnderlyingObject()
	  {
		  return ast;
	  }

	  /// <summary>Sets the underlying syntax tree object.</summary>
	  public virtual void setUnderlyingObject(object ast)
	  {
		  this.ast = ast;
	  }

	  /// <summary>Returns <code>true</code> if this object has a position in the sources.</summary>
	  public virtual bool hasSources()
	  {
		  apt.AptPosition position = getPosition();
		  return position != null && position.isSourcePosition();
	  }

	  public  class TreeBuilder:apt.AptVisitor
	  {
		public TreeBuilder(apt.AptObject parent)
		{
		  this.parent = parent;
		}
        public override void visit(apt.AptObject o)
        {
            if (o != null)
            {
                AptObjectImpl impl = (AptObjectImpl)o;
                // The current parent is saved and restored so siblings visited later are attached
                // to the same parent.
                apt.AptObject oldParent = parent;
                impl.parent = oldParent;
                parent = impl;
                impl.visitChildren(this);
                parent = oldParent;
            }
        }
        private apt.AptObject parent;
	  }

	  public class ExceptionClosureBuilder:apt.AptVisitor
	  {
		public global::java.util.HashSet closure;
        public override void visit(apt.AptObject obj)
        {
		  if (obj != null)
		  {
            apt.AptClass[] list = obj.getExceptions();
			for (int i = 0; i < list.Length; i++)
			  closure.add(list[i]);
		  }
		}
		public ExceptionClosureBuilder()
		{ 
		  closure = new global::java.util.HashSet();
		}
	  }

	  public class ChildrenHashCode:apt.AptVisitor
	  {
		public  int hashCode;

        public override void visit(apt.AptObject o)
        {
            if (o != null)
            {
                hashCode ^= o.GetHashCode();
            }
        }
	  }
	  
	  /// <summary>Implements <code>Object.clone();</code> provided for performance reasons.</summary>
      public new virtual object MemberwiseClone() { java.lang.ObjectImpl.clone(this); return base.MemberwiseClone(); }
	  
      public override System.String ToString() { return java.lang.ObjectImpl.jloToString(this); }
			  
	  public static readonly apt.AptClass[] EMPTY_CLASS_SET = new apt.AptClass[0];

	  public  int kind;
	  public  apt.AptObject parent;

	  public  int mask;

      private object ast;

	  /// <summary>
	  /// Bit flags in mask; each is a distinct power of two so setBits and clearBits can combine
	  /// them.
	  /// </summary>
	  public const int REACHABLE = 0x0001;
	  public const int VISITED = 0x0002;
	  public const int TOP_SCOPE = 0x0008;
	  public const int USED = 0x0010;
	  public const int DISJOINT_LIVE_AREA = 0x0020;
	  public const int CHECKED = 0x0040;
	  public const int HAS_SIDE_EFFECT = 0x0080;
	  public const int FOREVER_LOOP = 0x0100;
	  public const int EXECUTED_ONCE_LOOP = 0x0200;
	  public const int ZERO_ITERATIONS_LOOP = 0x0400;
	  public const int CALLED_ALWAYS = 0x0800;
	  public const int FALL_THROUGH = 0x1000;
	  public const int ASSIGNED = 0x2000;
	  public const int OUTPUT = 0x4000;
	  public const int BY_REF = 0x8000;
	  public const int UNSAFE = 0x10000;

      /// <summary>
      /// One accessor shared by all model objects; it must be set before positions, bodies or
      /// packages are queried.
      /// </summary>
      public static AptSourceAccessor sourceAccessor = null;
      
	  public class ChildCollector:apt.AptVisitor
	  {
		public readonly util.SafeArrayList list;
        public override void visit(apt.AptObject obj)
        {
            if (obj != null)
                list.add(obj);
        }

        public ChildCollector(util.SafeArrayList list) { this.list = list; }
      }
    }
}
