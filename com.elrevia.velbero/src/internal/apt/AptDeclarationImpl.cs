/*
 * Base for declaration nodes. It makes itself the parent of its attributes and caches the name and
 * qualified name from the source accessor on first request. It keeps two modifier masks: the
 * declared mask is the OR of the coded modifiers, and the effective mask is built on the first
 * getModifiers call by adding the bits each language implies, then cached. Every is... predicate
 * tests one bit of the effective mask. It also keeps per-tool audit data keyed by class, and its
 * static helpers resolve reference arrays while dropping unresolved entries.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.@internal.core;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// May have modifiers and are larger grain (or more structured) entities. 
	/// </summary>
	public abstract class AptDeclarationImpl : AptObjectImpl, AptDeclaration
	{
		public abstract void  analyze(AptAnalyzer analyzer);

		/// <summary>
		/// A non-empty attribute array is replaced with an empty one rather than null, because
		/// getModifiers loops over attributes.Length for some languages; the documentation comment
		/// is dropped as well.
		/// </summary>
		public virtual void cleanDeep()
		{
			// since we are over writing attribute instance they need to be cleaned first
			if (attributes != null && attributes.Length > 0)
			{
				this.attributes = new AptAttribute[0];
			}
			if (docComment != null)
			{
				docComment = null;
			}
		}

		public AptDeclarationImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers) : base(sourceAccessor, kind, ast)
		{
			myLazyName = null;
			myLazyFQN = null;
			// -1 marks the effective mask as not yet computed; getModifiers fills it on first use.
			modifiersMask = - 1;
			// set to unset - For lazy initialization of modifier Mask
			this.attributes = attributes;
			// Each attribute that is an AptObjectImpl gets this declaration as its parent; a null
			// array is stored as is.
			if (attributes != null)
			{
				for (int i = 0; i < attributes.Length; i++)
				{
					if (attributes[i] is AptObjectImpl)
					{
						((AptObjectImpl) attributes[i]).setParent(this);
					}
				}
			}
			// setModifiers needs a non-null array, so pass an empty one for a declaration without
			// modifiers.
			setModifiers(modifiers);
		}
		public override void reset()
		{
			base.reset();
			// Only the audit data is cleared here; the cached name, qualified name and effective
			// modifier mask remain.
			auditData = null;
		}

		public override System.String ToString()
		{
			return getName();
		}
		public override AptObject getParent()
		{
			// An explicitly set parent wins; otherwise the accessor's scope lookup supplies the
			// parent on every call, without caching.
			if (parent == null)
			{
				return sourceAccessor.getScope(this);
			}
			else
				return parent;
		}

		public override bool Equals(System.Object o)
		{
			// Equality is by identity and matches the identity hash below, so two distinct nodes
			// never compare equal.
			return (this == o)?true:false;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public virtual System.String getName()
		{
			// The name is fetched once. A null result is not cached, so the accessor is asked
			// again on the next call.
			if (myLazyName == null)
			{
				myLazyName = sourceAccessor.getName(this);
			}
			return myLazyName;
		}
		public virtual System.String getQualifiedName()
		{
			if (myLazyFQN == null)
			{
				myLazyFQN = sourceAccessor.getQualifiedName(this);
			}
			return myLazyFQN;
		}
		public virtual void  setModifiers(AptModifier[] modifiers)
		{
			this.modifiers = modifiers;
			// The declared mask is rebuilt from scratch; for example, modifiers with values 1 and
			// 16 give 17. The effective mask is not reset, so calling this after getModifiers
			// leaves the cached value unchanged.
			this.declaredModifiersMask = 0;
			for (int i = 0; i < modifiers.Length; i++)
			{
				declaredModifiersMask |= modifiers[i].getModifier();
			}
		}
		public virtual int getModifiers()
		{
			if (modifiersMask == - 1)
			{
				modifiersMask = declaredModifiersMask;
				
				// Static and final together (16|32 = 48) add CALLED_ALWAYS, which isConst reads;
				// static with bit 8192 (8208) does the same.
				if ((modifiersMask & 48) == 48)
				{
					modifiersMask |= CALLED_ALWAYS;
				}
				if ((modifiersMask & 8208) == 8208)
				{
					modifiersMask |= CALLED_ALWAYS;
				}
				
				AptObject parent = getParent();
				int parentKind = (parent == null)?- 1:parent.getKind();
				// Any declaration under a parent of kind 307 gets CALLED_ALWAYS. An
				// AptEnumConstantImpl also gets 49, which the predicates below read as public,
				// static and final.
				if (parentKind == AptObject.ENUM_DECLARATION)
				{
					modifiersMask |= CALLED_ALWAYS;
					if (this is AptEnumConstantImpl)
						modifiersMask |= 49;
				}
				// Under a parent of kind 302, methods and properties get 33792, classes become
				// static, and other members get 2096 (static, final and 2048). Every member then
				// loses the internal bit 8 and becomes public.
				if (parentKind == AptObject.INTERFACE_DECLARATION)
				{
					if (this is AptMethod || this is AptProperty)
					{
						modifiersMask |= 33792;
					}
					else if (this is AptClass)
					{
						modifiersMask |= 16;
					}
					else
					{
						modifiersMask |= 2096;
					}
					modifiersMask &= ~ 8;
					modifiersMask |= 1;
				}
				// An interface (kind 302) is abstract without saying so.
				if (getKind() == AptObject.INTERFACE_DECLARATION)
				{
					modifiersMask |= 1024;
				}
				
				switch (getLanguage())
				{
					case 1: 
						// Language 1: when none of public, private or protected (mask 7) is set,
						// the internal bit 8 is added. For example, a mask of 16 gives 16 & 7 = 0,
						// so it becomes 24.
						if ((modifiersMask & 7) == 0)
						{
							modifiersMask |= 8;
						}
						
						// A kind 309 declaration that is not private, static or final (mask 50)
						// gets BY_REF, which isVirtual reads.
						if ((modifiersMask & 50) == 0)
						{
							if (kind == AptObject.METHOD_DECLARATION)
								modifiersMask |= BY_REF;
						}
						
						if ((parentKind == AptObject.CLASS_DECLARATION) && (getKind() == AptObject.ENUM_DECLARATION))
						{
							modifiersMask |= 16;
						}
						break;
					
					case 32: 
						// Language 32: kinds 301, 303 and 307 under a parent of kind 301 or 303
						// become static.
						if (parentKind == AptObject.CLASS_DECLARATION || parentKind == AptObject.STRUCT_DECLARATION)
						{
							if (getKind() == AptObject.CLASS_DECLARATION || getKind() == AptObject.STRUCT_DECLARATION || getKind() == AptObject.ENUM_DECLARATION)
								modifiersMask |= 16;
						}
						
						if (this is AptVariable)
						{
							// A variable under parent kind 300, 1 or 0, or with no parent, gets
							// static, or gets the internal bit if it is already static.
							if (parentKind == AptObject.PACKAGE_DECLARATION || parentKind == AptObject.COMPILATION_UNIT || parentKind == AptObject.MODEL || parentKind == - 1)
							{
								if ((modifiersMask & 16) == 16)
									modifiersMask |= 8;
								else
									modifiersMask |= 16;
							}
						}
						break;
					
					case 2: 
					case 4: 
					case 8: 
					case 16: 
						// Generic .Net assumptions are made here for all languages
						if (((modifiersMask & 5120) != 0))
						{
							if (this is AptMethod || this is AptProperty)
							{
								// override or newslot
								modifiersMask |= BY_REF;
							}
						}
						
						if (this is AptMethod || this is AptProperty)
						{
							// A method or property whose name contains '.' gets 36865, which
							// includes the public bit 1.
							if ((getName().IndexOf((System.Char) '.') >= 0))
							{
								// explicit ifc impl?
								modifiersMask |= 36865;
							}
						}
						if ((modifiersMask & 16777216) != 0)
						{
							modifiersMask |= 36864;
						}
						
						// This loop needs a non-null attributes array. A MethodImplAttribute with
						// an argument that refers to a variable named Synchronized sets bit 64,
						// which isSynchronized reads; a NonSerializedAttribute sets FOREVER_LOOP,
						// which isTransient reads.
						for (int i = 0; i < attributes.Length; i++)
						{
							AptClass attrClass = attributes[i].getAttributeClass();
							if (attrClass != null)
							{
								System.String attrName = attrClass.getQualifiedName();
								if (SupportClass.StringEquals( "System.Runtime.CompilerServices.MethodImplAttribute", attrName))
								{
									AptExpression[] attrArgs = attributes[i].getParameters();
									if (attrArgs != null)
									{
										for (int i2 = 0; i2 < attrArgs.Length; i2++)
										{
											AptVariable paramVariable;
											if ((paramVariable = attrArgs[i2].getReferencedVariable()) !=
												null)
											{
												if (SupportClass.StringEquals( "Synchronized",paramVariable.getName()))
												{
													modifiersMask |= 64;
												}
											}
										}
									}
								}
								else if (SupportClass.StringEquals( "System.NonSerializedAttribute",attrName))
								{
									modifiersMask |= FOREVER_LOOP;
								}
							}
						}
						
						// This tests the effective mask, so the private bit is added only when
						// none of bits 1, 2, 4 and 8 is declared or was added by an earlier step.
						if ((modifiersMask & 15) == 0)
						{
							// If no user specified visibility, then private visibility is the default
							modifiersMask |= 2;
						}
						
						// Kinds 301, 303 and 307 under a parent of kind 301, 315 or 303 become
						// static, as do kind 309 declarations under a parent of kind 315.
						switch (parentKind)
						{
							case AptObject.CLASS_DECLARATION: 
							case AptObject.MODULE_DECLARATION: 
							case AptObject.STRUCT_DECLARATION: 
								if (getKind() == AptObject.CLASS_DECLARATION || getKind() == AptObject.STRUCT_DECLARATION || getKind() == AptObject.ENUM_DECLARATION)
									modifiersMask |= 16;
								break;
							
							default: 
								break;
						}
						
						if (parentKind == AptObject.MODULE_DECLARATION)
						{
							if (getKind() == AptObject.METHOD_DECLARATION)
								modifiersMask |= 16;
						}
						
						// In these languages kind 313 always gets 33792.
						if (getKind() == AptObject.DELEGATE_DECLARATION)
							modifiersMask |= 33792;
						
						break;
					
					default:
						break;
				}
			}
			return modifiersMask;
			
		}


		public virtual int getDeclaredModifiers()
		{
			return declaredModifiersMask;
		}
		
		public virtual AptModifier[] getModifiersList()
		{
			return modifiers;
		}
		public virtual bool isPublic()
		{
			return ((getModifiers() & 1) != 0) ? true : false;
		}
		public virtual bool isProtected()
		{
			return((getModifiers() & 4) != 0) ? true : false;
		}
		public virtual bool isInternal()
		{
			return((getModifiers() & 8) != 0) ? true : false;
		}
		public virtual bool isPrivate()
		{
			return((getModifiers() & 2) != 0) ? true : false;
		}
		public virtual bool isStatic()
		{
			return((getModifiers() & 16) != 0) ? true : false;
		}
		public virtual bool isFinal()
		{
			return((getModifiers() & 32) != 0) ? true : false;
		}
		public virtual bool isConst()
		{
			return((getModifiers() & CALLED_ALWAYS) != 0) ? true : false;
		}
		public virtual bool isMutable()
		{
			return((getModifiers() & 134217728) != 0) ? true : false;
		}
		public virtual bool isUnsafe()
		{
			return((getModifiers() & OUTPUT) != 0) ? true : false;
		}
		public virtual bool isReadOnly()
		{
			return((getModifiers() & ASSIGNED) != 0) ? true : false;
		}
		public virtual bool isSynchronized()
		{
			return ((getModifiers() & 64) != 0) ? true : false;
		}
		public virtual bool isOverride()
		{
			return((getModifiers() & FALL_THROUGH) != 0) ? true : false;
		}
		public virtual bool isVirtual()
		{
			return ((getModifiers() & BY_REF) != 0) ? true : false;
		}
		public virtual bool isVolatile()
		{
			return((getModifiers() & 128) != 0) ? true : false;
		}
		public virtual bool isTransient()
		{
			return((getModifiers() & FOREVER_LOOP) != 0) ? true : false;
		}
		public virtual bool isNative()
		{
			return((getModifiers() & EXECUTED_ONCE_LOOP) != 0) ? true : false;
		}
		public virtual bool isAbstract()
		{
			return((getModifiers() & ZERO_ITERATIONS_LOOP) != 0) ? true : false;
		}
		public virtual bool isOutParameter()
		{
			return ((getModifiers() & MULTIVAR_DECL) != 0) ? true : false;
		}
		public virtual bool isRefParameter()
		{
			return ((getModifiers() & LOCAL_CLASS) != 0) ? true : false;
		}
		public virtual bool isOptionalParametersList()
		{
			return ((getModifiers() & ANONYMOUS_CLASS) != 0) ? true : false;
		}
		public virtual bool isImplicit()
		{
			return ((getModifiers() & UNSAFE) != 0) ? true : false;
		}
		public virtual bool isExplicit()
		{
			return((getModifiers() & OBSCURE ) != 0) ? true : false;
		}

		/// <summary> Get a pluggable bit of data specific to a tool.  This is implemented by
		/// the underlying Annotation Processing tool.
		///
		/// </summary>
		/// <param name="cls">the Class used as a key for this data.
		///
		///</param>
		public virtual AptAuditData getAuditData(java.lang.Class cls)
		{
			if (auditData != null)
			{
				return(AptAuditData) auditData.get(cls);
			}
			return null;
		}

		/// <summary> Set a pluggable bit of data specific to a tool.   This is implemented by
		/// the underlying Annotation Processing tool.
		///
		/// </summary>
		/// <param name="data">the data being stored. Note that the key stored with this
		/// data is the class of the data instance passed in.
		///
		///</param>
		public virtual void  setAuditData(AptAuditData data)
		{
			// The map is created on the first store, so until then getAuditData returns null and
			// removeAuditData does nothing.
			if (auditData == null)
			{
				auditData = new java.util.HashMap();
			}
			// The key is the runtime class of data, so storing a second object of the same class
			// replaces the first; getAuditData must be called with that exact class.
			auditData.put(com.ms.vjsharp.lang.ObjectImpl.getClass(data), data);
		}
		/// <summary> Remove a pluggable bit of data specific to a tool.   This is implemented by
		/// the underlying Annotation Processing tool.
		///
		/// </summary>
		/// <param name="cls">the key for the data to remove.
		///
		///</param>
		public virtual void  removeAuditData(java.lang.Class cls)
		{
			if (auditData != null)
			{
				auditData.remove(cls);
			}
		}
		public virtual AptComment getDocumentationComment()
		{
			return docComment;
		}
		
		public virtual void  setDocumentationComment(AptComment comment)
		{
			docComment = comment;
		}
		public virtual AptAttribute[] getAttributes()
		{
			return attributes;
		}
		public virtual void  setAttributes(AptAttribute[] attributes)
		{
			this.attributes = attributes;
		}
		//----------------------------------------------------------------------
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitDeclaration(this);
		}
		
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visit(modifiers);
			visitor.visit(attributes);
		}
		
		public virtual bool isTopScope()
		{
			return(this.mask & 8) != 0 ? true : false;
		}
		
		
		public static AptClass[] resolveClassReferences(AptClassReference[] refs)
		{
			// Unresolved references are dropped, so the result can be shorter than refs and
			// indexes need not line up. Unlike resolveDeclarationReferences, this method does not
			// accept a null refs array.
			SafeArrayList devs = new SafeArrayList(refs.Length);
			for (int i = 0; i < refs.Length; i++)
			{
				AptClass dec = refs[i].getClassDeclaration();
				if (dec != null)
				{
					devs.add( dec);
				}
			}
			Object tempAux = devs.toArray(new AptClass[devs.size()]);
			return (AptClass[]) tempAux;
		}

		/// <summary>
		/// Uses JobControl for Cancel support. 
		/// </summary>
		/// <param name="refs">The references.</param>
		/// <returns></returns>
		public static AptDeclaration[] resolveDeclarationReferences(AptDeclarationReference[] refs)
		{
			// A null or empty input gives a new empty array.
			if (refs == null || refs.Length == 0)
			{
				return new AptDeclaration[0];
			}
			JobControl jc = StaticAnalyzer.getInstance().getJobControl();
			
			// Critical performance
			SafeArrayList devs = new SafeArrayList(refs.Length);

            for (int i = 0; i < refs.Length; i++)
            {
                if (jc != null)
                {
                    // For each reference the job control first gets an update and a cancellation
                    // check; on cancel the loop stops and the declarations resolved so far are
                    // returned.
                    jc.update(0);
                    if (jc.isCanceled())
                    {
                        break;
                    }
                }
                AptDeclaration dec = refs[i].getDeclaration();
                if (dec != null)
                {
                    devs.add(dec);
                }
            }

            Object tempAux = devs.toArray(new AptDeclaration[devs.size()]);
            return (AptDeclaration[])tempAux;

        }
		/// <summary> Add to the set of declared (as coded) modifiers.  This is useful
		/// when the set of the modifiers are clumped across 2 or more variables.
		/// </summary>
		/// <param name="mask">the mask of new modifiers being added.
		///
		///</param>
		public virtual void  addDeclaredModifiers(int mask)
		{
			// can't use getModifier since it includes inherited attributes
			declaredModifiersMask |= mask;
		}

		//----------------------------------------------------------------------
		// ATTRIBUTES
		//----------------------------------------------------------------------
		public java.util.HashMap auditData;

		public int modifiersMask;
		/// <summary>
		/// This is the OR of the coded modifier values. addDeclaredModifiers can add bits, but once
		/// modifiersMask has been computed those additions do not reach it.
		/// </summary>
		public int declaredModifiersMask;


		public AptModifier[] modifiers;

		/// <summary>
		/// getModifiers reads attributes.Length for languages 2, 4, 8 and 16, so this must be
		/// non-null in those cases.
		/// </summary>
		public AptAttribute[] attributes;

		private System.String myLazyName;

		private System.String myLazyFQN;
		
		private AptComment docComment;


		
	}
}
