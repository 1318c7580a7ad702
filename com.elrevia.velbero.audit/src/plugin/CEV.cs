/*
 * Finds constants of one class or enum that share a declared type and an initial value.
 * getConstants groups the eligible variables into a map keyed by the nested Constant pair.
 * checkConstants then reports every group that has more than one member, as a lead message plus
 * one linked message per member.
 */
using System;
using System.Collections;
using System.ComponentModel;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule checks for duplicate constant values within a single class. Multiple constants with the
/// same value may indicate wrong program logic or suggest the need to consolidate constants.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CEV : AuditRuleImpl
	{
		/// <summary> Default constructor.</summary>
		public CEV() : base(4)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			CEV rule = this;
			
			rule.checkConstants(type.getFields());
		}
		
		public override void  visitEnum(AptEnum decl)
		{
			CEV rule = this;
			rule.checkConstants(decl.getConstants());
		}
		
		/// <summary> Checks for duplicate constants in a variable list.</summary>
		private void  checkConstants(AptVariable[] vars)
		{
			CEV rule = this;
			for (java.util.Iterator iter = rule.getConstants(vars).entrySet().iterator(); iter.hasNext(); )
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) iter.next();
				java.util.ArrayList consts = (java.util.ArrayList) entry.getValue();
				
				// Example: A = 1 and B = 1 have the same type, and C = 2. The group for 1 holds A
				// and B, so AuditCEV.1 goes on A and AuditCEV.2 goes on both A and B. C is alone
				// and is not reported. Groups are visited in HashMap order, not in declaration
				// order.
				if (consts.size() > 1)
				{
					// The map keeps the first key put for a group, so its decl is the first
					// matching variable in the array.
					Constant constant = (Constant) entry.getKey();
					IAuditMessage defmsg = rule.message(constant.decl, "AuditCEV.1", null);
					
					for (java.util.Iterator it2 = consts.iterator(); it2.hasNext(); )
					{
						AptVariable field = (AptVariable) it2.next();
						// Each member message is linked to the lead message, and the lead variable
						// gets a member message too.
						rule.message(defmsg, field, "AuditCEV.2", new System.Object[]{field});
					}
				}
			}
		}
		
		
		/// <summary> Returns a collection each entry of which is a list of constant variables
		/// with the same constant value.
		/// </summary>
		private java.util.HashMap getConstants(AptVariable[] fields)
		{
			java.util.HashMap map = new java.util.HashMap();
			
			for (int i = 0; i < fields.Length; i++)
			{
				AptVariable field = fields[i];
				AptExpression value = field.getInitValue();
				
				// Only const variables whose initializer is not an access expression are grouped;
				// all other variables are skipped.
				if (field.isConst() && value != null && !(value is AptAccessExpression))
				{
					Constant constant = new Constant(this, value, field);
					// An equal key finds the existing list, so later duplicates join the first
					// variable's group.
					java.util.ArrayList consts = (java.util.ArrayList) map.get(constant);
					
					if (consts == null)
					{
						consts = new java.util.ArrayList();
						map.put(constant, consts);
					}
					
					consts.add(field);
				}
			}
			
			return map;
		}
		/// <summary> Defines a value-decl pair</summary>
		[JavaFlags(34)]
		[InnerAttribute]
		private class Constant
		{
			[JavaFlags(0)]
			public AptExpression value;
			[JavaFlags(0)]
			public AptVariable decl;
			[EditorBrowsable(EditorBrowsableState.Never)]
			[JavaFlags(32770)]
			private CEV outer;
			
			[JavaFlags(0)]
			public Constant(CEV a, AptExpression value, AptVariable decl)
			{
				outer = a;
				if (a == null)
					ObjectImpl.getClass(a);
				this.value = value;
				this.decl = decl;
			}
			
			
			public  override bool Equals(System.Object obj)
			{
				if (obj is Constant)
				{
					Constant constant = (Constant) obj;
					// Two keys match when their variables' declared types are equal and their
					// value expressions are equal. The variable itself is ignored, which is what
					// puts different variables into one group.
					return this.decl.getType().Equals(constant.decl.getType()) && this.value.Equals(constant.value);
				}
				return false;
			}
			
			public override int GetHashCode()
			{
				AptExpression value = this.value;
				
				if ((System.Object) value is System.String)
					return StringImpl.hashCode((System.String) (System.Object) value);
				
				return ObjectImpl.hashCode(value);
			}
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public  virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public  override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
