/*
 * Reports methods in subclasses whose name is a near-miss of an inherited method with the same
 * parameter classes, where no method of that exact signature exists in the class. For each
 * ancestor, visitMethod first checks for a real override. Otherwise it scans the ancestor's
 * non-static, non-private methods with isEqualsParameters and isSimilarName, and stops at the
 * first match. isSimilarName allows up to maxDifferences single-character edits. Methods of
 * anonymous classes that neither override nor resemble an inherited method get a separate message.
 */
using System;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.misc.audit;
using com.ms.vjsharp;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin {
	/**
	 * AuditRuleImpl
	 * 
	 * @version	1.0
	 */
	public class MNOM : AuditRuleImpl 
	{
		private const int DEFAULT_MIN_LENGTH = 4;
		private const int DEFAULT_MAX_DIFFERENCES = 1;
		private int minNameLength;
		private int maxDifferences;
		/**
* Constructor for the MNOM object
*/
		public MNOM() : base(4) 
		{
		}
		
		/**
* @param registry
*/
		public override void setParameters(IParameterRegistry registry)
		{
			this.minNameLength = (int)registry.getIntegerValue("min_name_length", 4L);
			this.maxDifferences = (int)registry.getIntegerValue("max_differences", 1L);
		}
		
		/**
* @param a
* @param b
* @return boolean
*/
		private bool isSimilarName(String a, String b)
		{
			MNOM rule = this;
			int aLen = a.Length;
			int bLen = b.Length;
			// Names shorter than minNameLength, or whose lengths differ by more than
			// maxDifferences, are rejected before any character comparison.
			if (aLen < rule.minNameLength || aLen + rule.maxDifferences < bLen || bLen + rule.maxDifferences < aLen)
				return false;
			// Walks both names together; each mismatch costs one difference and is resolved as a
			// skipped extra character, an adjacent swap or a substitution.
			int i = 0, j = 0, differences = 0;
			for (;i < aLen && j < bLen;)
				if (a[i] == b[j]) 
				{
					i++;
					j++;
				}
				else
				{
					// Two adjacent characters swapped, e.g. at index 4 of getNmae against getName.
					if (i + 1 < aLen && j + 1 < bLen && a[i + 1] == b[j] && a[i] == b[j + 1]) 
					{
						i += 2;
						j += 2;
					}
					// a has an extra character here, so it is skipped, e.g. at index 5 of getNaame
					// against getName.
					else if (i + 1 < aLen && a[i + 1] == b[j]) 
					{
						i += 2;
						j++;
					}
					else if (j + 1 < bLen && a[i] == b[j + 1]) 
					{
						j += 2;
						i++;
					}
					else 
					{
						// Plain substitution: both positions advance.
						i++;
						j++;
					}
					// Stops as soon as the limit is exceeded.
					if (++differences > rule.maxDifferences)
						return false;
				}
			// Characters left over at either end count as differences, e.g. getName against
			// getNames leaves one, so with the default limit of 1 they are similar.
			differences += (aLen - i) + (bLen - j);
			return differences <= rule.maxDifferences;
		}

		/**
* @param dm
* @param bm
* @return boolean
*/
		private bool isEqualsParameters(AptMethod dm, AptMethod bm)
		{
			AptVariable[] dp = dm.getParameters();
			AptVariable[] bp = bm.getParameters();
			if (dp.Length == 0 && bp.Length == 0) 
				return true;
			if (dp.Length != bp.Length) 
				return false;
			for (int i = 0; i < dp.Length; i++) 
			{
				AptClass pd = dp[i].getType().getReferencedClass();
				AptClass pb = bp[i].getType().getReferencedClass();
				// Parameters are compared by referenced class; a missing class on either side
				// counts as a mismatch.
				if (pd == null || pb == null || !pd.Equals(pb)) 
					return false;
			}
			return true;
		}
		
		/**
* @param dm
*/
		public override void visitMethod(AptMethod dm)
		{
			MNOM rule = this;
			AptClass cls = ((AptObject)dm).getDeclaringClass();
			if (cls == null) 
				return ;
			// Only instance, non-private methods of classes that have a superclass are examined.
			if (!((AptDeclaration)dm).isStatic() && !((AptDeclaration)dm).isPrivate() && cls.getSuperClass() != null) 
			{
				bool foundOneOrMore = false;
				AptClass[] ancestors = cls.getAncestors();
				for (int ancestorIndex = 0; ancestorIndex < ancestors.Length; ancestorIndex++)
				{
					AptClass acls = ancestors[ancestorIndex];
					// An ancestor declaring this exact signature means the method overrides, and
					// the search stops.
					if(acls.findMethod(dm.getSignature(), true) != null) 
						foundOneOrMore = true;
					else
					{
						AptMethod[] methodsInClass = acls.getAllMethods();
						for (int methodIndex = 0; methodIndex < methodsInClass.Length; methodIndex++)
						{
							AptMethod meth = methodsInClass[methodIndex];
							if (((AptDeclaration)meth).isStatic() || ((AptDeclaration)meth).isPrivate()) 
								continue;
							// A candidate needs matching parameters, must not already be declared
							// in this class, and needs a similar name.
							if (rule.isEqualsParameters(meth, dm) && cls.findMethod(meth.getSignature(), false) == null && rule.isSimilarName(((AptDeclaration)meth).getName(), ((AptDeclaration)dm).getName())) 
							{
								foundOneOrMore = true;
								IAuditMessage msg = rule.message(dm, "AuditMNOM.1", new Object[]{
									dm
								});
								// The inherited method is pointed at only when its source is
								// available.
								if (msg != null && ((AptObject)meth).hasSources()) 
									rule.message(msg, meth, "AuditMNOM.2", new Object[]{
										meth
									});
								// Only the first near-miss per ancestor is reported, and the outer
								// loop stops after the first ancestor with any match.
								break;
							}
						}
					}
					if (foundOneOrMore) 
						break;
				}
				// An anonymous class method that neither overrides nor nearly matches anything is
				// reported on its own.
				if (cls.isAnonymous() && !foundOneOrMore) 
					rule.message(dm, "AuditMNOM.3", new Object[]{
						dm
					});
			}
		}
	}
}
