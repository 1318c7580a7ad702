/*
 * Converts source-model classes into the APT model and serves their members, method bodies, line
 * numbers and source text on demand. convertClass caches each result in objMap so a class is built
 * once, records in subclassMap which classes inherit from each base, and attaches a ClassMembers
 * that converts nested types and members only when getDeclarations is called.
 * AssignMap.getMethodBody converts a method's code block once, links it under the method and
 * builds its tree. SciPosition maps offsets to lines through a per-file table of line starts
 * shared by all instances and guarded by a lock.
 */
using System;

namespace com.elrevia.velbero.converter
{
public partial class SciToApt
{
	/// <summary>
	/// Converts SciClass into AptClass. Enums go to the enum converter. The base class and the
	/// implemented interfaces become class references, and each referenced class learns of this one
	/// as a possible subclass; the members are converted when first asked for.
	/// </summary>
	public virtual com.elrevia.velbero.apt.AptClass convertClass(com.tormera.openapi.sci.SciClass sciClass)
	{
		// A null class gives null rather than failing.
		if (sciClass == null)
		{
			return null;
		}
		// The cache is checked first, so a class reached more than once yields the same AptClass.
		com.elrevia.velbero.apt.AptClass aptClass = (com.elrevia.velbero.apt.AptClass)this.objMap[sciClass];
		if (aptClass != null)
		{
			return aptClass;
		}
		// Enums are handed to convertDeclaration and never reach the kind switch below.
		if (sciClass.getKind() == com.tormera.openapi.sci.SciElement_Kind.ENUM)
		{
			return convertDeclaration(sciClass);
		}
		int kind;
		// Any kind other than struct or interface, class included, becomes a class declaration.
		switch (sciClass.getKind())
		{
			case com.tormera.openapi.sci.SciElement_Kind.STRUCT:
				kind = com.elrevia.velbero.apt.AptObject.STRUCT_DECLARATION;
				break;
			case com.tormera.openapi.sci.SciElement_Kind.INTERFACE:
				kind = com.elrevia.velbero.apt.AptObject.INTERFACE_DECLARATION;
				break;
			default:
				kind = com.elrevia.velbero.apt.AptObject.CLASS_DECLARATION;
				break;
		}
		SciClassReference superclass = null;
		System.Collections.ArrayList bases = new System.Collections.ArrayList();
		com.tormera.openapi.sci.@enum.SciInheritanceEnumeration inheritances = sciClass.inheritances();
		// Inheritances whose referenced element is not a SciClass are skipped entirely: no
		// subclass entry and no base.
		while (inheritances.hasMoreElements())
		{
			com.tormera.openapi.sci.SciClass super = ((com.tormera.openapi.sci.SciReference)inheritances.nextSciInheritance()).getReferencedElement() as com.tormera.openapi.sci.SciClass;
			if (super == null)
			{
				continue;
			}
			// subclassMap maps a base to the set of classes inheriting from it; the set is created
			// on first use, and being a set it keeps one entry when a class is added twice.
			java.util.HashSet candidates = (java.util.HashSet)this.subclassMap[super];
			if (candidates == null)
			{
				candidates = new java.util.HashSet();
				this.subclassMap[super] = candidates;
			}
			candidates.add(sciClass);
			// Only the first class-kind base becomes the superclass, and interfaces never get one.
			// For example, a class inheriting an interface and then a class gets that class as
			// superclass, while both still go into bases as separate references.
			if (superclass == null && kind != com.elrevia.velbero.apt.AptObject.INTERFACE_DECLARATION && super.getKind() == com.tormera.openapi.sci.SciElement_Kind.CLASS)
			{
				superclass = new SciClassReference(this, super);
			}
			bases.Add(new SciClassReference(this, super));
		}
		// The bases array holds every class base, the superclass included.
		com.elrevia.velbero.@internal.apt.AptClassImpl result = new com.elrevia.velbero.@internal.apt.AptClassImpl(scia, kind, sciClass, getAptAttributes(sciClass), getAptModifiers(sciClass), superclass, (com.elrevia.velbero.@internal.apt.AptClassReference[])bases.ToArray(typeof(com.elrevia.velbero.@internal.apt.AptClassReference)));
		// Cached under the source class, so later calls with the same class return this object.
		this.objMap[sciClass] = result;
		// Nothing is converted here; ClassMembers converts the members only when getDeclarations
		// is called.
		result.setMembers(new ClassMembers(this, sciClass));
		return result;
	}

