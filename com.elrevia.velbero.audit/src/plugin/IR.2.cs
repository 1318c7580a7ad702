using System.Collections;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class IR : AuditRule
	{
		public IR()
			: base(4)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		/// <summary>
		/// Follows only always-called methods, so a recursion guarded by a condition is not
		/// reported; visited keeps cycles that do not pass through the caller from looping forever.
		/// </summary>
		bool isRecursive(Hashtable visited, AptMethod caller, AptMethod callee)
		{
			AptMethod[] list = callee.getAlwaysCalledMethods();
			
			if (list != null)
			{
				visited.Add(callee, callee);
				
				for (int i = 0; i < list.Length; i++)
				{
					AptMethod m = list[i];
					
					// Overridden methods are skipped because the call may dispatch to another body
					// at run time.
					if (m.getOverriders().Length > 0)
						continue ;
					
					if (m == caller)
					{
						// At the top level the message is emitted here; nested calls return true
						// so the report is made once, against the starting method.
						if (caller == callee)
							message(caller, "AuditIR.1", m);
						return true;
					}
					else if (!visited.ContainsKey(m))
					{
						// recursively check the method
						if (isRecursive(visited, caller, m))
						{
							// if the verification thinks that the first method of 2 is
							// recursive then report it as recursive
							if (caller == callee)
							{
								message(caller, "AuditIR.1", m);
								return true;
							}
							else
							{
								return true;
							}
						} // end if
					} // end if
				} // end for
			}
			
			return false;
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			// Each method starts with a fresh visited table, so cycles are checked per starting
			// method.
			isRecursive(new Hashtable(), method, method);
		}
	}
}
