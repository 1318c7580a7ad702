/*
 * Reports overloads that are not declared next to each other in their class.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class PMSNT:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public PMSNT()
			: base(4)
		{
		}

		public override void visitClass(AptClass type)
		{
			AptMethod[] methods = type.getMethods();
			bool[] methodsAlreadyProcessedList = new bool[methods.Length];
			// For each ungrouped method, later methods are scanned and every one with the same
			// name is marked as grouped. Once a different name has been seen, the next same-name
			// method is reported, once per group. Example: f, g, f reports the second f.
			for (int i = 0; i < methods.Length; i++)
			{
				if (methodsAlreadyProcessedList[i])
					continue;
				System.String methodName = methods[i].getName();
				bool found = true;
				bool reported = true;
				for (int j = i + 1; j < methods.Length; j++)
						if (!methodsAlreadyProcessedList[j] && com.ms.vjsharp.lang.StringImpl.equals(methods[j].getName(), methodName))
						{
							if (!found)
							{
								if (reported)
								{
									message(methods[j], "AuditPMSNT.1", new AptObject[]{methods[j]});
									reported = false;
								}
							}
							methodsAlreadyProcessedList[j] = true;
						}
						else
							found = false;
			}
		}
	}
}
