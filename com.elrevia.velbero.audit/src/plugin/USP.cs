/*
 * Flags utility-style classes: non-final, non-abstract classes with no superclass or only Object
 * as superclass, whose members are all static. A static method or static property whose type is
 * the class itself is treated as a singleton accessor and is not counted. Once a class qualifies,
 * AuditUSP.1 is raised if it has mutable static fields, AuditUSP.2 if it declares no instance
 * constructor, and AuditUSP.3 for each non-private instance constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
public class USP : AuditRuleImpl
{
	public USP()
		: base(DECLARATION_GRP)
	{
	}

	public override void visitClass(AptClass type)
	{
		AptClass[] superClass = type.getSuperClass();
		AptClass superCls = superClass.Length > 0 ? superClass[0] : null;
		if (superCls == null || superCls.isObject())
			if (!type.isFinal() && !type.isInterface() 
				&& ! type.isAbstract())
			{
				int numStaticNotFinalFields = 0;
				int numNotStaticFields = 0;
				AptVariable[] fields = type.getFields();
				for (int i = 0; i < fields.Length; i ++)
				{
					// The else branch also counts static final fields, so any constant field keeps
					// the class from being reported.
					if (fields[i].isStatic() && ! fields[i].isFinal())
						numStaticNotFinalFields ++;
					else
						numNotStaticFields ++;
				}
				int numStaticNotSingleMethods 	= 0;
				int numNotStaticMethods 	= 0;
				AptMethod[] methods = type.getMethods();
				for (int i = 0; i < methods.Length; i ++)
				{
					if (methods[i].isStatic())
					{
						if (!(type.Equals(methods[i].
							getReturnType().getReferencedClass())))
							numStaticNotSingleMethods ++;
					}
					else
					{
						numNotStaticMethods ++;
					}
				}
				AptProperty[] properties = type.getProperties();
				for (int i = 0; i < properties.Length; i ++)
				{
					if (properties[i].isStatic())
					{
						if (!(type.Equals(properties[i].getType().getReferencedClass())))
							numStaticNotSingleMethods ++;
					}
					else
					{
						numNotStaticMethods ++;
					}
				}
				
				// For example, two static helper methods, no fields and one public constructor
				// give counts 2, 0 and 0, so the class qualifies and AuditUSP.3 is raised on that
				// constructor.
				if (numStaticNotSingleMethods > 0 && numNotStaticFields <= 0
					&& numNotStaticMethods <= 0)
				{
                    if (numStaticNotFinalFields > 0) {
						message(type, "AuditUSP.1", null);
					}
					AptMethod[] constructors = type.getConstructors();
					int numNotStaticConstructors = 0;
					for (int i = 0; i < constructors.Length; i++)
					{
						if (! constructors[i].isStatic()) 
							numNotStaticConstructors ++;
					}
					if (numNotStaticConstructors == 0)
					{
						// Modules are exempt from the
						// missing-constructor message.
						if (type.getKind() != AptObject.MODULE_DECLARATION)
							message(type, "AuditUSP.2", new object[] {type});
					}
					for (int i = 0; i < constructors.Length; i++)
					{
						if (!constructors[i].isPrivate() 
							&& ! constructors[i].isStatic())
							message(constructors[i], "AuditUSP.3", new object[] {type});
					}
				}
			}
	}
}
}
