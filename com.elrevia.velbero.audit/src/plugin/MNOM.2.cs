/*
 * Reports an instance method that matches nothing in its superclass but whose name closely
 * resembles an inherited method that is non-static, non-private, has an equal signature and is not
 * declared in the class. approxEqual walks both names together. It counts a swap of two adjacent
 * letters, one letter skipped on either side, or one replaced letter as a single difference. It
 * accepts the pair while the count stays within max_differences.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{

	public class MNOM : AuditRule
	{
		
		private int minNameLength;
		private int maxDiffs;
		
		public MNOM()
			: base(4)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			minNameLength = (int) registry.getIntegerValue("min_name_length", 4);
			maxDiffs = (int) registry.getIntegerValue("max_differences", 1);
		}
		
		private bool approxEqual(System.String s1, System.String s2)
		{
			int maxl1 = s1.Length;
			int maxl2 = s2.Length;
			// Names shorter than min_name_length, or whose lengths differ by more than one, are
			// rejected at once.
			if (maxl1 < minNameLength || maxl1 + 1 < maxl2 || maxl2 + 1 < maxl1)
				return false;
			
			int pos1 = 0, pos2 = 0, diffs = 0;
			
			while (pos1 < maxl1 && pos2 < maxl2)
			{
				if (s1[pos1] == s2[pos2])
				{
					pos1++; pos2++;
					continue;
				}
				else if (pos1 + 1 < maxl1 && pos2 + 1 < maxl2 && s1[pos1 + 1] == s2[pos2] && s1[pos1] == s2[pos2 + 1])
				{
					pos1 += 2; pos2 += 2;
				}
				else if (pos1 + 1 < maxl1 && s1[pos1 + 1] == s2[pos2])
				{
					pos1 += 2;
					pos2++;
				}
				else if (pos2 + 1 < maxl2 && s1[pos1] == s2[pos2 + 1])
				{
					pos2 += 2;
					pos1++;
				}
				else
				{
					pos1++; pos2++;
				}
				if (++diffs > maxDiffs)
					return false;
			}
			// Letters left over on either side each count as a difference; "size" against "sizes"
			// leaves one, giving 1.
			diffs += (maxl1 - pos1) + (maxl2 - pos2);
			return diffs <= maxDiffs ? true : false;
		}
		
		public override void  visitMethod(AptMethod nextMethod)
		{
			AptClass clazz = nextMethod.getDeclaringClass();
			if (!nextMethod.isStatic() && (System.Object) clazz.getSuperClass() != null)
			{
				AptClass sclass = clazz.getSuperClass();
				if ((System.Object) sclass.findMethod(nextMethod.getSignature(), true) == null)
				{
					AptMethod[] ambigMethods = sclass.getAllMethods();
					for (int i = 0; i < ambigMethods.Length; i++)
					{
						AptMethod am = ambigMethods[i];
						if (am.getSignature().Equals(nextMethod.getSignature()) && !am.isStatic() && !am.isPrivate() && clazz.findMethod(am.getSignature(), false) == null && approxEqual(am.getName(), nextMethod.getName()))
						{
							IAuditMessage msg = message(nextMethod, "AuditMNOM.1", new System.Object[]{nextMethod});
							if ((System.Object) msg != null)
							{
								message(msg, am, "AuditMNOM.2", new System.Object[]{am});
							}
							// Only the first matching inherited method is reported.
							break;
						}
					}
				}
			}
		}
	}
}
