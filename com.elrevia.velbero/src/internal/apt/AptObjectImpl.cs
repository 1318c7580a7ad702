/*
 * Forms the base of every node in the source model: each node holds a kind code, a parent link, a
 * bit mask of analysis flags, an underlying parser object and a source accessor that answers
 * position, text, language and comment queries. Subclasses describe their children only through
 * visitChildren, and tree building, child listing, exception collection, equality and hashing all
 * run small visitors over it. buildTree must run before the upward-walking queries, because
 * parents are set only by the TreeBuilder pass, and setParent keeps the first parent it receives.
 */
using System;
using System.ComponentModel;
using java.lang;
using java.util;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	/// <summary> Base for root implementation classes used by generated C# parserpa.
	/// There are two groups of language elements:
	/// - elements that treat entire languag constructs. In this case "parent" is
	/// an AST that was created for an appropriate language construct.
	/// - elements that are occures inside of construct's AST. In this case
	/// the "parent" and "ast" is the same hence "ast" marks an element as construected
	/// for construct element.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
	public class AptObjectImpl : AptObject
	{
		/// <summary>
		/// Set once getLanguage has asked the accessor, so any returned value, including 0, is
		/// cached rather than fetched again.
		/// </summary>
		private bool isLanguageInited;
		private int myLanguage;

		public static readonly AptClass[] EMPTY_CLASS_SET = new AptClass[0];
		
		// up to 24 bits is USED by compiler now:
		public const int REACHABLE = 0x00000001;
		/// <summary>
		/// Each flag occupies its own bit, so flags combine with | (for example REACHABLE | VISITED
		/// is 0x3) and are tested with areBitsSet.
		/// </summary>
		public const int VISITED = 0x00000002;
		public const int TOP_SCOPE = 0x00000008;
		public const int USED = 0x00000010;
		public const int DISJOINT_LIVE_AREA = 0x00000020;
		public const int CHECKED = 0x00000040;
		public const int HAS_SIDE_EFFECT = 0x00000080;
		public const int FOREVER_LOOP = 0x00000100;
		public const int EXECUTED_ONCE_LOOP = 0x00000200;
		public const int ZERO_ITERATIONS_LOOP = 0x00000400;
		public const int CALLED_ALWAYS = 0x00000800;
		public const int FALL_THROUGH = 0x00001000;
		public const int ASSIGNED = 0x00002000;
		public const int OUTPUT = 0x00004000;
		public const int BY_REF = 0x00008000;
		public const int UNSAFE = 0x00010000;
  	public const int OBSCURE = 0x00020000;
		public const int MULTIVAR_DECL = 0x00040000;
		public const int LOCAL_CLASS = 0x00080000;
		public const int ANONYMOUS_CLASS = 0x00100000;		

		/// <summary>The kind of this AptObject</summary>
		public int kind;
		public int originalKind = -1;	// by default no translation is required

		/// <summary>The parent of this AptObject</summary>
		public AptObject parent = null;
		/// <summary> mark reachable node with REACHABLE bit
		/// mark visited node with VISITED bit.
		/// </summary>
		public int mask = 0;

		/// <summary>
		/// Parser object this node was built from; AptObjectWithCachedPosition clears it after
		/// reading the position when caching is on.
		/// </summary>
		private System.Object ast = null;
		public readonly AptSourceAccessor sourceAccessor;

		public AptObjectImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast)
		{
			this.kind = kind;
			// sourceAccessor is assigned before setUnderlyingObject because overrides of that
			// method read the accessor during construction.
			this.sourceAccessor = sourceAccessor;
			setUnderlyingObject(ast);
		}

		#region Code for the internal tree hierarchy.

		/// <summary>
		/// A convenient inner class to build the hierarchy.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(40)]
		public class TreeBuilder : AptVisitor
		{
			private AptObject parent;
			
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public TreeBuilder(AptObject parent)
			{
				this.parent = parent;
			}
			
			public override void  visit(AptObject o)
			{
				if (o != null)
				{
					// Every visited node must derive from AptObjectImpl for this cast to succeed.
					AptObjectImpl objImpl = (AptObjectImpl) o;
					AptObject oldParent = parent;
					// setParent keeps an existing parent, so a node already linked under another
					// parent is not moved.
					objImpl.setParent(oldParent);
					parent = objImpl;
					objImpl.visitChildren(this);
					// Restoring the saved parent gives following siblings the same parent:
					// visiting A, then its child B, then A's sibling C gives B the parent A and C
					// the parent root.
					parent = oldParent;
				}
			}
		}

		public virtual void  buildTree()
		{
			// The root passes itself, so its direct children get it as parent while its own parent
			// is left unchanged.
			visitChildren(new TreeBuilder(this));
		}

		/// <summary>
		/// Collects the non-null children of an object.
		/// </summary>
		[com.ms.vjsharp.cor.InnerAttribute]
		[com.ms.vjsharp.cor.JavaFlags(32)]
		public class ChildCollector : AptVisitor
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private readonly AptObjectImpl owner;
			
			[com.ms.vjsharp.cor.JavaFlags(16)]
			public readonly SafeArrayList children;

			public override void  visit(AptObject obj)
			{
				if (obj != null)
				{
					children.add(obj);
				}
			}

			public ChildCollector(AptObjectImpl owner, SafeArrayList children)
			{
				this.owner = owner;
				if (owner == null)
					throw new NullPointerException();
				this.children = children;
			}
		}

		public virtual AptObject[] getChildren()
		{
			// Children come back in the order visitChildren reports them, with null children left
			// out.
			SafeArrayList children = new SafeArrayList();
			visitChildren(new ChildCollector(this, children));

			return (AptObject[]) children.toArray(new AptObject[children.size()]);
		}
			
		#endregion Code for the internal tree hierarchy.

		public virtual AptPosition getPosition()
		{
			return sourceAccessor.getPosition(this);
		}

		public virtual AptMethod getDeclaringMethod()
		{
			// The walk starts at the parent, so a method asking for its declaring method gets the
			// enclosing one, not itself; the result is null when no ancestor is a method.
			for (AptObject parent = getParent(); parent != null; parent = parent.getParent())
			{
				if (parent is AptMethod)
				{
					return (AptMethod) parent;
				}
			}
			return null;
		}
		
		public virtual AptClass getDeclaringClass()
		{
			// Same upward walk as getDeclaringMethod, returning the nearest enclosing class or
			// null.
			for (AptObject parent = getParent(); parent != null; parent = parent.getParent())
			{
				if (parent is AptClass)
				{
					return (AptClass) parent;
				}
			}
			return null;
		}

		public virtual AptCompilationUnit getCompilationUnit()
		{
			// When the accessor is itself a compilation unit it is returned directly, without
			// asking it for the node's unit.
			if (sourceAccessor is AptCompilationUnit)
				return (AptCompilationUnit) sourceAccessor;

			return sourceAccessor.getCompilationUnit(this);
		}

		public virtual System.String getText()
		{
			return sourceAccessor.getText(this);
		}

		public virtual AptPackage getPackage()
		{
			for (AptObject parent = getParent(); parent != null; parent = parent.getParent())
			{
				// Ancestors are matched by kind code 300 rather than by type, and the cast assumes
				// every node of that kind is an AptPackage.
				if (parent.getKind() == AptObject.PACKAGE_DECLARATION)
				{
					return (AptPackage) parent;
				}
			}
			return null;
		}

		public virtual AptModel getModel()
		{
			for (AptObject parent = getParent(); parent != null; parent = parent.getParent())
			{
				if (parent is AptModel)
				{
					return (AptModel) parent;
				}
			}
			return null;
		}

		public virtual bool isReachable()
		{
			return (mask & REACHABLE) != 0;
		}

		/// <summary>This routine have to be overriden.</summary>
		
		public virtual void  visit(AptVisitor visitor)
		{
			visitor.visit(this);
		}

		/// <summary>This routine have to be overriden.</summary>
		
		public virtual void visitChildren(AptVisitor visitor)
		{
		}

		public virtual int getLanguage()
		{
			if (!isLanguageInited)
			{
				myLanguage = sourceAccessor.getLanguage(this);
				isLanguageInited = true;
			}
			return myLanguage;
		}

		public virtual AptComment getComment(bool before)
		{
			return sourceAccessor.getComment(this, before);
		}
		
		/// <summary>Get set of exception clasess that thrown by this element.</summary>
		
		public virtual AptClass[] getExceptions()
		{
			// Only direct children are visited here, but each child's getExceptions runs its own
			// builder over its own children, so the default result covers the whole subtree unless
			// a subclass overrides getExceptions.
			ExceptionClosureBuilder builder = new ExceptionClosureBuilder();
			visitChildren(builder);
			return (AptClass[]) builder.closure.toArray(new AptClass[builder.closure.size()]);
		}

		
		/// <summary>
		/// Build a list of all exceptions that are thrown by this declaration.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(40)]
		public class ExceptionClosureBuilder : AptVisitor
		{
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public HashSet closure = new HashSet();
			public override void  visit(AptObject obj)
			{
				if (obj != null)
				{
					AptClass[] exceptions = obj.getExceptions();
					for (int idx = 0; idx < exceptions.Length; idx++)
						closure.add(exceptions[idx]); // Set set won't contain duplicates.
				}
			}
		}

		/// <summary> Mark the node by ADDITION flags.</summary>
		
		public virtual void  setBits(int bits)
		{
			mask |= bits;
		}
		public virtual int getMask()
		{
			return mask;
		}


		/// <summary>Reset the ADDITION flags. The AptObjectImpl mask may have
		/// more bits available.
		/// </summary>
		
		public virtual void  clearBits(int bits)
		{
			mask &= ~ bits;
		}
		
		/// <summary> Reset the REACHABLE and VISITED bits for this AptObject.</summary>
		
		public virtual void  reset()
		{
			// Only REACHABLE and VISITED are cleared and other flags such as USED survive, so a
			// mask of 0x13 becomes 0x10.
			mask &= ~(REACHABLE | VISITED);
		}

		/// <summary> Check if a marked with argument ADDITION flags  AptObject.</summary>
		
		public virtual bool areBitsSet(int bits)
		{
			// All requested bits must be present: with a mask of 0x1, areBitsSet(0x3) is false
			// while areBitsSet(0x1) is true.
			return (mask & bits) == bits;
		}

		public virtual AptDeclaration getTopScope()
		{
			// Unlike the other upward walks this one starts at the node itself, so a top-scope
			// declaration returns itself.
			for (AptObject currentNode = this; currentNode != null; currentNode = currentNode.getParent())
			{
				if (currentNode is AptDeclaration)
				{
					AptDeclaration declaration = (AptDeclaration) currentNode;
					if (declaration.isTopScope())
						return declaration;
				}
			}
			return null;
		}

		/// <summary> This function compares two AptObjects for equality
		/// 
		/// </summary>
		/// <param name="o">The AptObject to compare this AptObject to.
		///           Usually it is  the root of AptTree.
		/// </param>
		/// <returns> true if this and o are the same.
		/// </returns>
		public override bool Equals(System.Object o)
		{
			if (o is AptObject)
			{
				AptObject other = (AptObject) o;
				// Equality is structural: parent, mask and underlying object are ignored, and once
				// the kinds and child counts match, children are compared pairwise in order.
				if (this.kind == other.getKind())
				{
					AptObject[] children = getChildren();
					AptObject[] otherChildren = other.getChildren();
					if (children.Length == otherChildren.Length)
					{
						for (int i = 0; i < children.Length; i++)
							if (!children[i].Equals(otherChildren[i]))
								return false;
						
						// all children are equal
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary> Compute children's hashCode ignoring null children.</summary>
		[com.ms.vjsharp.cor.JavaFlags(40)]
		public class ChildrenHashCode : AptVisitor
		{
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public int hashCode = 0;
			
			public override void  visit(AptObject o)
			{
				if (o != null)
					hashCode ^= ((System.Object) o is System.String)?StringImpl.hashCode((System.String)(System.Object) o):ObjectImpl.hashCode(o);
			}
		}

		public override int GetHashCode()
		{
			ChildrenHashCode swa = new ChildrenHashCode();
			visitChildren(swa);
			// XOR makes the hash independent of child order, and two children with the same hash
			// cancel each other out, since h ^ h is 0.
			return kind ^ swa.hashCode;
		}
		
		#region Setters
		
		/// <summary> Get the underlying compiler object for internal compiler use.
		/// WARNING: use this at your own risk as compiler interface may change
		/// any time.
		/// </summary>
		/// <returns> internal compiler object.
		/// </returns>
		public virtual System.Object getUnderlyingObject()
		{
			return ast;
		}
		
		/// <summary> Set the underlying compiler object for internal compiler use.
		/// WARNING: use this at your own risk as compiler interface may change
		/// any time.
		/// </summary>
		/// <param name="ast">internal compiler object.
		/// </param>
		public virtual void  setUnderlyingObject(System.Object ast)
		{
			this.ast = ast;
		}
		
		/// <summary> This function checks if this apt object has "real" source code location.
		/// By "real" we mean location in the original AST (not an internal one)
		///
		/// </summary>
		/// <returns> true if this apt is based on source code for sure
		/// </returns>
		public virtual bool hasSources()
		{
			AptPosition pos = this.getPosition();
			// A null position counts as having no sources.
			return pos != null && pos.isSourcePosition();
		}
		
		public virtual void setParent(AptObject parent)
		{
			// Only the first non-null parent is kept, so later calls, including repeated buildTree
			// passes, leave it unchanged.
			if (this.parent == null)
				this.parent = parent;
		}

		/// <summary>
		/// Gets the original kind of this object, or -1 if no translation is required.
		/// </summary>
		/// <since>4.7</since>
		public virtual int getTranslatedKind()
		{
			return originalKind;
		}
		#endregion Setters
		
		#region Object Overrides
		
		/// <summary> Default copy function
		/// 
		/// </summary>
		/// <returns> A copy of this AST object.
		/// </returns>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual new System.Object MemberwiseClone()
		{
			// The result of the J# clone call is discarded, and the returned object is the shallow
			// memberwise copy, which shares its children and parent link with this node.
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <summary> Gets a string representation of this object.
		/// </summary>
		/// <returns> A String representation.
		/// </returns>
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		#endregion Object Overrides

		public virtual int getKind()
		{
			return kind;
		}

		public virtual AptObject getParent()
		{
			return parent;
		}
	}
}
