/*
 * Represents a method-like declaration such as a constructor, destructor, initializer, delegate or
 * property accessor, with its parameters, return type, declared exceptions and optional
 * constructor chaining. The signature is fetched from the source accessor and cached; the body
 * comes from the accessor unless one was set explicitly. Override relations are found by walking
 * ancestor classes upward for overridden methods and subclasses downward for overriders. Matches
 * are made by signature or, for accessors without one, by property name. Known-behaviour data is
 * loaded once through the model on first request and then read from audit data.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.@internal.dataflow.known;
using com.elrevia.velbero.util;
using System;
using java.lang.reflect;
using java.util;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptMethod;")]	public partial class AptMethodImpl:AptDeclarationImpl, AptMethod
	{
		
		private static AptMethod[] EMPTY_METHOD_SET = new AptMethod[0];
		private static AptClass[] EMPTY_EXCEPTIONS_SET = new AptClass[0];
		
		private AptTemplateParameter[] @params;
		/// <summary>
		/// These references are resolved on each call to getReferencedTemplate or getDefinition,
		/// which return null while they are unset.
		/// </summary>
		private AptMethodReference template = null;
		private AptMethodReference definition = null;
		
		private AptClassReference[] exceptions;
		private AptVariable[] parameters;
		private AptType returnType;
		private System.String signature;
		
		private AptAttribute[] returnAttributes;
		private AptConstructorInvocationExpression constructorInvocation;
		private AptExpression[] constructorInitialization;
		private AptMethod[] alwaysCalled;
		
		private AptCompoundStatement body;
		/// <summary>
		/// Set on the first getKnownInfo call so that the model is asked to load known info at most
		/// once, even if that load finds nothing.
		/// </summary>
		private bool isKnownInited = false;
		
		
		public AptMethodImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptAttribute[] returnAttributes, AptType returnType, AptVariable[] parameters, AptClassReference[] exceptions, AptConstructorInvocationExpression constructorInvocation):this(sourceAccessor, kind, ast, attributes, modifiers, returnAttributes, returnType, parameters, exceptions, constructorInvocation, null)
		{
		}
		/// <summary>
		/// Links every owned child back to this method. The constructor invocation and each
		/// initialization expression get this method as parent and then build their own subtrees;
		/// non-null parameters get this method as parent. parameters must not be null, because its
		/// Length is read unconditionally; null entries are skipped.
		/// </summary>
		public AptMethodImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptAttribute[] returnAttributes, AptType returnType, AptVariable[] parameters, AptClassReference[] exceptions, AptConstructorInvocationExpression constructorInvocation, AptExpression[] constructorInitialization):base(sourceAccessor, kind, ast, attributes, modifiers)
		{
			this.returnType = returnType;
			this.parameters = parameters;
			this.exceptions = exceptions;
			this.returnAttributes = returnAttributes;
			
			this.constructorInvocation = constructorInvocation;
			
			if (constructorInvocation != null)
			{
				((AptObjectImpl)constructorInvocation).setParent(this);
				((AptObjectImpl)constructorInvocation).buildTree();
			}
			this.constructorInitialization = constructorInitialization;
			if (constructorInitialization != null && constructorInitialization.Length > 0)
			{			
				for (int i=0; i < constructorInitialization.Length; i++)
				{
					((AptObjectImpl)constructorInitialization[i]).setParent(this);
					((AptObjectImpl)constructorInitialization[i]).buildTree();			
				}
			}
			for (int i=0; i < parameters.Length; i++)
			{
				if (parameters[i] != null)
				{
					((AptVariableImpl)parameters[i]).setParent(this);
				}
			}
		}
		
		/// <summary>
		/// Drops the subtrees owned by this method after the base cleanup. returnAttributes becomes
		/// an empty array rather than null, while the other fields become null. Because body is
		/// cleared, later getBody calls go back to the source accessor.
		/// </summary>
		public override void  cleanDeep()
		{
			base.cleanDeep();
			
			if (returnAttributes != null && returnAttributes.Length > 0)
				returnAttributes = new AptAttribute[0];
				
			if (constructorInvocation != null)
				constructorInvocation = null;
			if (constructorInitialization != null)
				constructorInitialization = null;
				
			if (body != null)
				body = null;
		}
		
		public virtual AptClass[] getDeclaredExceptions()
		{
			// Only Java methods report declared exceptions; every other language gets the static
			// empty set.
			return getLanguage() == LANGUAGE_JAVA?getExceptions():EMPTY_EXCEPTIONS_SET;
		}
		
		
		public override AptClass[] getExceptions()
		{
			return resolveClassReferences(exceptions);
		}
		
		public virtual AptVariable[] getParameters()
		{
			return parameters;
		}
		
		public virtual void  setParameters(AptVariable[] @params)
		{
			this.parameters = @params;
		}
		
		public virtual AptType getReturnType()
		{
			return returnType;
		}
		
		public virtual AptCompoundStatement getBody()
		{
			
			// An explicitly set body wins; otherwise the accessor is asked on every call, since
			// its result is not stored.
			return body != null?body:sourceAccessor.getMethodBody(this);
		}
		
		public virtual void  setBody(AptCompoundStatement body)
		{
			this.body = body;
		}
		
		public virtual System.String getSignature()
		{
			// Computed once and kept; if the accessor returns null, it is asked again on the next
			// call.
			if (signature == null)
			{
				signature = sourceAccessor.getMethodSignature(this);
			}
			return signature;
		}
		
		public virtual bool isConstructor()
		{
			return (kind == KIND_METHOD_CONSTRUCTOR);
		}
		
		public virtual bool isDestructor()
		{
			return (kind == KIND_METHOD_DESTRUCTOR);
		}
		
		public virtual bool isOperator()
		{
			return (getModifiers() & 4194304) == 4194304;
		}

        public virtual bool isInitializer()
        {
            return (kind == KIND_METHOD_INITIALIZER);
        }

        public virtual bool isGetter()
        {
            // For C#, Visual Basic and language code 8, a getter is only the getter accessor of
            // its parent property. Other languages inspect the body instead: a body made of one
            // return statement of a variable access counts only when isSelfVariable holds for that
            // access.
            if (getLanguage() == LANGUAGE_CSHARP || getLanguage() == LANGUAGE_VISUALBASIC || getLanguage() == 8)
            {
                AptObject parent = getParent();
                return parent is AptProperty && ((AptProperty) parent).getGetter() == this;
            }
            else
            {
                AptCompoundStatement body = getBody();
                if (body != null)
                {
                    AptStatement[] stmts = body.getStatements();
                    if (stmts.Length == 1 && stmts[0] is AptReturnStatement)
                    {
                        AptExpression expr = ((AptReturnStatement) stmts[0]).getReturnExpression();
                        if (expr is AptVariableAccessExpression)
                            return ((AptVariableAccessExpression) expr).isSelfVariable();
                    }
                }
                return false;
            }
        }
        
        public virtual bool isSetter()
        {
            AptObject parent = getParent();
            return parent is AptProperty && ((AptProperty) parent).getSetter() == this;
        }

        public virtual bool isDelegate()
        {
            return (kind == KIND_METHOD_DELEGATE);
        }

        public virtual bool hasSideEffect()
        {
            return (mask & 128) != 0;
        }

        public virtual AptMethod[] getOverridden()
        {
            return getOverridden(false);
        }

        public virtual AptMethod[] getOverriddenClosure()
        {
            return getOverridden(true);
        }

        public virtual AptMethod[] getOverridden(bool closure)
        {
            AptMethodImpl t = this;
			
            bool onlyImplements = false;
            // Static Java methods override nothing. For C#, Visual Basic and language code 16, a
            // method not marked override has onlyImplements set, so only interface ancestors can
            // contribute matches; the walk still passes through classes to reach their interfaces.
            if (getLanguage() == LANGUAGE_JAVA)
            {
                if (isStatic())
                    return EMPTY_METHOD_SET;
            }
            else if (getLanguage() == LANGUAGE_CSHARP || getLanguage() == LANGUAGE_VISUALBASIC || getLanguage() == 16)
                onlyImplements = !isOverride();
			
            java.util.HashSet overridden = new java.util.HashSet();
            AptObject parent = getParent();
            // The parent's name is used as the property name when there is no signature, as with
            // accessors. With no declaring class, or a parent that is not a declaration, the
            // result is empty.
            if (this.getDeclaringClass() != null && parent is AptDeclaration)
                t.buildOverridden(getDeclaringClass(), ((AptDeclaration) parent).getName(), getSignature(), overridden, closure, onlyImplements);
			
            // Copies the set into an array whose order follows the HashSet iterator and is not
            // defined.
            AptMethod[] retValue = new AptMethod[overridden.size()];
            java.util.Iterator i = overridden.iterator();
            for (int j=0; j < retValue.Length; j++)
                retValue[j] = (AptMethod) i.next();
            return retValue;
        }
		
        private void  buildOverridden(AptClass cls, System.String name, System.String signature, java.util.HashSet overridden, bool closure, bool onlyImplements)
        {
            AptMethodImpl t = this;
            // A fresh visited set per lookup keeps a class that is reachable by several paths,
            // such as an interface inherited twice, from being searched again, and ends any cycle
            // in the hierarchy.
            t.buildOverridden(new java.util.HashSet(), cls, name, signature, overridden, closure, onlyImplements);
        }
		
        private void  buildOverridden(java.util.HashSet antiLoop, AptClass cls, System.String name, System.String signature, java.util.HashSet overridden, bool closure, bool onlyImplements)
        {
            AptMethodImpl t = this;
            foreach (AptClass ancestor in cls.getAncestors())
            {
                if (antiLoop.contains(ancestor))
                    continue;
                antiLoop.add(ancestor);

                if (!onlyImplements || ancestor.isInterface())
                {
                    AptDeclaration a = null;
                    // With a signature the method is found directly; otherwise the getter or
                    // setter, matching this method's kind, is taken from a property of the same
                    // name.
                    if (signature != null)
                        a = ancestor.findMethod(signature, false);
                    else
                    {
                        AptProperty prop = ancestor.findProperty(name, false);
                        if (prop != null)
                            a = (isGetter()?prop.getGetter():prop.getSetter());
                    }

                    // Only virtual matches count. Without closure the walk stops at the first
                    // match on each path: for C : B : A with matches in B and A, only B's is
                    // returned. With closure it continues and finds A's as well.
                    if (a != null && a.isVirtual())
                    {
                        overridden.add(a);
                        if (!closure)
                            continue;
                    }
                }
			
                t.buildOverridden(antiLoop, ancestor, name, signature, overridden, closure, onlyImplements);
            }
        }
		
        public virtual AptMethod[] getOverriders()
        {
            return getOverriders(false);
        }
		
        public virtual AptMethod[] getOverridersClosure()
        {
            return getOverriders(true);
        }
		
        public virtual AptMethod[] getOverriders(bool closure)
        {
            AptMethodImpl t = this;
            if (!isVirtual() || getDeclaringClass() == null)
            {
                return EMPTY_METHOD_SET;
            }

            java.util.HashSet overriders = new java.util.HashSet();
            AptObject parent = getParent();
            if (this.getDeclaringClass() != null && parent is AptDeclaration)
                t.buildOverriders(getDeclaringClass(), ((AptDeclaration) parent).getName(), getSignature(), overriders, closure);
			
            AptMethod[] retValue = new AptMethod[overriders.size()];
            java.util.Iterator i = overriders.iterator();
            for (int j=0; j < retValue.Length; j++)
                retValue[j] = (AptMethod) i.next();
            return retValue;
        }
		
        private void  buildOverriders(AptClass cls, System.String name, System.String signature, java.util.HashSet overriders, bool closure)
        {
            AptMethodImpl t = this;
            t.buildOverriders(new java.util.HashSet(), cls, name, signature, overriders, closure);
        }
		
        private void  buildOverriders(java.util.HashSet antiLoop, AptClass cls, System.String name, System.String signature, java.util.HashSet overriders, bool closure)
        {
            AptMethodImpl t = this;
            // Subclasses come from the source accessor, so only classes it reports are searched.
            foreach (AptClass child in sourceAccessor.getSubclasses((AptClassImpl) cls))
            {
                if (antiLoop.contains(child))
                    continue;
                antiLoop.add(child);

                AptDeclaration a = null;
                if (signature != null)
                    a = child.findMethod(signature, false);
                else
                {
                    AptProperty prop = child.findProperty(name, false);
                    if (prop != null)
                        a = (isGetter()?prop.getGetter():prop.getSetter());
                }
				
                if (a != null)
                {
                    // A match counts if it is Java, if it is language code 32 and virtual, or if
                    // it is marked override. A match that fails these tests is not added, but the
                    // walk still continues into its subclasses.
                    if (a.getLanguage() == LANGUAGE_JAVA || (a.getLanguage() == 32 && a.isVirtual()) || a.isOverride())
                    {
                        overriders.add(a);
                        if (!closure)
                            continue;
                    }
                }
			
                t.buildOverriders(antiLoop, child, name, signature, overriders, closure);
            }
        }
		
        public virtual AptAttribute[] getReturnAttributes()
        {
            return returnAttributes;
        }
		
        public virtual AptConstructorInvocationExpression getConstructorInvocation()
        {
            return constructorInvocation;
        }

        public virtual AptExpression[] getConstructorInitialization()
        {
            return constructorInitialization;
        }

        public virtual AptMethod[] getAlwaysCalledMethods()
        {
            return alwaysCalled;
        }

        public virtual void  setAlwaysCalledMethods(AptMethod[] alwaysCalled)
        {
            this.alwaysCalled = alwaysCalled;
        }

        public override void  visit(AptVisitor visitor)
        {
            visitor.visitMethod(this);
        }

        public override void  analyze(AptAnalyzer analyzer)
        {
            analyzer.analyzeMethod(this);
        }

        public virtual AptExpression[] getPreconditions()
        {
            // Always a new empty array, as are the postconditions below.
            return new AptExpression[0];
        }

        public virtual AptExpression[] getPostconditions()
        {
            return new AptExpression[0];
        }

        public override void visitChildren(AptVisitor visitor)
        {
            base.visitChildren(visitor);
            // Visiting order is base children, parameters, constructor invocation, each
            // initialization expression, then the body, which getBody may load through the
            // accessor.
            visitor.visitDeclarations(getParameters());
            visitor.visitExpression(constructorInvocation);
            if (constructorInitialization != null)
            {
                for (int i = 0; i < constructorInitialization.Length; i++)
                {
                    visitor.visitExpression(constructorInitialization[i]);
                }
            }
            visitor.visitStatement(getBody());
        }
		
        public virtual IKnownMethod getKnownInfo()
        {
            // The flag is set before loading, so a load is never retried; only an AptModelImpl
            // model can supply the info. The result is read from audit data keyed by the
            // KnownMethod class.
            if (!isKnownInited)
            {
                isKnownInited = true;
                if (getModel() is AptModelImpl)
                    ((AptModelImpl) getModel()).setKnownInfo(this);
            }
            return (IKnownMethod) getAuditData(java.lang.Class.FromType(typeof(KnownMethod)));
        }
        
        public virtual bool isObscure()
        {
            return (mask & OBSCURE) != 0;
        }

        public virtual void  setTemplateParameters(AptTemplateParameter[] @params)
        {
            this.@params = @params;
        }
        
        public virtual AptTemplateParameter[] getTemplateParameters()
        {
            // Returns a new empty array when none are set, so callers never get null.
            return @params == null?new AptTemplateParameter[0]:@params;
        }
        
        public virtual AptTemplate getReferencedTemplate()
        {
            return (template != null)?template.getMethod():null;
        }
        
        public virtual void  setReferencedTemplate(AptMethodReference template)
        {
            this.template = template;
        }
        
        public virtual AptMethod getDefinition()
        {
            return  (definition != null)?definition.getMethod():null;
        }
        
        public virtual void  setDefinition(AptMethodReference definition)
        {
            this.definition = definition;
        }
    }
}
