/*
 * Models a package whose members are resolved from declaration references the first time they are
 * requested. The class list is built from those members by taking classes directly and expanding
 * compilation units into their classes. Both lookups search these arrays linearly by name.
 */
using System;
using java.lang;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptPackage;")]
	public class AptPackageImpl : AptDeclarationImpl, AptPackage
	{
		private AptClass[] classes = null;
		private AptDeclarationReference[] memberRefs = null;

		private AptDeclaration[] members = null;
		private bool sourcePackage = false;
		public AptPackageImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, bool sourcePackage) : base(sourceAccessor, kind, ast, attributes, new AptModifier[0])
		{
			this.sourcePackage = sourcePackage;
		}
		public AptPackageImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptDeclarationReference[] memberRefs, bool sourcePackage) : this(sourceAccessor, kind, ast, attributes, sourcePackage)
		{
			this.memberRefs = memberRefs;
		}

		public virtual bool isDefaultPackage()
		{
			// A package counts as the default one when its qualified name has length zero.
			return getQualifiedName().Length == 0;
		}

		public virtual AptDeclaration[] getMembers()
		{
			if (members == null)
			{
				// Resolution runs once and the references are dropped afterwards, so later calls
				// return the stored array.
				setMembers(resolveDeclarationReferences(memberRefs));
				memberRefs = null;
			}
			return members;
		}

		public virtual AptDeclaration findMember(System.String name)
		{
			AptDeclaration[] members = getMembers();
			for (int i = 0; i < members.Length; i++)
			{
				// Names compare case-sensitively, and the first match wins when several members
				// share a name.
				if (name.Equals(members[i].getName()))
				{
					return members[i];
				}
			}
			return null;
		}

		public virtual AptClass[] getClasses()
		{
			// The class list is computed once and recomputed after setMembers receives new references.
			if (classes == null)
			{
				AptDeclaration[] members = getMembers();
				SafeArrayList classvec = new SafeArrayList();
				for (int i = 0; i < members.Length; i++)
				{
					if (members[i] is AptClass)
					{
						classvec.add(members[i]);
					}
					else if (members[i] is AptCompilationUnit)
					{
						AptClass[] unitClasses = ((AptCompilationUnit) members[i]).getClasses();
						for (int k = 0; k < unitClasses.Length; k++)
						{
							classvec.add(unitClasses[k]);
						}
					}
				}
				classes = (AptClass[]) classvec.toArray(new AptClass[classvec.size()]);
			}
			return classes;
		}

		public virtual AptClass findClass(System.String name)
		{
			AptClass[] classes = getClasses();
			for (int i = 0; i < classes.Length; i++)
			{
				if (name.Equals(classes[i].getName()))
				{
					return classes[i];
				}
			}
			return null;
		}

		public override void  visit(AptVisitor visitor)
		{
			visitor.visitPackage(this);
		}

		public override void  analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzePackage(this);
		}

		public override void  visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			// Visiting children forces member resolution, so tree building resolves the package's
			// references.
			visitor.visitDeclarations(getMembers());
		}

		public virtual void  setMembers(AptDeclarationReference[] memberRefs)
		{
			this.memberRefs = memberRefs;
			// Clearing members makes the next getMembers call resolve the new references.
			this.members = null;
			this.classes = null;
		}

		public virtual void  setMembers(AptDeclaration[] members)
		{
			this.members = members;
			this.classes = null;
		}
		public override bool hasSources()
		{
			return sourcePackage;
		}
	}
}
