/*
 * Reports enum constants whose values are mostly consecutive but contain duplicates or gaps, and
 * offers an autofix that renumbers them. Work happens only when the first constant of an enum with
 * at least MinElements constants is visited, so each enum is handled once. A first pass counts
 * duplicates and gaps between neighbours. When the gaps stay within MaxViolationsPercent, a second
 * pass attaches a sub-message to each offending constant, and the fix rewrites every initializer
 * after the first.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{

	public class MIED : AuditRule
	{
		private int minElements;
		private int maxViolations;
		private int maxGap;
		private bool duplicatesOnly;
		
		public MIED()
			: base(4)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		/// <summary>
		/// Defaults of 10, 20 percent, 100 and false apply when the registry holds no value.
		/// </summary>
		public override void  setParameters(IParameterRegistry registry)
		{
			minElements = (int) registry.getIntegerValue("MinElements", 10);
			maxViolations = (int) registry.getIntegerValue("MaxViolationsPercent", 20);
			maxGap = (int) registry.getIntegerValue("MaxGap", 100);
			duplicatesOnly = registry.getBooleanValue("DuplicatesOnly", false);
		}
		
		public override void  visitVariable(AptVariable var)
		{
			IET.Enum enumType = IET.locateEnum(var);
			if (enumType != null)
			{
				AptVariable[] entries = enumType.getConstants();
				if (entries.Length >= minElements && entries[0] == var)
				{
					int countViolations = 0;
					int countDuplicates = 0;
					for (int i = 1; i < entries.Length; i++)
					{
						AptVariable val1 = entries[i - 1];
						AptVariable val2 = entries[i];
						int v1 = enumType.getValue(val1.getInitValue());
						int v2 = enumType.getValue(val2.getInitValue());
						// A decreasing value or a jump larger than maxGap ends the check without
						// any message.
						if (v2 < v1 || v2 > v1 + maxGap)
							return ;
						else if (v1 == v2)
							countDuplicates++;
						else if (v1 + 1 != v2)
							countViolations++;
					}
					// Integer division over the number of constants, not the number of pairs; for
					// example, 2 gaps among 12 constants gives 200/12 = 16, which passes the
					// default of 20.
					if (((countViolations * 100) / entries.Length) <= maxViolations)
					{
						// Duplicates are always reported; plain gaps are reported only when
						// DuplicatesOnly is false.
						if (countDuplicates != 0 || (countViolations != 0 && !duplicatesOnly))
						{
							IAuditMessage msg = message(var, "AuditMIED.1", null);
							if ((System.Object) msg != null)
							{
								for (int i = 1; i < entries.Length; i++)
								{
									AptVariable val1 = entries[i - 1];
									AptVariable val2 = entries[i];
									int v1 = enumType.getValue(val1.getInitValue());
									int v2 = enumType.getValue(val2.getInitValue());
									if (v1 == v2)
										message(msg, entries[i], "AuditMIED.2", null);
									else
										if (v1 + 1 != v2 && !duplicatesOnly)
											message(msg, entries[i], "AuditMIED.3", null);
								}
								// The fix keeps the first value and gives each later constant the
								// previous value plus one; for example, 5, 5, 8 becomes 5, 6, 7.
								int nextValue = enumType.getValue(entries[0].getInitValue());
								ESAutoFix af = new ESAutoFix(msg, getAutoFixName(msg));
								for (int i = 1; i < entries.Length; i++)
								{
									af.remove(((AptObject) entries[i].getInitValue()).getPosition());
									af.insert(System.Convert.ToString(++nextValue));
								}
							}
						}
					}
				}
			}
		}
	}
}
