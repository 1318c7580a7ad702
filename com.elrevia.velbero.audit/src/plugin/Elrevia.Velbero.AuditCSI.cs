using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.project;
using com.elrevia.velbero.util;
using com.ms.vjsharp.io;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;

namespace com.elrevia.velbero.audit.plugin
{
///<remarks>
/// <p>The CSI-CMI Class Should be an Interface rule reports on abstract classes
/// with only abstract methods and static fields.</p>
///</remarks>
public class CSI
 //extends 
	: AuditRule
{
	const int ABSTRACT_FLAGS = 2048;
	const int STATIC_FIELD_FLAGS = 49;

	///<exclude/>
	public override void visitClass(AptClass type)
	{
		// Only abstract, non-interface classes are candidates.
		if (!type.isInterface() && type.isAbstract())
		{
			SafeArrayList methods = new SafeArrayList();
			AptMethod[] meths = type.getAllMethods();
			int i;
			// Methods inherited from the root Object class are excluded so they do not stop a
			// class from qualifying.
			for (i = 0; i < meths.Length; i++)
				if (!meths[i].getDeclaringClass().isObject())
					methods.add(meths[i]);
			// Both the flag test on the methods and the flag test on the fields must pass before
			// the class is reported.
			if (ACD.containsDeclaration((AptMethod[]) methods.toArray(new AptMethod[methods.size()]),
				ABSTRACT_FLAGS, true) &&
				ACD.containsDeclaration(type.getAllFields(), STATIC_FIELD_FLAGS, true))
			message(type, "AuditCSI.1", new Object[] { type });
		}
	}

	///<exclude/>
	public CSI()
		: base(4)
	{
	}
}

}
