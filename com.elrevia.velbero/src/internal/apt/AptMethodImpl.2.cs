namespace com.elrevia.velbero.@internal.apt
{
    using System;
    using java = com.ms.vjsharp;
    using System.Collections;
    using apt=com.elrevia.velbero.apt;
    using dataflow=com.elrevia.velbero.dataflow;
    using internal1=com.elrevia.velbero.@internal;
    using dataflow1=com.elrevia.velbero.@internal.dataflow;
    using known=com.elrevia.velbero.@internal.dataflow.known;
    using util=com.elrevia.velbero.util;

    /// <remarks>
    /// A method declaration<para>
    /// <b>Parents:</b> Interface: AptDeclaration, class:AptDeclarationImpl, class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> AptVariable, AptStatement</para><para>
    /// <b>Semantics:</b> A method declaration declares a procedure. The body may not be specified, in which
    /// case the method must be overridden by subclasses. The procedure neither has information
    /// about the class it is declared in nor its package nor the application model.</para>
    /// </remarks>
    public class AptMethodImpl : AptDeclarationImpl, apt.AptMethod
    {
	  public AptMethodImpl(int kind, object ast, apt.AptAttribute[] attributes, apt.AptModifier[] modifiers, apt.AptAttribute[] returnAttributes, apt.AptType returnType, apt.AptVariable[] parameters, AptClassReference[] exceptions, apt.AptConstructorInvocationExpression constructorInvocation) : base(kind, ast, attributes, modifiers)
	  {
	    this.returnType = returnType;
	    this.parameters = parameters;
	    this.exceptions = exceptions;
	    this.returnAttributes = returnAttributes;
	    this.constructorInvocation = constructorInvocation;
        // The invocation is given this method as parent before buildTree, so the parent links it
        // sets below it hang under a node already attached to the method.
        if (constructorInvocation != null)
        {
          // build the tree 'top-down'
          ((AptObjectImpl) constructorInvocation).setParent(this);
          ((AptObjectImpl) constructorInvocation).buildTree();
        }
	  }
      /// <summary> Gets the exceptions declared to be thrown by this method.</summary>
      /// <returns> An array containing the exception class objects of the method.
      /// The array can be empty but not <code>null</code>.</returns>
      public virtual apt.AptClass[] getDeclaredExceptions()
	  {
		  // Always empty regardless of the declared exception references; getExceptions is the
		  // method that resolves them.
		  return emptyClassSet;
	  }
	  
	  /// <summary>Gets an array containing all the thrown exceptions. This array may contain
	  /// duplicates if a exception class is specified more than once.</summary>
	  /// <returns> An array containing the exception class objects. The array can be empty but not 
	  /// <code>null</code>.</returns>
      public override apt.AptClass[] getExceptions()
	  {
		  // Resolves the declared exception references into class objects, so duplicates in the
		  // throws list stay duplicates.
		  return AptDeclarationImpl.resolveClassReferences(exceptions);
	  }

	  /// <summary>Gets the formal parameters as an ordered array of parameter declaration. The implementation can
	  /// return <code>null</code> instead of an empty array.</summary>
	  /// <returns> The list of parameters.</returns>
	  public virtual apt.AptVariable[] getParameters()
	  {
		  return parameters;
	  }
	  
	  /// <summary>Gets the return type. If the methods is a constructor or initializer the function returns 
	  /// <code>null</code></summary>
	  /// <returns> the return type</returns>
	  public virtual apt.AptType getReturnType()
	  {
		  return returnType;
	  }

	  /// <summary>Returns the body statement of this method.</summary>
	  public virtual apt.AptCompoundStatement getBody()
	  {
	    // The body is fetched through the shared source accessor on each call rather than held by
	    // the method.
	    return AptObjectImpl.sourceAccessor.getMethodBody(this);
	  }
	  
	  /// <summary>Returns the Java method signature of the method, for instance <code>(Ljava/lang/String;I)V</code> for a method
	  /// with the signature of <code>void foo(String s, int i)</code>.</summary>
	  public virtual System.String getSignature()
	  {
	    return AptObjectImpl.sourceAccessor.getMethodSignature(this);
	  }

	  /// <summary>Checks if this method is a constructor. A constructor has a method kind constant <code>AptKind.CONSTRUCTOR_DECL</code></summary>
	  /// <returns> <code>true</code>iff this method is a constructor</returns>
	  public virtual bool isConstructor()
	  {
	    return kind == apt.AptKind.CONSTRUCTOR_DECL;
	  }
	  
	  /// <summary>Checks if this method is a destructor</summary>
	  /// <returns> <code>true</code>iff this method is a destructor</returns>
	  public virtual bool isDestructor()
	  {
	    return kind == apt.AptKind.DESTRUCTOR_DECL;
	  }
	  
	  /// <summary>Checks if this method is an initializer. An initializer has a kind constant 
	  /// <code>AptKind.INITIALIZER_DECL</code>.</summary>
	  public virtual bool isInitializer()
	  {
	    return kind == apt.AptKind.INITIALIZER_DECL;
	  }
	  
	  /// <summary>Checks if this method is a property getter.</summary>
	  /// <returns> <code>true</code>iff this method is a getter method.</returns>
	  public virtual bool isGetter()
	  {
        apt.AptObject parent = getParent();
        // Identity comparison: only the exact accessor object stored on the parent property counts
        // as its getter.
        return parent is apt.AptProperty && ((apt.AptProperty)parent).getGetter() == this;
	  }
	  
	  /// <summary>Checks if this method is a property setter method.</summary>
	  /// <returns> <code>true</code>iff this method is a setter method.</returns>
	  public virtual bool isSetter()
	  {
        apt.AptObject parent = getParent();
		  return parent is apt.AptProperty && ((apt.AptProperty) parent).getSetter() == this;
	  }

	  /// <summary>Checks if this method is an event delegate method. An event delegate does not have a body.</summary>
	  /// <returns> <code>true</code> iff this method is an event delegate method.</returns>
	  public virtual bool isDelegate()
	  {
		  return kind == apt.AptKind.EVENT_METHOD;
	  }

	  /// <summary>Checks of this method has side effects. A method has a side effect if it writes to a field,
	  /// throws an exception, or calls another method that is impure. The side effect of 
	  /// <code>Object.wait</code> and <code>Object.notify</code> are conisdered side-effect-free.</summary>
	  /// <returns> <code>true</code> iff this method has side effects.</returns>
	  public virtual bool hasSideEffect()
	  {
		// The flag is set by the analysis; before it has run this returns false.
		return (mask & AptObjectImpl.HAS_SIDE_EFFECT) != 0;
	  }

	  /// <summary>Returns the methods that are overridden be this methods; that is the closest in method hierarchy
	  /// with the same signature in Java or name in C#.</summary>
	  /// <returns> An array of AptMethods</returns>
	  public virtual apt.AptMethod[] getOverridden()
	  {
		  return getOverridden(false);
	  }
	  public virtual apt.AptMethod[] getOverriddenClosure()
	  {
		  return getOverridden(true);
	  }
	  
	  /// <summary>Returns the methods that are overridden be this methods; that is the closence closest in method hierarchy
	  /// with the same signature in Java or name in C#.</summary>
	  /// <param name="closure">flag</param>
	  /// <returns> An array of AptMethods</returns>
	  public virtual apt.AptMethod[] getOverridden(bool closure)
	  {
		// A static Java method never overrides; outside Java only members marked override can
		// override anything.
		if (getLanguage() == apt.AptLanguage.JAVA)
		{
		  if ( isStatic() )
			return overriddenMethodsEmpty;
		}
		else if ( !isOverride() )
				return overriddenMethodsEmpty;
		
		// Hashtable keys collapse a method reached along two inheritance paths, such as through a
		// class and an interface, into one result entry.
		Hashtable overridden = new Hashtable();
		findOverriddenMethods(getDeclaringClass(),
		  ((apt.AptDeclaration)getParent()).getName(),
		  (getLanguage() == apt.AptLanguage.JAVA) ? getSignature() : null,
		  overridden, closure);
	  
		// Result order follows Hashtable key order, so callers must not rely on hierarchy order.
		apt.AptMethod[] methods = new apt.AptMethod[overridden.Count];
		IEnumerator it = overridden.Keys.GetEnumerator();
		for (int i = 0; it.MoveNext(); i++)
		  methods[i] = (apt.AptMethod)it.Current;
	  
		return methods;
	  }
	  private void  findOverriddenMethods(apt.AptClass cls, System.String name, System.String signature, Hashtable overridden, bool closure)
	  {
		// Walks every inherited class and interface, not only the direct superclass.
		apt.AptClass[] inheritedClasses = cls.getInherited();
		for (int i = 0; i < inheritedClasses.Length; i++)
		{
		  apt.AptClass ic = (apt.AptClass) inheritedClasses[i];
		  apt.AptDeclaration m = null;
		  if (signature != null)
		  {
			m = ic.findMethod(signature, false);
		  }
		  else
		  { // Property
			apt.AptProperty prop = ic.findProperty(name, false);
			if (prop != null)
			  m = isGetter() ? prop.getGetter() : prop.getSetter();
		  }
		  // A match that is not virtual neither counts nor stops the search, so the walk keeps
		  // looking higher up that branch.
		  if (m != null  &&  m.isVirtual() != false)
		  {
			  overridden[m] = m;
			  // Without closure the nearest match on each branch ends that branch; with closure
			  // the walk continues above it.
			  if (!closure)
		      continue;
		  }
		  findOverriddenMethods(ic, name, signature, overridden, closure);
		}
	  }

	  /// <summary> Return all methods that directly or indirectly overriden
	  /// this method.</summary>
	  /// <returns> An array of AptMethods</returns>
	  public virtual apt.AptMethod[] getOverriders()
	  {
		  return getOverriders(false);
	  }
	  public virtual apt.AptMethod[] getOverridersClosure()
	  {
		  return getOverriders(true);
	  }
	  
	  /// <summary> Return all methods that overriden directly or indirectly
	  /// this method.</summary>
	  /// <param name="closure">flag</param>
	  /// <returns> An array of AptMethods</returns>
	  public virtual apt.AptMethod[] getOverriders(bool closure)
	  {
		// A non-virtual method has no overriders, so the hierarchy walk is skipped.
		if (!isVirtual())
		  return overriddenMethodsEmpty;
		  
		Hashtable overriders = new Hashtable();
		findOverridingMethods(getDeclaringClass(),
		  ((apt.AptDeclaration)getParent()).getName(),
		  (getLanguage() == apt.AptLanguage.JAVA) ? getSignature() : (string)null,
		  overriders, closure);

		apt.AptMethod[] methods = new apt.AptMethod[overriders.Count];
		IEnumerator it = overriders.Keys.GetEnumerator();
		for (int i = 0; it.MoveNext(); i++)
		  methods[i] = (apt.AptMethod)it.Current;
			
		return methods;
	  }
	  private void  findOverridingMethods(apt.AptClass cls, System.String name, System.String signature, Hashtable overriders, bool closure)
	  {
		// Walks subclasses downward through the source accessor; the cast assumes every class in
		// the hierarchy is an AptClassImpl.
		apt.AptClass[] subclasses = AptObjectImpl.sourceAccessor.getSubclasses((AptClassImpl) cls);
		for(int i = 0; i < subclasses.Length; i++)
		{
		  apt.AptClass ic = subclasses[i];
		  apt.AptDeclaration m = null;
		  if (signature != null)
		  {
			m = ic.findMethod(signature, false);
		  }
		  else
		  { // Property
			apt.AptProperty prop = ic.findProperty(name, false);
			if (prop != null)
			  m = isGetter() ? prop.getGetter() : prop.getSetter();
		  }
		  // A Java match always counts as an overrider; a C# match counts only when marked
		  // override, since a new or plain member hides the method instead.
		  if (m != null  &&  (m.getLanguage() != apt.AptLanguage.CSHARP  ||  m.isOverride()))
		  {
			  overriders[m] = m;
			  if (!closure)
		      continue;
		  }
		  findOverridingMethods(ic, name, signature, overriders, closure);
		}
	  }

	  /// <summary> Returns the attributes associated with the return value.</summary>
	  public virtual apt.AptAttribute[] getReturnAttributes()
	  {
		  return returnAttributes;
	  }

	  /// <summary> Returns the constructor invocation. For instance, the constructor <code>Foo()
	  /// {super(10);}</code> has the super constructor invocation <code>super(10)</code>.</summary>
	  public virtual apt.AptConstructorInvocationExpression getConstructorInvocation()
	  {
		  return constructorInvocation;
	  }

	  /// <summary>Returns the methods, including property method, that are always called ignoring
	  /// the polymorphisms.</summary>
	  /// <after>the dataflow analysis has been completed</after>
	  public virtual apt.AptMethod[] getAlwaysCalledMethods()
	  {
		  // Null until setAlwaysCalledMethods has been called by the dataflow analysis.
		  return alwaysCalledMethods;
	  }

	  /// <summary>Stores the <code>getAlwaysCalledMethods</code> to optimize the call afterwards.</summary>
	  public virtual void  setAlwaysCalledMethods(apt.AptMethod[] alwaysCalled)
	  {
		  this.alwaysCalledMethods = alwaysCalled;
	  }
	  
	  /// <summary>Implements the visitor pattern.</summary>
	  public override void  visit(apt.AptVisitor visitor)
	  {
		visitor.visitMethod(this);
	  }
	  public override void analyze(apt.AptAnalyzer analyzer)
	  {
		analyzer.analyzeMethod(this);
	  }

	  /// <summary> Gets the preconditions for this method. Preconditions are formulated using method
	  /// calls to Assert methods that are conditional, that is may be compiled away, e.g.
	  /// Debug.Assert in C# and Debug.Assert(). </summary>
	  public virtual apt.AptExpression[] getPreconditions()
	  {
		  return new apt.AptExpression[0];
	  }
	  
	  /// <summary> Gets the postconditions for this method. Postconditions are formulated using method
	  /// calls to Assert methods that are conditional, that is may be compiled away, e.g.
	  /// Debug.Assert in C# and Debug.Assert(). </summary>
	  public virtual apt.AptExpression[] getPostconditions()
	  {
		  return new apt.AptExpression[0];
	  }

	  /// <summary>Visits all the regular children of this object - the parameters, return 
	  /// attributes, and the body.</summary>
	  public override void  visitChildren(apt.AptVisitor visitor)
	  {
		base.visitChildren(visitor);
		visitor.visitDeclarations(getParameters());
		// Visitors are handed a null invocation when the method has none and must accept null.
		visitor.visitExpression(constructorInvocation);
		visitor.visitStatement(getBody());
	  }

	  /// <summary>Returns the known information about this method, if any. May also be know as Library method.</summary>
	  public virtual dataflow.IKnownMethod getKnownInfo()
	  {
		// Known-method info is stored as audit data keyed by the KnownMethod type, so it is null
		// until something attaches it.
		return (dataflow.IKnownMethod) getAuditData(typeof(known.KnownMethod));
	  }

	  /// <summary>
	  /// Shared empty arrays; callers must not write into them because every instance returns the
	  /// same array.
	  /// </summary>
	  static apt.AptMethod[] overriddenMethodsEmpty = new apt.AptMethod[0];
	  static apt.AptClass[] emptyClassSet = new apt.AptClass[0];
	  
	  private AptClassReference[] exceptions;
	  private apt.AptVariable[] parameters;
	  private apt.AptType returnType;
	  private System.String signature;
	  private apt.AptAttribute[] returnAttributes;
	  private apt.AptConstructorInvocationExpression constructorInvocation;
	  private apt.AptMethod[] alwaysCalledMethods;
  }
}
