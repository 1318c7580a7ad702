/*
 * Inspects each binary expression passed to visitBinaryExpression, and process reports it when the
 * operand domains fit a kind-specific pattern: a zero or one operand, a range relation between
 * integral operands, or the same member variable on both sides. A message carries either a numeric
 * code with an operand position or the two domains, and getExplainMessage uses those values to
 * choose an explanation bundle. Data flow analysis is requested because the checks read operand
 * domains.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class ONE:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public ONE():base(2)
		{
		}
		
		/// <summary>
		/// Returns <code>true</code>: this rule needs data flow analysis.
		/// @see com.elrevia.velbero.audit.plugin.Rule#requiresDataFlowAnalysis()
		/// </summary>
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		
		private void  process(AptExpression expr, AptExpression left, AptExpression right)
		{
			// Nothing is reported when the whole expression's domain is known to be zero, or when
			// either operand is a constant.
			if (expr.getDomain() == null || !(Util.isZero(expr.getDomain())))
				if (!right.isConstant() && !left.isConstant())
				{
					switch (((AptObject) expr).getKind())
					{
						
						case 44: 
						case 33: 
						{
							// The second value is 1 when the left operand is zero and 2 otherwise;
							// both kinds send 44 as the first value, which getExplainMessage maps
							// to a bundle.
							if (Util.isZero(left.getDomain()) || Util.isZero(right.getDomain()))
								message(expr, "AuditONE.1", new System.Object[]{new java.lang.Integer(44), new java.lang.Integer(Util.isZero(left.getDomain()) ? 1 : 2)});
							break;
						}
						
						case 45: 
						case 34: 
						{
							if (Util.isZero(right.getDomain()))
								message(expr, "AuditONE.1", new System.Object[]{new java.lang.Integer(45)});
							break;
						}
						
						case 41: 
						case 30: 
						{
							// The operand position is derived from isOne, so a value of one
							// on the left reports position 1.
							if (Util.isOne(left.getDomain()) || Util.isOne(right.getDomain()))
								message(expr, "AuditONE.1", new System.Object[]{new java.lang.Integer(41), new java.lang.Integer(Util.isOne(left.getDomain()) ? 1 : 2)});
							break;
						}
						
						case 42: 
						case 31: 
						{
							if (Util.isOne(right.getDomain()))
								message(expr, "AuditONE.1", new System.Object[]{new java.lang.Integer(42)});
							break;
						}
						
						case 43: 
						case 32: 
						{
							if (left.getDomain() is AptIntegralDomain && right.getDomain() is AptIntegralDomain)
							{
								AptIntegralDomain leftInt = (AptIntegralDomain) left.getDomain();
								AptIntegralDomain rightInt = (AptIntegralDomain) right.getDomain();
								// Example: left in [0, 3] and right in [5, 10] meets the first
								// clause, because 5 > 0, 3 < 5 and 0 > -5, so both domains are
								// reported.
								if ((rightInt.getLowValue() > 0 && leftInt.getHighValue() < rightInt.getLowValue() && leftInt.getLowValue() > - rightInt.getLowValue()) || (rightInt.getHighValue() < 0 && - leftInt.getHighValue() > rightInt.getHighValue() && leftInt.getLowValue() > rightInt.getHighValue()))
									message(expr, "AuditONE.1", new System.Object[]{leftInt, rightInt});
							}
							break;
						}
						
						case 29: 
						{
							AptVariable rightVariable = right.getReferencedVariable();
							// Reported only when both sides reference the same non-null variable
							// through member variable access.
							if (rightVariable != null && left.getReferencedVariable() == rightVariable && isMemberVariableAccess(right) && isMemberVariableAccess(left))
								message(expr, "AuditONE.2", new System.Object[]{rightVariable.getName()});
							break;
						}
						
						default:
						{
							return ;
						}
						
					}
				}
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			process(expr, expr.getLeftOperand(), expr.getRightOperand());
		}
		
		
		private bool isMemberVariableAccess(AptExpression expr)
		{
			if (expr is AptVariableAccessExpression)
			{
				AptExpression reference = ((AptAccessExpression) expr).getReference();
				// A variable access counts as a member access when it has no reference expression
				// or its reference is of kind 78.
				if (reference != null && ((AptObject) reference).getKind() != 78)
					return false;
				
				return true;
			}
			return false;
		}
		
		public override System.String getExplainMessage(System.String messageId, System.Object[] values)
		{
			System.String bundleId = null;
			if (values != null)
			{
				// An Integer first value of 44, 45, 41 or 42 selects its own bundle. A two-element
				// array without an Integer first value, as built for kinds 43 and 32, selects the
				// fifth bundle. Anything else falls back to the default lookup.
				if (values[0] is java.lang.Integer)
				{
					switch (((java.lang.Integer) values[0]).intValue())
					{
						
						case 44: 
							bundleId = "com.elrevia.velbero.audit.impl.ONE_1";
							break;
						
						case 45: 
							bundleId = "com.elrevia.velbero.audit.impl.ONE_2";
							break;
						
						case 41: 
							bundleId = "com.elrevia.velbero.audit.impl.ONE_3";
							break;
						
						case 42: 
							bundleId = "com.elrevia.velbero.audit.impl.ONE_4";
							break;
						
					}
				}
				else if (values.Length == 2)
					bundleId = "com.elrevia.velbero.audit.impl.ONE_5";
			}
			if (bundleId != null)
				return base.getExplainMessage(bundleId, messageId, values);
			
			return base.getExplainMessage(messageId, values);
		}
	} //class ONE
	
} //namespace
