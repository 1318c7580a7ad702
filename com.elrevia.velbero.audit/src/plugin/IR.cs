/*
 * Reports methods that recurse without end by following the chain of methods each one always
 * calls. analyzeMethod starts findInfiniteRecursion with a fresh visited set and passes the method
 * as both caller and called. The search then goes depth-first through always-called methods and
 * their referenced templates until it reaches the starting method again. Only the outermost frame,
 * where caller equals called, emits AuditIR.1, so each analyzed method gets at most one message.
 */
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	public class IR : AuditRuleImpl
	{
		public IR() : base(4100)
		{
		}

		/// <summary>
		/// Look for methods in the call graph that appear to be always called.
		/// Using those locate infinite recursions.
		/// 
		/// In complex cases this algorithm may report more recursions than are real.
		/// 
		/// Also it can detect  difference between recursions like this:
		///    - A.foo(), recursion exists
		///    - B.foo()
		///       A a = new A();
		///       a.foo();
		///    
		/// </summary>
		private bool findInfiniteRecursion(HashSet visited, AptMethod caller, AptMethod called)
		{
			AptMethod[] other = called.getAlwaysCalledMethods();
			if (other != null)
			{
				// Marking called before the loop stops cycles that never pass through caller, such
				// as A→B→C→B, from looping forever.
				visited.add(called);
				for (int j = 0; j < other.Length; j++)
				{
					AptMethod alwaysCalled = other[j];
					// A method that has overriders is never matched or followed, so it ends that
					// chain.
					if (alwaysCalled.getOverriders().Length > 0)
					{
						continue;
					}
					if (alwaysCalled == caller)
					{
						// Nested frames only return true, and the top frame reports the match.
						if (caller == called)
						{
							message(caller, "AuditIR.1", new object[] { alwaysCalled });
						}
						return true;
					}
					else if (!visited.contains(alwaysCalled) && findInfiniteRecursion(visited, caller, alwaysCalled))
					{
						if (caller == called)
						{
							message(caller, "AuditIR.1", new object[] { alwaysCalled });
						}
						return true;
					}
					// The referenced template of the callee gets the same match-or-recurse check
					// as the callee itself.
					if (alwaysCalled.getReferencedTemplate() is AptMethod)
					{
						alwaysCalled = (AptMethod) alwaysCalled.getReferencedTemplate();
						if (alwaysCalled == caller)
						{
							if (caller == called)
							{
								message(caller, "AuditIR.1", new object[] { alwaysCalled });
							}
							return true;
						}
						else if (!visited.contains(alwaysCalled) && findInfiniteRecursion(visited, caller, alwaysCalled))
						{
							if (caller == called)
							{
								message(caller, "AuditIR.1", new object[] { alwaysCalled });
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		public override void analyzeMethod(AptMethod method)
		{
			this.findInfiniteRecursion(new HashSet(), method, method);
		}
	}
}
