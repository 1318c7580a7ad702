/*
 * Checks that classes, fields and methods carry documentation comments, and that method comments
 * carry the expected tags. setParameters reads a visibility mode for each element kind and
 * switches for each tag. visitClass checks the class, its fields and its methods. checkMethodTags
 * and checkTag check the @return, @param, @throws, @author and @version tags. check turns a mode
 * into a visibility filter, deciding both which elements are checked and which tags are required.
 */
using System;
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	
	/// <summary> PJDC: Java doc for classes,fields and methods is used<p>
	/// 
	/// <p> 
	/// Java doc for the matching class, method or attribute does not exist; but the code entry element should have one of following properties: 
	/// Public, package or restricted > Protected, public 
	/// </p> 
	/// <p> 
	/// Java doc exists, but not all corresponding parameters values (@param), exceptions (@throws), return(@Return) or author
	/// (@author) are documented; Only Public, package or restricted > Protected, public items must match
	/// </p> 
	/// 
	/// </summary>
	public class PJDC:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		private int checkClass;
		private int checkAuthor;
		private int checkVersion;
		private int checkAttribute;
		private int checkOperation;
		private bool checkParam;
		private bool orderedParam;
		private bool checkThrows;
		private bool orderedThrows;
		private bool checkReturn;
		private bool processNestedAuthor;
		private bool processNestedVersion;

		public PJDC() : base(4)
		{
		}
		
		public override void setParameters(IParameterRegistry registry)
		{
PJDC this_Renamed = this;
			this.checkClass = this_Renamed.readMode(registry, "classes");
			this.checkAuthor = this_Renamed.readMode(registry, "@author");
			this.checkVersion = this_Renamed.readMode(registry, "@version");
			this.checkAttribute = this_Renamed.readMode(registry, "fields");
			this.checkOperation = this_Renamed.readMode(registry, "methods");
			this.checkParam = registry.getBooleanValue("@param", true);
			this.orderedParam = registry.getBooleanValue("ordered_param", true);
			this.checkThrows = registry.getBooleanValue("@throws", true);
			this.orderedThrows = registry.getBooleanValue("ordered_throws", true);
			this.checkReturn = registry.getBooleanValue("@return", true);
			this.processNestedAuthor = registry.getBooleanValue("processNestedAuthor", false);
			this.processNestedVersion = registry.getBooleanValue("processNestedVersion", false);
		}
		
		/// <summary>
		/// Returns the enum parameter's ordinal, or 0 when it is absent. Mode 0 selects every
		/// element.
		/// </summary>
		private int readMode(IParameterRegistry registry, System.String id)
		{
			IEnumParameter paramId = (IEnumParameter) registry.getParameter(id, 4);
			if (paramId != null)
				return paramId.getOrdinalValue();
			else
				return 0;
		}

		public override void  visitClass(AptClass cls)
		{
PJDC this_Renamed = this;
			// A class rejected by its mode, or one that is anonymous or local, ends the visit, so
			// its fields and methods go unchecked too. A selected class without a comment still
			// has its fields and methods checked.
			if (!this_Renamed.check(cls, checkClass))
				return ;
			if (this_Renamed.isInvisible(cls))
				return ;
			AptComment comment = cls.getComment(true);
			if (comment == null || !comment.isDocumentation())
				message(cls, "AuditPJDC.1", null);
			else
			{
				// Author and version tags are required on top-level classes, whose parent is a
				// package. A class nested in another class needs them only when the matching
				// processNested switch is set.
				if (((AptObject) cls).getParent() is AptPackage || (((AptObject) cls).getParent() is AptClass && processNestedAuthor))
					this_Renamed.checkTag(cls, comment, "@author", 4, checkAuthor);
				if (((AptObject) cls).getParent() is AptPackage || (((AptObject) cls).getParent() is AptClass && processNestedVersion))
					this_Renamed.checkTag(cls, comment, "@version", 5, checkVersion);
			}
			AptVariable[] fields = cls.getFields();
			int i;
			for (i = 0; i < fields.Length; i++)
				if (this_Renamed.check(fields[i], checkAttribute))
				{
					comment = fields[i].getComment(true);
					if (comment == null || !comment.isDocumentation())
						message(fields[i], "AuditPJDC.1", null);
				}
			AptMethod[] methods = cls.getExecutableFragments();
			for (int j = 0; j < methods.Length; j++)
			{
				if (methods[j].isInitializer())
					continue;
				if (this_Renamed.check(methods[j], checkOperation))
				{
					comment = methods[j].getComment(true);
					if (comment == null || !comment.isDocumentation())
						message(methods[j], "AuditPJDC.1", null);
					else
						this_Renamed.checkMethodTags(methods[j], comment);
				}
			}
		}
		
		/// <summary>
		/// Walks outward through the declaring classes, so any class nested inside an anonymous or
		/// local class is skipped as well.
		/// </summary>
		private bool isInvisible(AptClass cls)
		{
			while (cls != null)
			{
				// anonymous classes and local classes are not allowed to have java comments
				if (cls.isAnonymous() || cls.isLocal())
					return true;
				cls = cls.getDeclaringClass();
			}
			return false;
		}
		
		private void  checkMethodTags(AptMethod method, AptComment comment)
		{
PJDC this_Renamed = this;
			AptCommentTag[] tags = comment.getTags();
			// Passing mode 0 requires @return for every method whose return type kind is not 401,
			// whatever the method's visibility.
			if (checkReturn && ((AptObject) method.getReturnType()).getKind() != AptObject.VOID_TYPE)
				this_Renamed.checkTag(method, comment, "@return", 1, 0);
			if (checkParam)
			{
				// position holds the index of the last matched kind-3 tag. For parameters (a, b)
				// documented as b then a, a matches index 1 and then b matches index 0, so
				// AuditPJDC.2 is reported once. The first undocumented parameter reports
				// AuditPJDC.3 and ends the scan.
				int position = -1;
				bool orderedScan = orderedParam;
				AptVariable[] parameters = method.getParameters();
				for (int j = 0; j < parameters.Length; j++)
				{
					bool documented = false;
					int index = 0;
					for (; index < tags.Length; index++)
					{
						if (tags[index].getKind() == AptCommentTag.PARAM && com.ms.vjsharp.lang.StringImpl.startsWith(tags[index].getValue(), parameters[j].getName()))
						{
							if (orderedScan && position > index)
							{
								orderedScan = false;
								message(tags[index].getPosition(), "AuditPJDC.2", null);
							}
							position = index;
							documented = true;
							break;
						}
					}
					if (!documented)
					{
						message(comment, "AuditPJDC.3", new AptObject[]{parameters[j]});
						break;
					}
				}
			}
			if (checkThrows)
			{
				// Look for redundant, duplicate or documented throws clauses
				int position = - 1;
				bool orderedScan = orderedThrows;
				AptClass[] exceptions = method.getExceptions();
				for (int j = 0; j < tags.Length; j++)
				{
					if (tags[j].getKind() != AptCommentTag.THROWS)
						continue;
					if (orderedScan && position >= 0 && com.ms.vjsharp.lang.StringImpl.compareTo(tags[position].getValue(), tags[j].getValue()) > 0)
					{
						orderedScan = false;
						message(tags[j].getPosition(), "AuditPJDC.4", null);
					}
					position = j;
					// Only the first word of the tag value is used as the exception name. A tag
					// with an empty value still took part in the order check before it is skipped.
					StringTokenizer it = new StringTokenizer(tags[j].getValue());
					System.String exceptionName;
					if (it.hasMoreTokens())
						exceptionName = it.nextToken();
					else
						continue;
					// search for corresponding exception in the list
					for (int k = 0; k < exceptions.Length; k++)
					{
						if (exceptions[k] == null)
							continue;
						if (com.ms.vjsharp.lang.StringImpl.equals(exceptions[k].getQualifiedName(), exceptionName))
						{
							// remove first occurrance in list
							exceptions[k] = null;
							break;
						}
						// It may be a name with an implicit package
						AptClass ecl = exceptions[k];
						// A simple name matches only an exception in the method's package or in
						// java.lang. Example: @throws IOException for a declared
						// java.io.IOException from another package matches neither test, so
						// AuditPJDC.5 is reported for that exception.
						AptPackage pkg = ecl.getPackage();
						if (pkg == method.getPackage() || com.ms.vjsharp.lang.StringImpl.equals(pkg.getQualifiedName(), "java.lang"))
							if (com.ms.vjsharp.lang.StringImpl.equals(ecl.getName(), exceptionName))
							{
								exceptions[k] = null;
								break;
							}
					}
				}
				// Check if all exceptions thrown are documented
				for (int j = 0; j < exceptions.Length; j++)
					if (exceptions[j] != null)
						message(comment, "AuditPJDC.5", new AptObject[]{exceptions[j]});
			}
		}
		
		private void  checkTag(AptDeclaration decl, AptComment comment, System.String key, int kind, int mode)
		{
PJDC this_Renamed = this;
			// Returns when the declaration falls outside mode, or when any tag of the given kind
			// is present; the tag's value is not read. Otherwise AuditPJDC.6 is reported with the
			// key.
			if (!this_Renamed.check(decl, mode))
				return ;
			AptCommentTag[] tags = comment.getTags();
			for (int i = 0; i < tags.Length; i++)            
                if (tags[i].getKind() == kind)
                    return;
			this_Renamed.message(comment, "AuditPJDC.6", new object[]{key});
		}
		
		private bool check(AptDeclaration decl, int mode)
		{
			bool b = true;
			switch (mode)
			{
				
				case 0: 
					return true;
				
				case 1: 
					// b is true, so the XOR gives the negation of isPrivate.
					return (decl.isPrivate()^b);
				
				case 2: 
					return decl.isPublic() | decl.isProtected();
				
				case 3: 
					return decl.isPublic();
				
				default: 
					return false;
				
			}
		}
	}
}
