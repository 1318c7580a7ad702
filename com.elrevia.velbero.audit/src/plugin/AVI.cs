/*
 * Checks the arguments of reachable, resolved calls against value ranges known for the called
 * method, using integral and object domains from the dataflow analysis. Java's substring, and
 * indexOf-style string calls, get extra checks first, with Java or .NET names chosen by the
 * method's language. Every call then goes on to the generic per-argument check. That check looks
 * up known parameter info on the method itself or, failing that, on the methods it overrides.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
	public class AVI : com.elrevia.velbero.audit.impl.AuditRuleImpl 
	{
		public AVI() : base(4098) {
		}

		/// <summary>
		/// Handles only the two-argument form. It reports AuditAVI.5 when the second argument is a
		/// binary expression whose right operand equals the non-literal first argument. Otherwise
		/// it reports AuditAVI.6 when the second argument can never reach the first. Example: first
		/// in [5,10] and second in [0,3] reports, since 3 &lt; 5.
		/// </summary>
		private void checkSubstringMethod(AptMethodCallExpression call)
		{
			AptExpression[] param = call.getArguments();

			if (param.Length != 2)
				return;

			AptExpression first	 = param[0];
			AptExpression second = param[1];
			
			if (((AptObject)second).getKind() == AptObject.SUB_EXPRESSION && 
				first.Equals(((AptBinaryExpression)second).getRightOperand()) &&
				!(first is AptLiteralExpression))
			{
				message (call, "AuditAVI.5", null);
				return;
			}

			AptIntegralDomain firstDomain  = first.getDomain().asIntegral();
			AptIntegralDomain secondDomain = second.getDomain().asIntegral();

			if (secondDomain != null && firstDomain != null && 
				secondDomain.getHighValue() < firstDomain.getLowValue()) {
				message (call, "AuditAVI.6", null);
				return;
			}
		}

		private void checkIndexOfMethod(AptMethodCallExpression call)
		{
			AptExpression[] param = call.getArguments();
			if (param.Length != 2)
				return;

			AptExpression first  = param[0];
			AptExpression second = param[1];
			
			// Reports AuditAVI.6 only for the pairing of runtime type kind 407 on the first
			// argument and 406 on the second.
			if (((AptObject)first.getRuntimeType()).getKind() == AptObject.INT_TYPE &&
				((AptObject)second.getRuntimeType()).getKind() == AptObject.CHAR_TYPE) {
				message(call, "AuditAVI.6", null);
				return;
			}
		}

		/// <summary>
		/// Returns the first known info found, checking the method itself and then each overridden
		/// method in the order getOverridden returns them. Returns null if none has any.
		/// </summary>
		private IKnownMethod getAnyKnownInfo(AptMethod method) {
			IKnownMethod known = method.getKnownInfo();
			if (known != null)
				return known;

			// searching in the declared class is not enought
			// sometimes called method is visible only through interface
			AptMethod[] overridden = method.getOverridden();
			foreach (AptMethod omet in overridden)
			{
				known = omet.getKnownInfo();
				if (known != null)
					return known;
			}

			return null;
		}
		
		public override void visitMethodCallExpression(AptMethodCallExpression expr) 
		{		
			// Unreachable calls are never checked.
			if (!expr.isReachable())
				return;

			AptMethod method = expr.getMethod();
			if (method == null)
				return;

			String name = method.getQualifiedName();
			if (((AptObject)method).getLanguage() == 1/*JAVASOURCE*/) {
				if ("java.lang.String.substring".Equals(name))
					checkSubstringMethod(expr);
				else if ("java.lang.String.indexOf".Equals(name) ||
						 "java.lang.String.lastIndexOf".Equals(name))
					checkIndexOfMethod(expr);
			} else {
				// .NET's Substring takes a length, not an end index, so Substring(start, end -
				// start) is right and is not checked as Java's substring is.
				if ("System.String.IndexOf".Equals(name) ||
						 "System.String.LastIndexOf".Equals(name))
					checkIndexOfMethod(expr);
			}

			IKnownMethod knownInfo = getAnyKnownInfo(method);
			if (knownInfo == null)
				return;

			AptExpression[] args = expr.getArguments();
			for(int i=0; i<args.Length; i++) {
				AptValueDomain argVal = args[i].getDomain();
				// An argument whose actual and expected domains are not both integral or both
				// object domains matches neither branch and is skipped.
				AptValueDomain minVal = knownInfo.getParameterValue(i);
				// Disjoint ranges give AuditAVI.1 and partial overlap gives AuditAVI.2. Example:
				// allowed [0,10] against argument [11,20] is disjoint, since 10 < 11. Argument
				// [-5,3] overlaps, and since 0 > -5 and -5 > -128 it gives AuditAVI.2. Argument
				// [-200,3] gives nothing, because its low bound is not above -128.
				if (argVal is AptIntegralDomain && minVal is AptIntegralDomain) {
					AptIntegralDomain argint = (AptIntegralDomain)argVal;
					AptIntegralDomain minmax = (AptIntegralDomain)minVal;

					// empty intersection?
					if (minmax.getHighValue() < argint.getLowValue() || 
						minmax.getLowValue() > argint.getHighValue()) {
						message(expr, "AuditAVI.1", new Object[] { new java.lang.Integer(i), method, args[i], minVal });
					} else if (minmax.getHighValue() < argint.getHighValue() || 
						(minmax.getLowValue() > argint.getLowValue() && argint.getLowValue() > -128)) {
						message(expr, "AuditAVI.2", new Object[] { new java.lang.Integer(i), method, args[i], minVal });
					}
				} else if (argVal is AptObjectDomain && minVal is AptObjectDomain) {
					// Only expected masks without bit 4 are checked. An argument mask without bit
					// 8 then gives AuditAVI.3; otherwise, a mask with bit 1 gives AuditAVI.4.
					int minMask = ((AptObjectDomain)minVal).getMask();
					if ((minMask & 4) == 0) {
						int srcMask = ((AptObjectDomain)argVal).getMask();
						if ((srcMask & 8) == 0)
							message(expr, "AuditAVI.3", new Object[] { new java.lang.Integer(i), method });
						else if ((srcMask & 1) != 0)
							message(expr, "AuditAVI.4", new Object[] { new java.lang.Integer(i), method });
					}
				}
			}
		}
	}
} /* com.elrevia.velbero.audit.plugin */
