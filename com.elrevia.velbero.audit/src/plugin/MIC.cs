/*
 * Reports methods whose call results are cast to a type that clashes with a type the method
 * actually returns. visitReturnStatement records the runtime type and position of every returned
 * value, and visitCastExpression records the target type and position of every cast applied
 * directly to a call. Both write into one MethodResult that is kept as audit data on the called
 * method. analyzeMethod reads that record and pairs every cast with every return, so both visits
 * must have run over the whole program before it is called.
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
using com.ms.vjsharp.lang;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin {
	/**
	 * AuditRuleImpl
	 * 
	 * @version	1.0
	 */
	public class MIC : AuditRuleImpl 
	{
		/**
*Constructor for the MIC object
*/
		public MIC() : base(4103) 
		{
		}
		
		/// <summary>
		/// Creates the record on first use and attaches it. Later calls return the same instance,
		/// so returns and casts from anywhere accumulate in one place per method.
		/// </summary>
		private MethodResult getMethodResult(AptMethod method)
		{
			MethodResult result = (MethodResult)((AptDeclaration)method).getAuditData(java.lang.Class.FromType(typeof(MethodResult)));
			if (result == null) 
			{
				result = new MethodResult();
				((AptDeclaration)method).setAuditData(result);
			}
			return result;
		}

		/**
* @param stmt
*/
		public override void visitReturnStatement(AptReturnStatement stmt)
		{
			MIC rule = this;
			AptMethod method = ((AptObject)stmt).getDeclaringMethod();
			if (method != null) 
			{
				AptExpression expr = stmt.getReturnExpression();
				// Return statements without an expression add nothing.
				if (expr != null) 
				{
					MethodResult result = rule.getMethodResult(method);
					// The runtime type is stored, not the declared return type, so each branch's
					// concrete value is compared separately.
					result.returns.add(new Result(expr.getRuntimeType(), ((AptObject)stmt).getPosition()));
				}
			}
		}

		/**
* @param cast
*/
		public override void visitCastExpression(AptCastExpression cast)
		{
			MIC rule = this;
			AptExpression expr = ((AptUnaryExpression)cast).getOperand();
			// Only a method call that is the cast's immediate operand is recorded.
			if (expr is AptMethodCallExpression) 
			{
				AptMethodCallExpression call = (AptMethodCallExpression)expr;
				AptMethod method = call.getMethod();
				if (method != null) 
				{
					MethodResult result = rule.getMethodResult(method);
					// Stores the cast's target type at the cast's position; the record belongs to
					// the called method, not to the method containing the cast.
					result.used.add(new Result(((AptExpression)cast).getType(), ((AptObject)cast).getPosition()));
				}
			}
		}

		/**
* @param method
*/
		public override void analyzeMethod(AptMethod method)
		{
			// No record means the method neither returned a value nor had its result cast.
			MethodResult data = (MethodResult)((AptDeclaration)method).getAuditData(java.lang.Class.FromType(typeof(MethodResult)));
			if (data != null) 
			{
				IAuditMessage msg = null;
				// Every cast is compared with every return, e.g. 2 casts and 3 returns give 6
				// comparisons, and one cast clashing with two returns is reported twice.
				for (int u = 0; u < data.used.size(); u++) 
				{
					for (int r = 0; r < data.returns.size(); r++) 
					{
						Result used = (Result)data.used.get(u);
						Result ret = (Result)data.returns.get(r);
						// A pair is compatible when either type is assignable to the other, so a
						// cast to String of a method returning Object passes.
						if (!used.type.isAssignableTo(ret.type) && !ret.type.isAssignableTo(used.type)) 
						{
							// The parent message is created once, at the first clashing pair, and
							// each pair adds two child messages under it.
							if (msg == null) 
								msg = this.message(method, "AuditMIC.1", null);
							MIC usedRule = this;
							IAuditMessage usedParent = msg;
							AptPosition usedPos = used.pos;
							string usedKey = "AuditMIC.2";
							Object[] usedArgs = new Object[]{
								used.type
							};
							// The child points at the cast and names its target type.
							usedRule.message(usedParent, usedPos, usedKey, usedArgs);
							MIC retRule = this;
							IAuditMessage retParent = msg;
							AptPosition retPos = ret.pos;
							string retKey = "AuditMIC.3";
							Object[] retArgs = new Object[]{
								ret.type
							};
							// The second child points at the return statement and names the
							// returned type.
							retRule.message(retParent, retPos, retKey, retArgs);
						}
					}
				}
			}
		}
		
		/**
* MethodResult
*/
		[JavaFlags(40)]
		public class MethodResult : AptAuditData 
		{
			/// <summary>
			/// Holds one Result per return statement that has a value.
			/// </summary>
			[JavaFlags(0)]
			public SafeArrayList returns;
			
			/// <summary>
			/// Holds one Result per cast applied to a call of this method.
			/// </summary>
			[JavaFlags(0)]
			public SafeArrayList used;
			
			[JavaFlags(0)]
			public MethodResult()
			{
				this.returns = new SafeArrayList();
				this.used = new SafeArrayList();
			}
			
			/**
* @return java.lang.Object
* @exception   java.lang.CloneNotSupportedException 
*/
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual  Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			/**
* @return java.lang.String
*/
			[JavaFlags(4227073)]
			public override  String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		
		/**
* Result
*/
		[JavaFlags(40)]
		public class Result 
		{
			/// <summary>
			/// For a return this is the runtime type of the returned expression; for a cast it is
			/// the cast's target type.
			/// </summary>
			[JavaFlags(0)]
			public AptType type;
			
			[JavaFlags(0)]
			public AptPosition pos;
			
			/**
* @param type, com.elrevia.velbero.apt.AptType
* @param pos, com.elrevia.velbero.apt.AptPosition
*/
			[JavaFlags(0)]
			public Result(AptType type, AptPosition pos)
			{
				this.type = type;
				this.pos = pos;
			}

/**
* @return java.lang.Object
* @exception   java.lang.CloneNotSupportedException 
*/
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual  Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			/**
* @return java.lang.String
*/
			[JavaFlags(4227073)]
			public override  String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
