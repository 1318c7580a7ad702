/*
 * Collects, during data-flow visiting, where values that may be null are dereferenced, returned or
 * passed as arguments. It stores these facts per method in a MethodGlobalData attached to that
 * method, and reports them in analyzeMethod once visiting is done. The visitors only record
 * positions, creating the per-method data on first use through getMethodData, while analyzeMethod
 * and doDereference read it back and emit grouped messages. Parameters are linked across calls
 * with PassedToMethod entries, so a null passed into one method can be traced to a dereference in
 * a method that receives the same parameter unchanged. Facts about a called method are also
 * recorded on each of its overriders.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core.plugin.measure;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin {

public class MANR : AuditRule {
	public MANR()
		: base(7) {
	}

	/// <summary>
	/// Returns true because every visitor reads value domains through getDomain(), and those depend
	/// on data-flow results.
	/// </summary>
	public override bool requiresDataFlowAnalysis() {
		return true;
	}

	/// <summary>
	/// Returns the data already attached to the method, or creates and attaches a new one, so all
	/// visits touching one method add to the same lists.
	/// </summary>
	private MethodGlobalData getMethodData(AptMethod method) {
		MethodGlobalData data = (MethodGlobalData)method.getAuditData(java.lang.Class.FromType(typeof(MethodGlobalData)));
		
		if(data == null) {
			data = new MethodGlobalData(method);
			method.setAuditData(data);			
		}
		
		return data;
	}
	

	
	public override void visitAccessExpression(AptAccessExpression expr) {
		AptExpression @ref = expr.getReference();

		if(@ref == null || !@ref.isReachable())
			return;

		// Collect variables that are dereferenced, and null passed in-to methods.
		AptObjectDomain dom = @ref.getDomain().asObject();
			
		// A domain that is definitely null gives no message here; only values that may be null but
		// are not certainly null go further.
		if(dom != null && !dom.isNull()) {
			// containsNull means null is a known possible value at this point, so it is reported
			// at once, naming the variable when the reference resolves to one.
			if(dom.containsNull()) {
				AptVariable v = @ref.getReferencedVariable();
				
				if(v != null)
					message(@ref, "AuditMANR.13", new Object[]{v});
				else
					message(@ref, "AuditMANR.1", null);
			}
			else if(dom.mayBeNull()) {
				AptExpression symb = dom.getSymbolicValue();
				
				// The value is a call result; the dereference position is stored on the called
				// method so it can be paired with that method's null-returning statements.
				if(symb is AptMethodCallExpression) {
					AptMethod method = ((AptMethodCallExpression)symb).getMethod();
					
					
					if(method != null) {
						AptMethod[] overmeth = method.getOverriders();
						
						// The loop visits the method first and then each overrider: the update
						// runs only after a pass, and the break fires once i reaches the overrider
						// count. With two overriders it visits method, overmeth[0], overmeth[1];
						// with none, only the method.
						for(int i = 0; ; method = overmeth[i++]) {
							MethodGlobalData data = getMethodData(method);
							data.dereferenced.add(expr.getPosition());

							if(i == overmeth.Length)
								break;
						}
					}
				}
				else if(symb == @ref && @ref is AptVariableAccessExpression) {
					AptVariable v = @ref.getReferencedVariable();
					
					if(v != null && v.isFormalParameter()) {
						MethodGlobalData data = getMethodData(expr.getDeclaringMethod());
						
						data.@params[v.getParameterIndex()].dereferenced.add(expr.getPosition());
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Records, for each argument of a resolved call, either a null arriving at the callee's
	/// parameter or a link from the caller's own parameter to the callee's parameter, then checks
	/// the call's receiver as an ordinary access.
	/// </summary>
	public override void visitMethodCallExpression(AptMethodCallExpression call) {
		AptMethod method = call.getMethod();

		if(method != null) {
			AptExpression[] args = call.getArguments();
			AptMethod[] overridemeth = method.getOverriders();
						
			for(int i = 0; i < args.Length; i++) {			
				AptObjectDomain dom = args[i].getDomain().asObject();

				if(dom != null) {
					if(dom.containsNull()) {
						AptMethod target = method;
						
						for(int j = 0; ; target = overridemeth[j++]) {
							MethodGlobalData data = getMethodData(target);
					
							// An argument index beyond the callee's parameter count is skipped.
							if(i < data.@params.Length)
								data.@params[i].nullPassedFrom.add(args[i].getPosition());					

							if(j == overridemeth.Length)
								break;
						}
					}
					else if(dom.mayBeNull()) {
						AptExpression symb = dom.getSymbolicValue();
				
						// Only a parameter passed on unchanged is linked, because whether it is
						// null then depends on what callers pass in.
						if(symb == args[i] && symb is AptVariableAccessExpression) {
							AptVariable v = symb.getReferencedVariable();
					
							if(v != null && v.isFormalParameter()) {
								MethodGlobalData data = getMethodData(call.getDeclaringMethod());
								AptMethod target = method;
					
								for(int j = 0; ; target = overridemeth[j++]) {
									// Links the caller's parameter to the callee's parameter i;
									// isDereferenced and doDereference follow these links.
									MethodGlobalData.PassedToMethod mvd = new MethodGlobalData.PassedToMethod(getMethodData(target), call.getPosition(), i);
                      
									if(i < mvd.called.@params.Length)
										data.@params[v.getParameterIndex()].passedTo.add(mvd);

									if(j == overridemeth.Length)
										break;
								}
							}
						}
					}
				}
			}
		}
			
		// A method call is itself an access expression, so its receiver reference is checked like
		// any other dereference.
		visitAccessExpression(call);	
	}

	public override void visitReturnStatement(AptReturnStatement stmt) {
		AptExpression expr = stmt.getReturnExpression();
		
		if(expr != null) {
			AptObjectDomain dom = expr.getDomain().asObject();

			// Returns that can yield null are recorded so analyzeMethod can pair them with
			// dereferences of the call result.
			if(dom != null && dom.containsNull()) {
				MethodGlobalData data = getMethodData(expr.getDeclaringMethod());

				data.returnsNull.add(stmt.getPosition());
			}			
		}
	}

	/// <summary>
	/// Per-method facts: positions where this method's result is dereferenced, its null-returning
	/// statements, and one ParameterData per parameter at the same index as in getParameters.
	/// </summary>
	public class MethodGlobalData : AptAuditData {
		public MethodGlobalData(AptMethod method) {
			int nr_params = method.getParameters().Length;
			this.method = method;

			@params = new ParameterData[nr_params];
			
			for(int i = 0; i < nr_params; i++)
				@params[i] = new ParameterData();
				
			dereferenced = new SafeArrayList();
			returnsNull = new SafeArrayList();
		}

		public class ParameterData {
			public SafeArrayList passedTo;
			public SafeArrayList dereferenced;
			public SafeArrayList nullPassedFrom;
			public bool visited;
			
			public ParameterData() {
				passedTo = new SafeArrayList();
				nullPassedFrom = new SafeArrayList();
				dereferenced = new SafeArrayList();
			}
			
			/// <summary>
			/// Returns true when the parameter is dereferenced in its own method or in any method
			/// it is passed on to, following passedTo links recursively. visited marks the
			/// parameter while its links are searched, so a cycle of calls answers false instead of
			/// recursing forever. It is cleared before each return so later queries start fresh.
			/// </summary>
			public virtual bool isDereferenced() {
				if(visited)
					return false;

				if(dereferenced.size() > 0)
					return true;

				visited = true;

				for(int i = 0, n = passedTo.size(); i < n; i++) {
					PassedToMethod pm = (PassedToMethod)passedTo.get(i);

					if(pm.called.@params[ pm.pos ].isDereferenced()) {
						visited = false;
						return true;
					}
				}
				
				visited = false;				
				return false;
			}
		}

		/// <summary>
		/// Edge from a parameter to the parameter at index pos in the called method's data, with
		/// the call's position.
		/// </summary>
		public class PassedToMethod {
			public PassedToMethod(MethodGlobalData called, AptPosition call, int pos) {
			   this.called = called;
			   this.call = call;
			   this.pos = pos;			   
			}

			public MethodGlobalData called;
			public AptPosition call;
			public int pos;
		    
		}

		public ParameterData[] @params;
		public SafeArrayList dereferenced;
		public SafeArrayList returnsNull;
		public AptMethod method;
	}

	/// <summary>
	/// Methods never touched by any visitor have no data and are skipped.
	/// </summary>
	public override void analyzeMethod(AptMethod method) {
		MethodGlobalData data = (MethodGlobalData)method.getAuditData(java.lang.Class.FromType(typeof(MethodGlobalData)));

		if(data == null)
			return;
					
		// A possibly-null result of this method is dereferenced somewhere and the method has a
		// return that can yield null, so one parent message gets a child for each return and each
		// dereference.
		if(data.dereferenced.size() > 0 && data.returnsNull.size() > 0) {
			IAuditMessage parent = message(method, "AuditMANR.2", new Object[]{method});

			for(int i = 0, n = data.returnsNull.size(); i < n; i++)			
				message(parent, (AptPosition)data.returnsNull.get(i), "AuditMANR.4", null);

			for(int i = 0, n = data.dereferenced.size(); i < n; i++)			
				message(parent, (AptPosition)data.dereferenced.get(i), "AuditMANR.6", null);
		}

		AptVariable[] parms = method.getParameters();

		for(int i = 0; i < data.@params.Length; i++) {
			MethodGlobalData.ParameterData pd = data.@params[i];
		
			// A parameter that receives null at some call site and is dereferenced, directly or
			// further down the call chain, is reported with each null-passing site and then the
			// dereference trail.
			if(pd.nullPassedFrom.size() > 0 && pd.isDereferenced()) {
				IAuditMessage parent = message(parms[i], "AuditMANR.7", new Object[]{parms[i]} );

				for(int j = 0, n = pd.nullPassedFrom.size(); j < n; j++)			
					message(parent, (AptPosition)pd.nullPassedFrom.get(j), "AuditMANR.9", null);

				// If it is dereferenced
				doDereference(method, pd, parent);
			}
		}

		return;
	}

	/// <summary>
	/// Adds a child for each direct dereference of pd, then descends into each callee parameter
	/// that is dereferenced. pd.visited is set during the descent so that isDereferenced checks
	/// looping back to pd answer false, which bounds the recursion on cyclic call chains.
	/// </summary>
	private void doDereference(AptMethod method, MethodGlobalData.ParameterData pd, IAuditMessage parent) {		
		if(pd.dereferenced.size() > 0) {

			for(int i = 0, n = pd.dereferenced.size(); i < n; i++)			
				message(parent, (AptPosition)pd.dereferenced.get(i), "AuditMANR.11", null);
		}

		for(int i = 0, n = pd.passedTo.size(); i < n; i++) {
			MethodGlobalData.PassedToMethod pm = (MethodGlobalData.PassedToMethod)pd.passedTo.get(i);
			MethodGlobalData.ParameterData npd = pm.called.@params[pm.pos];

			// In general it is better to supply one rather than many warnings.
			// If the appropriate object is dereferenced in any of the calls then
			//		flag it
			if(npd.isDereferenced()) {
				pd.visited = true;
				doDereference(pm.called.method, npd, parent);
				pd.visited = false;								
			}
		}

	}
}
} // com.elrevia.velbero.audit.plugin
