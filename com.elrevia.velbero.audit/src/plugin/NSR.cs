/*
 * For each variable whose type is not built in, a finite-state machine records null checks and
 * dereferences, and the variable is reported once both have been seen on one path.
 * NullSuspiciousFSA, returned by getFSA, receives conditions through stepTrue and stepFalse and
 * other objects through step. When a variable reaches SUSPECT, its state is stored in the owner's
 * suspectVars map. visitMethod turns every stored entry into an AuditNSR.1 message with secondary
 * messages at each recorded check and dereference, then empties the map. States carry lists of the
 * nodes involved, and new states often share those lists with the state they came from.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Looks for null dereference before null check. 
	/// Runs a state-machine based flow analysis for each variable to find violations. 
	/// So when a variable is dereferenced first and then checked for null, this audit flags it for review. 
	/// 
	/// <p>
	/// The following code will generate the warning in the "System.out.println(var)" line:<br>
	/// <font face="COURIER" size="-1">
	/// 1. 
	/// 2. void test(String var) {
	/// 3.     System.out.println(var);
	/// 4.     if (var ==null)
	/// 5.     {
	/// 6.         System.out.println(var);
	/// 7.     }<br>
	///  </font>
	///</p> 
	/// <h2>How to fix it</h2>
	/// <p>
	/// Fix code to do null check before any usage even if it looks like there is no chance to use null at early stage.
	/// <font face="COURIER" size="-1">
	///  void test(String var) {
	///     if (var ==null)
	///     {
	///          System.out.println(var);
	///     }
	///     System.out.println(var);
	///      }
	/// </font>
	/// </p>
	/// <h2>When is it OK to ignore</h2>
	/// <p>
	/// There are some instances when dereference is executed in ok way.
	/// Please put a condition to prevent NullPointerException usage.
	/// <font face="COURIER" size="-1">
	///void bar(Bar var)   <br>
	///{                   <br>
	///   if (var == null) {<br>
	///     System.out.println(var.getAge());<br>
	///   }                <br>
	///}                   <br>
	///</font>
	///</p>
	///  
	/// <h2>Parameters</h2>
	///  There are no specific parameters for this rule.
	///  
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="3" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="10%"><b>Message text</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditNSR.1</strong></td>
	///     <td>Variable '{0}' might be null.</td>
	///     <td>Valid is referenced when it might be null.</td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditNSR.3</strong></td>
	///     <td>The check for 'null' mentions that the variable is NOS.</td>
	///     <td>The check for 'null' mentions that the variable is NOS.</td>
	///   </tr> 
	///   <tr>
	///     <td><strong>AuditNSR.5</strong></td>
	///     <td>'{0}' might be null</td>
	///     <td>The local variable is referenced before check it to 'null'</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class NSR : AuditRuleImpl
	{ 
		/// <summary>
		/// State to-be-checked FSA states. 
		/// </summary>
		private const int START = 1;
		/// <summary>
		/// State checked. 
		/// </summary>
		private const int CHECKED = 2;
		/// <summary>
		/// State dereferened. 
		/// </summary>
		private const int DEREF = 3;
		/// <summary>
		/// State suspected.  
		/// </summary>
		private const int SUSPECT = 4;
		/// <summary>
		///  State valid. 
		/// </summary>
		private const int VALID = 5;

		public class VarState : FSAState 
		{
			/// <summary>
			/// Object to store cheked object list. 
			/// </summary>
			public SafeArrayList @checked;  

			/// <summary>
			/// Object to store  dereferened object list. 
			/// </summary>
			public SafeArrayList dereferenced; 
			
			/// <summary>
			/// Constructor. 
			/// </summary>
			/// <param name="id">State id. </param>
			public VarState(int id)
				: base(id)
			{
			}
		}

		
		/// <summary>
		///  Null FSAState for undefined variable. 
		/// </summary>
		public static readonly VarState undefState = new VarState(NSR.START);
		/// <summary>
		/// Valid FSA state for defined variable. 
		/// </summary>
		public static readonly VarState validState = new VarState(NSR.VALID);

		/// <summary>
		/// Hash Map to contain suspect variables. 
		/// </summary>
		public java.util.HashMap	suspectVars			=	new java.util.HashMap(); 

		public NSR()
			: base(4100) 
		{   
		}

		/// <summary>
		/// Reports every variable collected in suspectVars on the variable itself, with its name as
		/// argument. Secondary messages are attached only when message returned a non-null message:
		/// AuditNSR.6 for a recorded assignment, AuditNSR.3 for any other recorded check, and
		/// AuditNSR.5 for each dereference. The map is cleared at the end so that entries never
		/// carry over into the next visitMethod call.
		/// </summary>
		public override void visitMethod(AptMethod method)
		{ 
			IAuditMessage msg;
			int length;
			// apply new warnings
			java.util.Iterator iter = suspectVars.entrySet().iterator();
			while (iter.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) iter.next();
				AptVariable var = (AptVariable) entry.getKey();
				VarState state  = (VarState) entry.getValue();

				object[] args = { var.getName() };
				msg = message(var, "AuditNSR.1", args);

				// indicate the place where the warning is triggered
				if (msg != null) {

					// the variable is compared to null
					length = state.@checked.size();
					for (int i = 0; i < length; ++i) 
					{
						AptObject obj = (AptObject) state.@checked.get(i);
						message(msg, obj, obj is AptAssignmentExpression ? 
							"AuditNSR.6" : "AuditNSR.3", args);
					}

					// the variable is dereferenced
					length = state.dereferenced.size();
					for (int i = 0; i < length; ++i) 
					{
						message(msg, (AptObject) state.dereferenced.get(i), "AuditNSR.5", args);
					}
				}
			} 
			suspectVars.clear();
		}

		/// <summary>
		/// A single FSA is created per call and bound to this rule, so its SUSPECT results land in
		/// this object's suspectVars.
		/// </summary>
		public override FSA[] getFSA()
		{
			FSA[] fsas = new FSA[1];  
			fsas[0] = new NullSuspiciousFSA(this);  
			return fsas;
		}

		/// <summary>
		/// <p>
		/// FSA for detecting suspicious null testing..
		/// </p>
		/// 
		/// <code> 
		/// exprlist_valid      ::= 'init_test'|'init_deref'|valid 
		/// init_test           ::= 'init_check' exprlist_check
		///                         
		/// exprlist_check      ::= exprlist_check exp_check|exp_check
		/// exp_check           ::= exp_check_one |'il NOT_EQUAL' 
		/// exp_check_one       ::= 'il AND'|'il OR'|
		///                         'il EQ'|'il NE'|
		///                         'il LT'|'il LE'|'unary c'
		/// unary_not           ::= '!' 
		/// 
		/// init_deref          ::= 'init_check' exprlist_deref
		/// exprlist_deref      ::= exprlist_check|exprlist_deref'deref'
		/// </code> 
		/// </summary>
		public class NullSuspiciousFSA : FSA 
		{
			private NSR owner;

			public NullSuspiciousFSA(NSR owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Variables whose type reports isBuitlinType are not tracked at all.
			/// </summary>
			public override bool applicable(AptVariable v)
			{
				return !v.getType().isBuitlinType();
			}

			/// <summary>
			/// A variable without an initializer starts in the shared START state, which has no
			/// lists.
			/// </summary>
			public override FSAState start(AptVariable v)
			{
				return NSR.undefState;
			}

			/// <summary>
			/// An initializer that is an assignment whose right operand has kind 124 starts the
			/// variable as CHECKED with that assignment recorded, so a later dereference turns it
			/// SUSPECT. Any other initializer starts at START.
			/// </summary>
			public override FSAState start(AptVariable v, AptExpression init)
			{ 
				if (init is AptAssignmentExpression && ((AptAssignmentExpression)init
					).getRightOperand().getKind() == AptObject.AS_EXPRESSION) {
					VarState chkstate = new VarState(CHECKED) { @checked = new SafeArrayList() };
					chkstate.@checked.add(init);
					return chkstate;
				}
				return NSR.undefState;
			}

			/// <summary>
			/// True only when expr is present and refers to exactly this variable.
			/// </summary>
			private bool isSimpleAccessToVariable(AptExpression expr, AptVariable var)
			{
				return (expr == null || expr.getReferencedVariable() != var) ? false : true;
			}

			/// <summary>
			/// On the branch where cond holds, kind 135 is passed on with notNull true and kind 134
			/// with notNull false. Kind 145 in language 32 is treated as a unary check on the
			/// expression beneath the cast. A kind 149 wrapper is unwrapped once, and the sense of
			/// each inner case is inverted. Other kinds, or a 145 in another language, leave the
			/// state unchanged.
			/// </summary>
			public override FSAState stepTrue(AptVariable v, FSAState state, AptExpression cond)
			{
				switch (cond.getKind()) {
					case AptObject.IMPLICIT_CAST_EXPRESSION :
						if (cond.getLanguage() == 32)
							return unaryCheckForNull(v, state, cond.getExpressionBeforeCast(), true);
						break;
					case AptObject.NE_EXPRESSION :
						return  binaryCheckForNull(v, state, cond, true);
					case AptObject.EQ_EXPRESSION :
						return binaryCheckForNull(v, state, cond, false);
					case AptObject.LNOT_EXPRESSION : 
						AptExpression operand = cond.getOperands()[0];
						switch (operand.getKind()) {
							case AptObject.IMPLICIT_CAST_EXPRESSION :	
								// The language test here is made on the outer condition, not on
								// its operand.
								if (cond.getLanguage() == 32)
									return unaryCheckForNull(v, state, operand.getExpressionBeforeCast(), false);
								break;
							case AptObject.NE_EXPRESSION :
								return  binaryCheckForNull(v, state, operand, false);
							case AptObject.EQ_EXPRESSION :
								return  binaryCheckForNull(v, state, operand, true);
						}
						break;
				}
				return state;
			}

			/// <summary>
			/// Mirror of stepTrue for the branch where cond is false: every notNull value is the
			/// opposite of the one stepTrue passes for the same shape. Example: kind 134 on this
			/// branch gives notNull true and therefore VALID.
			/// </summary>
			public override FSAState stepFalse(AptVariable v, FSAState state, AptExpression cond)
			{ 
				switch (cond.getKind()) { 
					case AptObject.IMPLICIT_CAST_EXPRESSION : 
						if (cond.getLanguage() == 32)
							return unaryCheckForNull(v, state, cond.getExpressionBeforeCast(), false);
						break;
					case AptObject.EQ_EXPRESSION :
						return binaryCheckForNull(v, state, cond, true);
					case AptObject.NE_EXPRESSION :
						return binaryCheckForNull(v, state, cond, false);

					case AptObject.LNOT_EXPRESSION : {
						AptExpression operand = cond.getOperands()[0];
						switch(operand.getKind()) {
							case AptObject.IMPLICIT_CAST_EXPRESSION :	
								if (cond.getLanguage() == 32)
									 return	unaryCheckForNull(v, state, operand.getExpressionBeforeCast(), true);
								break;

							case AptObject.EQ_EXPRESSION :
								return binaryCheckForNull(v, state, operand, false);

							case AptObject.NE_EXPRESSION :
								return binaryCheckForNull(v, state, operand, true);
						}
					}
					break;
				}
				return state;
			}

			/// <summary>
			/// Only a condition that is exactly this variable counts; any other expression leaves
			/// the state as it was.
			/// </summary>
			private FSAState unaryCheckForNull(AptVariable v, FSAState state, AptExpression cond, bool notNull)
			{
				if (isSimpleAccessToVariable(cond, v))
				{
					return checkForNull(v, state, cond, notNull);
				} 
				return state; 
			}

			/// <summary>
			/// With notNull true the variable is valid on this path and its earlier history is
			/// dropped. Otherwise the check is merged by state id: DEREF becomes SUSPECT and is
			/// recorded, START becomes CHECKED, VALID stays, and CHECKED or SUSPECT add the check
			/// in place.
			/// </summary>
			private	FSAState checkForNull(AptVariable v, FSAState state, AptExpression cond, bool notNull)
			{
				if (notNull)
					return NSR.validState;

				// check the state of variable
				VarState vstate = (VarState) state;

				// already checked 
				if (vstate.@checked != null) {
					int length = vstate.@checked.size();
					for (int i = 0; i < length; ++i) {
						if (vstate.@checked.get(i) == cond)
							return vstate;
					}
				}

				switch (vstate.getId()) { 
					case VALID: 
						// already checked to be valid => ignore it
						return vstate;

					case DEREF: 
						// fly out
						VarState chkstate = new VarState(SUSPECT) { dereferenced = vstate.dereferenced, @checked = new SafeArrayList() };
						chkstate.@checked.add(cond);
						owner.suspectVars.put(v, chkstate); 
						return chkstate;

					case START: // from undefined
						VarState validstate = new VarState(CHECKED) {  @checked = new SafeArrayList() };
						validstate.@checked.add(cond);
						return validstate;

					default:
						// fall through, for CHECKED or SUSPECT 
						vstate.@checked.add(cond);
						return vstate;
				}  
			}
			
			/// <summary>
			/// Matches a comparison where one side is this variable and the other side's domain
			/// satisfies Util.isNull, in either order. The cast requires cond to be an
			/// AptBinaryExpression.
			/// </summary>
			private FSAState binaryCheckForNull(AptVariable v, FSAState state, AptExpression cond, bool notNull)
			{ 
				AptBinaryExpression expr = (AptBinaryExpression) cond;
				if ( (isSimpleAccessToVariable(expr.getLeftOperand(), v) && 
					Util.isNull(expr.getRightOperand().getDomain())) || 
					
					(isSimpleAccessToVariable(expr.getRightOperand(), v) && 
					Util.isNull(expr.getLeftOperand().getDomain()))) { 

					return checkForNull(v, state, cond, notNull);
				} 
				return state;
			} 

			/// <summary>
			/// Handles objects that are not branch conditions: a dereference of the variable
			/// through an access expression, and an assignment to it. Any other object passes the
			/// state through unchanged.
			/// </summary>
			public override FSAState step(AptVariable v, FSAState state, AptObject obj)
			{
				if (obj is AptAccessExpression) {
					AptExpression expr = ((AptAccessExpression) obj).getReference();

					// dereference
					if (isSimpleAccessToVariable(expr, v)) {
						// Only a domain that may be null but does not contain null goes on. An
						// unknown domain, one that cannot be null, or one that contains null
						// returns the state unchanged.
						AptObjectDomain domain = expr.getDomain().asObject();

						// unknown or reference to non-null 
						if (domain == null || !domain.mayBeNull() || domain.containsNull()) {
							return state;
						}

						VarState vstate = (VarState) state;
						// already dereferenced
						if (vstate.dereferenced != null) {
							int length = vstate.dereferenced.size();
							for (int i = 0; i < length; ++i) {
								if (vstate.dereferenced.get(i) == obj)
									return vstate;
							}
						}

						// Transitions mirror checkForNull: CHECKED becomes SUSPECT and is stored
						// in suspectVars, START becomes DEREF, VALID ignores the access, and DEREF
						// or SUSPECT add the access in place. Example: a check at START gives
						// CHECKED, and a dereference here then gives SUSPECT, so the variable is
						// reported.
						switch (vstate.getId()) {
							case VALID: 
								// already checked to be valid => ignore it
								return vstate;

							case CHECKED: 
								// fly out
								VarState derstate = new VarState(SUSPECT) { @checked = vstate.@checked, dereferenced = new SafeArrayList() };
								derstate.dereferenced.add(obj);
								owner.suspectVars.put(v, derstate); 
								return derstate;
							
							case START: // from undefined
								VarState unckstate = new VarState(DEREF) { dereferenced = new SafeArrayList() };
								unckstate.dereferenced.add(obj);
								return unckstate;

							default:
								// fall through (DEREF or SUSPECT)
								vstate.dereferenced.add(obj);
								return vstate; 
						} 
					}
				} else if (obj is AptAssignmentExpression) {
					AptAssignmentExpression assignment = (AptAssignmentExpression) obj;

					if (isSimpleAccessToVariable(assignment.getLeftOperand(), v)) {   
						// Assigning a kind 124 value restarts the variable as CHECKED with this
						// assignment recorded, which visitMethod reports with AuditNSR.6. Any
						// other assigned value makes the variable VALID and drops its earlier
						// history.
						if (assignment.getRightOperand().getKind() == AptObject.AS_EXPRESSION) {
							VarState chkstate = new VarState(CHECKED) { @checked = new SafeArrayList() };
							chkstate.@checked.add(assignment);
							return chkstate;  
						}
						// all other cases
						state = NSR.validState;
					}
				}
				return state;
			}
		} 
	} 
} 
