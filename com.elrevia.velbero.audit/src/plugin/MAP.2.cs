/*
 * Reports calls where a variable sent as one argument has the name of a different parameter of the
 * callee. It also reports calls into one method family that send the same variable name in
 * different argument positions. visitMethodCallExpression stores the argument variable names of
 * every call site on the called method. analyzeMethod then runs analyzeMethodHelper over a root
 * method and each method in its overrider closure, sharing one name-to-position map and one parent
 * message across them. Overriders whose parameters reuse a root parameter name at a later position
 * are flagged too.
 */
using com.elrevia.velbero.core.plugin.measure;
using com.elrevia.velbero.core.plugin.audit;
using java.util;
using com.elrevia.velbero.apt;
using System;

namespace com.elrevia.velbero.audit.plugin {
public class MAP : AuditRule {
	public MAP() : base(6) {}

	public class MethodInvocations : AptAuditData {
		public MethodInvocations() {
			calls = new com.elrevia.velbero.util.SafeArrayList();
		}

		public com.elrevia.velbero.util.SafeArrayList calls;
	}
	
	public class CallSignature {
		public CallSignature(AptPosition pos, String[] argNames) {
			this.argNames = argNames;
			this.pos = pos;
		}

		public String[] argNames;
		public AptPosition pos;
	}

	public override void visitMethodCallExpression(AptMethodCallExpression call) {
		AptMethod method = call.getMethod();

		if(method != null) {
			AptExpression[] args = call.getArguments();
			String[] names = new String[args.Length];

			
			// Arguments that are not plain variable accesses, or whose variable does not resolve,
			// leave a null name and are skipped later.
			for(int i = 0; i < args.Length; i++)
				// init names[i] only if it was a variable access expression
				// otherwise, it's a constant and should be ignored
				if (args[i] is AptVariableAccessExpression)
				{
					AptVariable v = ((AptVariableAccessExpression) args[i]).getReferencedVariable();
					if(v != null) names[i] = v.getName();
				}
			
			MethodInvocations mi = (MethodInvocations)method.getAuditData(java.lang.Class.FromType(typeof(MethodInvocations)));
			
			if(mi == null) {
				mi = new MethodInvocations();
				method.setAuditData(mi);
			}			
			
			mi.calls.add(new CallSignature(call.getPosition(), names));
		}		
	}

	/// <summary>
	/// Node in a list of argument indices at which one variable name has been seen, each with its
	/// call position.
	/// </summary>
	public class ParameterPosition {
		public ParameterPosition(int index, AptPosition call, ParameterPosition next) {
			this.index = index;
			this.call = call;
			this.next = next;
		}

		public ParameterPosition next;
		public int index;
		public AptPosition call;
	}

	private IAuditMessage analyzeMethodHelper(AptMethod method, HashMap params_to_where, IAuditMessage msg) {
		// load method call signatures
		MethodInvocations mi = (MethodInvocations)method.getAuditData(java.lang.Class.FromType(typeof(MethodInvocations)));
		AptVariable[] @params = method.getParameters();
		
		if(mi == null)
			return msg;

		for(int i = 0; i < mi.calls.size(); i++) {
			CallSignature sig = (CallSignature)mi.calls.get(i);

			for(int j = 0; j < sig.argNames.Length; j++) {
				String arg = sig.argNames[j];
				
				// If the name isn't null then it maps to a var name
				if(arg != null && j < @params.Length) {
					int k = 0;

					for(; k < @params.Length; k++)
						if(k != j && arg.Equals(@params[k].getName()) && @params[j].getType().isAssignableTo(@params[k].getType())) {
							// The parent message is created once and reused for later findings; if
							// message returns null, no children are added.
							if(msg == null)
								msg = message(method, "AuditMAP.1", null);
							
							if(msg != null) {
								message(msg, sig.pos, "AuditMAP.2", new Object[]{arg});
								break;
							}
						}
					
					// Handle calls accross methods
					ParameterPosition pp = (ParameterPosition)params_to_where.get(arg);

					if(pp != null) {
						ParameterPosition np = pp;
						
						// Looks for an earlier use of this name at the same index; a match means
						// there is no positional conflict.
						for(; np != null && np.index != j; np = np.next)
							;
						
						if(np == null) {
							// if its the same method then we don't have to keep track since we can
							// match these up within the method itself
							if(pp.call == sig.pos)
								pp.next = new ParameterPosition(j, sig.pos, pp.next);
							else if(@params[j].getType().isAssignableTo(@params[pp.index].getType())) {									
								if(msg == null)
									msg = message(method, "AuditMAP.1", null);
									
								if(msg != null) {
									message(msg, sig.pos, "AuditMAP.3", new Object[]{arg, new java.lang.Integer(j+1)});
									message(msg, pp.call, "AuditMAP.3", new Object[]{arg, new java.lang.Integer(pp.index+1)});
								}
							}
						}
					} else
						params_to_where.put(arg, new ParameterPosition(j, sig.pos, null));
				}
			}
		}
			
		return msg;
	}
	
	public override void analyzeMethod(AptMethod method) {
		// Only methods that override nothing start an analysis, and each one covers its whole
		// overrider closure.
		if(method.getOverridden().Length != 0)
			return;  // The overridden methods will handle our overriders (ie. us)
	
		AptVariable[] @params = method.getParameters();
		AptMethod[] overiders = method.getOverridersClosure();
		HashMap params_to_where = new HashMap();		
		IAuditMessage msg = analyzeMethodHelper(method, params_to_where, null);
		
		for(int i = 0; i < overiders.Length; i++) {
			msg = analyzeMethodHelper(overiders[i], params_to_where, msg);

			AptVariable[] oparams = overiders[i].getParameters();

			// To handle situations where, overrided methods expect parameters
			// with the same name but different locations and types.
			for(int j = 0; j < @params.Length; j++) {
				String pname = @params[j].getName();
				
				// Starts at j+1, so only a root parameter name found at a later index in the
				// overrider is reported.
				for(int k = j+1; k < oparams.Length; k++)
					if(pname.Equals(oparams[k].getName())) {
						if(msg == null)
							msg = message(method, "AuditMAP.4", null);

						if(msg != null)
							message(msg, overiders[i], "AuditMAP.5", new Object[]{pname});
					}
			}
		}
	}
}
} // com.elrevia.velbero.audit.plugin