	/// <summary> The built-in types of Java by their names. </summary>
	private static System.Collections.Hashtable javaTypes()
	{
		// A new table is built on each call; keys are the Java keyword names.
		System.Collections.Hashtable types = new System.Collections.Hashtable();
		types["byte"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Byte;
		types["short"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Short;
		types["char"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Char;
		types["int"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Int;
		types["long"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Long;
		types["float"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Float;
		types["double"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Double;
		types["boolean"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean;
		types["void"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Void;
		return types;
	}

	/// <summary> The built-in types of C# by their CLR names, which the source model gives. </summary>
	private static System.Collections.Hashtable csharpTypes()
	{
		System.Collections.Hashtable types = new System.Collections.Hashtable();
		// The signed System.SByte maps to Byte and the unsigned System.Byte to UByte.
		types["System.SByte"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Byte;
		types["System.Byte"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.UByte;
		types["System.Int16"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Short;
		types["System.UInt16"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.UShort;
		types["System.Char"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Char;
		types["System.Int32"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Int;
		types["System.UInt32"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.UInt;
		types["System.Int64"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Long;
		types["System.UInt64"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.ULong;
		types["System.Single"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Float;
		types["System.Double"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Double;
		types["System.Boolean"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Boolean;
		types["System.Decimal"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Decimal;
		types["System.Void"] = com.elrevia.velbero.@internal.apt.AptTypeImpl.Void;
		return types;
	}

	/// <summary>
	/// Adds the converted top-level types of the file, in source order.
	/// </summary>
	private void addDeclarations(com.tormera.openapi.sci.SciFile sciFile, System.Collections.ArrayList decList)
	{
		// Classes for which convertDeclaration returns null are left out.
		com.tormera.openapi.sci.@enum.SciClassEnumeration classes = sciFile.classes();
		while (classes.hasMoreElements())
		{
			com.elrevia.velbero.apt.AptDeclaration decl = convertDeclaration((com.tormera.openapi.sci.SciObject)classes.nextSciClass());
			if (decl != null)
			{
				decList.Add(decl);
			}
		}
	}

	/// <summary>
	/// The members of a class: its nested types and every declared element the converter knows.
	/// </summary>
	private class ClassMembers : com.elrevia.velbero.@internal.apt.AptMembersReference
	{
		private SciToApt converter;
		private com.tormera.openapi.sci.SciClass sciClass;

		public ClassMembers(SciToApt converter, com.tormera.openapi.sci.SciClass sciClass)
		{
			this.converter = converter;
			this.sciClass = sciClass;
		}

		/// <summary>
		/// Nested types come first, then the other members; the list is rebuilt by converting again
		/// on every call.
		/// </summary>
		public virtual com.elrevia.velbero.apt.AptDeclaration[] getDeclarations()
		{
			System.Collections.ArrayList members = new System.Collections.ArrayList();
			com.tormera.openapi.sci.@enum.SciClassEnumeration classes = sciClass.classes();
			while (classes.hasMoreElements())
			{
				com.elrevia.velbero.apt.AptDeclaration decl = converter.convertDeclaration((com.tormera.openapi.sci.SciObject)classes.nextSciClass());
				if (decl != null)
				{
					members.Add(decl);
				}
			}
			// Nested classes are skipped in this loop since the loop above already added them.
			com.tormera.openapi.sci.@enum.SciElementEnumeration elements = sciClass.members();
			while (elements.hasMoreElements())
			{
				com.tormera.openapi.sci.SciElement element = elements.nextSciElement();
				// A member that a class of the sources does not spell out (a default constructor) is none of its own.
				if (element is com.tormera.openapi.sci.SciClass || (element.getPositions() == null && sciClass.getPositions() != null))
				{
					continue;
				}
				com.elrevia.velbero.apt.AptDeclaration decl = converter.convertDeclaration((com.tormera.openapi.sci.SciObject)element);
				// Contains keeps a declaration from appearing twice in the list.
				if (decl != null && !members.Contains(decl))
				{
					members.Add(decl);
				}
			}
			return (com.elrevia.velbero.apt.AptDeclaration[])members.ToArray(typeof(com.elrevia.velbero.apt.AptDeclaration));
		}
	}

	private partial class AssignMap
	{
		/// <summary>
		/// Converts the code block of the method's source element (function, accessor or
		/// initializer) once and keeps it, so every pass sees the same tree; null when it has none.
		/// </summary>
		public virtual com.elrevia.velbero.apt.AptCompoundStatement getMethodBody(com.elrevia.velbero.@internal.apt.AptMethodImpl method)
		{
			// ContainsKey rather than a null check, so a method whose body is null is cached too
			// and not looked up again.
			if (assignMap.ContainsKey(method))
				return (com.elrevia.velbero.apt.AptCompoundStatement)assignMap[method];
			object sci = method.getUnderlyingObject();
			com.tormera.openapi.sci.SciCodeBlock block = null;
			// Only functions, accessors and initializers have a block; any other source object
			// gives a null body.
			if (sci is com.tormera.openapi.sci.SciFunction)
				block = ((com.tormera.openapi.sci.SciFunction)sci).getCodeBlock();
			else if (sci is com.tormera.openapi.sci.SciAccessor)
				block = ((com.tormera.openapi.sci.SciAccessor)sci).getCodeBlock();
			else if (sci is com.tormera.openapi.sci.SciInitializer)
				block = ((com.tormera.openapi.sci.SciInitializer)sci).getCodeBlock();
			com.elrevia.velbero.apt.AptCompoundStatement body = block == null ? null : converter.convertCodeBlock(block);
			// Only an AptObjectImpl body is linked; its parent is set to the method before
			// buildTree runs.
			if (body is com.elrevia.velbero.@internal.apt.AptObjectImpl)
			{
				((com.elrevia.velbero.@internal.apt.AptObjectImpl)body).setParent(method);
				((com.elrevia.velbero.@internal.apt.AptObjectImpl)body).buildTree();
			}
			assignMap[method] = body;
			return body;
		}
	}

	private partial class SciPosition
	{
		/// <summary>
		/// Shared by every SciPosition: maps a file path to the offsets at which its lines start,
		/// read once per path.
		/// </summary>
		private static readonly System.Collections.Hashtable lineStarts = new System.Collections.Hashtable();

		/// <summary>
		/// The 1-based line of the offset in the position's file; 0 when the file cannot be read.
		/// </summary>
		private int offsetToLine(int offset)
		{
			// A position without a path has no line and gives 0.
			if (path == null)
			{
				return 0;
			}
			int[] starts;
			lock (lineStarts)
			{
				starts = (int[])lineStarts[path];
				if (starts == null)
				{
					// A missing file is not cached, so a file created later is read on a later
					// call.
					if (!System.IO.File.Exists(path))
					{
						return 0;
					}
					// Reading and scanning happen inside the lock, so two threads never build the
					// table for one path at the same time.
					string text = System.IO.File.ReadAllText(path);
					System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
					list.Add(0);
					for (int i = 0; i < text.Length; i++)
					{
						if (text[i] == '\n')
							list.Add(i + 1);
					}
					starts = list.ToArray();
					lineStarts[path] = starts;
				}
			}
			int line = Array.BinarySearch(starts, offset);
			return line >= 0 ? line + 1 : ~line;
		}

		public virtual com.elrevia.velbero.apt.AptMethod getDeclaringMethod()
		{
			// Walks up from the position's scope through the parents and returns the nearest
			// enclosing method, or null when there is none.
			for (com.elrevia.velbero.apt.AptObject o = scope; o != null; o = o.getParent())
			{
				if (o is com.elrevia.velbero.apt.AptMethod)
					return (com.elrevia.velbero.apt.AptMethod)o;
			}
			return null;
		}

		public virtual com.elrevia.velbero.apt.AptClass getDeclaringClass()
		{
			// The same walk, stopping at the nearest enclosing class.
			for (com.elrevia.velbero.apt.AptObject o = scope; o != null; o = o.getParent())
			{
				if (o is com.elrevia.velbero.apt.AptClass)
					return (com.elrevia.velbero.apt.AptClass)o;
			}
			return null;
		}
	}
	public partial class SciSourceAccessor
	{
		public virtual string getText(com.elrevia.velbero.@internal.apt.AptObjectImpl obj)
		{
			// An object not backed by a SciObject has no text and gives null.
			com.tormera.openapi.sci.SciObject sciObj = obj.getUnderlyingObject() as com.tormera.openapi.sci.SciObject;
			return sciObj == null ? null : sciObj.getText();
		}

		/// <summary> The comment of the declaration the position lies in. </summary>
		public virtual com.elrevia.velbero.apt.AptComment getComment(com.elrevia.velbero.apt.AptPosition pos, bool before)
		{
			// A scope that is not an AptObjectImpl gives null; otherwise the scope's own overload
			// is asked with the same before flag.
			com.elrevia.velbero.@internal.apt.AptObjectImpl scope = pos.getScope() as com.elrevia.velbero.@internal.apt.AptObjectImpl;
			return scope == null ? null : getComment(scope, before);
		}

		/// <summary> The comments of the file, in text order. </summary>
		public virtual com.elrevia.velbero.apt.AptComment[] getAllComments(com.elrevia.velbero.apt.AptCompilationUnit unit)
		{
			System.Collections.Generic.List<com.elrevia.velbero.apt.AptComment> list = new System.Collections.Generic.List<com.elrevia.velbero.apt.AptComment>();
			com.tormera.openapi.sci.SciFile file = unit.getUnderlyingObject() as com.tormera.openapi.sci.SciFile;
			// A unit not backed by a SciFile leaves the loop at once and yields an empty array.
			for (com.tormera.openapi.sci.@enum.SciObjectEnumeration e = file == null ? null : file.comments(); e != null && e.hasMoreElements(); )
			{
				com.tormera.openapi.sci.SciComment comment = (com.tormera.openapi.sci.SciComment)e.nextSciObject();
				// Each comment's text is read once here and kept in the AptCommentImpl.
				list.Add(new com.elrevia.velbero.@internal.apt.AptCommentImpl(this, comment, comment.getText()));
			}
			return list.ToArray();
		}

		public virtual bool isObjectType(com.elrevia.velbero.apt.AptObject type)
		{
			// Both the C# and the Java root type names are accepted.
			string name = typeName(type);
			return name == "System.Object" || name == "java.lang.Object";
		}

		public virtual bool isStringType(com.elrevia.velbero.apt.AptObject type)
		{
			string name = typeName(type);
			return name == "System.String" || name == "java.lang.String";
		}

		private static string typeName(com.elrevia.velbero.apt.AptObject type)
		{
			// Canonical text for a SciType, qualified name for a SciElement; anything else gives
			// null, which matches none of the names compared against.
			object sci = type.getUnderlyingObject();
			if (sci is com.tormera.openapi.sci.SciType)
				return ((com.tormera.openapi.sci.SciType)sci).getCanonicalText();
			if (sci is com.tormera.openapi.sci.SciElement)
				return ((com.tormera.openapi.sci.SciElement)sci).getQualifiedName();
			return null;
		}

		/// <summary>
		/// Positions and comments are asked of the source model when read, once the tree's parents
		/// are set, so that a position finds its scope.
		/// </summary>
		public virtual bool needCache()
		{
			return false;
		}
	}
}
}
