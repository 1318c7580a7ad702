/*
 * Reports enumerations with at least MinElements constants whose values mostly run in steps of one
 * but contain duplicates or small gaps. setParameters reads the thresholds. visitVariable acts
 * only on an enum's first constant, asks hasViolation whether the sequence is irregular enough to
 * report, then adds one child message per duplicate or gap and a renumbering autofix.
 */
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
	public class MIED : AuditRuleImpl 
	{
		private int minElements;
		
		/// <summary>
		/// Limit on the number of non-consecutive steps, as a percentage of the constant count.
		/// </summary>
		private int maxPercentOfSuccessiveOrderViolations;
		
		/// <summary>
		/// Any step larger than this means the values are not treated as a sequence.
		/// </summary>
		private int maxGap;
		
		private bool duplicatesOnly;
		/**
*Constructor for the MIED object
*/
		public MIED() : base(4100) 
		{
		}
		
		/**
* @param registry
*/
		public override void setParameters(IParameterRegistry registry)
		{
			this.minElements = (int)registry.getIntegerValue("MinElements", 10L);
			this.maxPercentOfSuccessiveOrderViolations = (int)registry.getIntegerValue("MaxViolationsPercent", 20L);
			this.maxGap = (int)registry.getIntegerValue("MaxGap", 100L);
			this.duplicatesOnly = registry.getBooleanValue("DuplicatesOnly", false);
		}
		
		/**
* @param var
*/
		public override void visitVariable(AptVariable var)
		{
			MIED rule = this;
			EnumData data = EnumData.locateEnum(var);
			if (data == null) 
				return ;
			AptVariable[] sv = data.getConstants();
			// Only the first constant triggers a report, so each enum is handled once.
			if (sv.Length < rule.minElements || sv[0] != var) 
				return ;
			if (!rule.hasViolation(sv)) 
				return ;
			IAuditMessage msg = rule.message(var, "AuditMIED.1", null);
			if (msg == null) 
				return ;
			for (int i = 1; i < sv.Length; i++) 
			{
				AptVariable prev = sv[i - 1];
				AptVariable obj = sv[i];
				int value = EnumData.getValue(prev);
				int oval = EnumData.getValue(obj);
				// An equal value is always reported; a gap is reported only when duplicatesOnly is
				// off.
				if (value == oval) 
					rule.message(msg, sv[i], "AuditMIED.2", null);
				else if (value + 1 != oval && !rule.duplicatesOnly) 
					rule.message(msg, sv[i], "AuditMIED.3", null);
			}
			// The autofix renumbers all constants starting from the first constant's value.
			RefactoringAutofixFactory.reEnumerate(msg, getAutoFixName(msg), EnumData.getValue(sv[0]), sv);
		}

		private bool hasViolation(AptVariable[] constants)
		{
			MIED rule = this;
			int itolerance = 0;
			int nonOrder = 0;
			for (int i = 1; i < constants.Length; i++) 
			{
				AptVariable prev = constants[i - 1];
				AptVariable obj = constants[i];
				int value = EnumData.getValue(prev);
				int oval = EnumData.getValue(obj);
				// Any decreasing step or jump above maxGap means the values are not a sequence, so
				// nothing is reported.
				if (oval < value || oval > value + rule.maxGap) 
					return false;
				if (value == oval) 
					itolerance++;
				else if (value + 1 != oval) 
					nonOrder++;
			}
			// Integer division over the constant count. With 20 constants, 3 gaps and no
			// duplicates, 3*100/20 = 15, which is within 20, so the result is true unless
			// duplicatesOnly is set.
			if (nonOrder * 100 / constants.Length <= rule.maxPercentOfSuccessiveOrderViolations && (itolerance != 0 || (nonOrder != 0 && !rule.duplicatesOnly))) 
				return true;
			return false;
		}
	}
}
