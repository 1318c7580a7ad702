/*
 * Reports methods that both modify a field of the current object and return it, keeping a
 * per-method record of the fields written and the fields returned. visitVariableAccessExpression
 * runs for each access of a field of the current object, and the method's AccessedFields record
 * lives as audit data on the method declaration, created on first use. Whichever of the write and
 * the return is visited second triggers AuditCQS.1. Writes that form a lazy initialisation,
 * guarded by a null test of the same field, are not recorded as modifications when
 * ignoreLazyInitialization is on; isLazy, checkNull and isNullAndField decide this.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.audit.plugin;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;


namespace com.elrevia.velbero.audit.plugin
{
	
	public class CQS : AuditRuleImpl
	{
		/// <summary>
		/// On by default, both in the constructor and when the registry holds no value.
		/// </summary>
		private bool ignoreLazyInitialization;
		
		public CQS() : base(4098)
		{
			ignoreLazyInitialization = true;
		}
		
		/// <summary>
		/// Per-method sets of the field variables seen returned and seen modified.
		/// </summary>
		[JavaFlags(42)]
		private class AccessedFields : AptAuditData
		{
			[JavaFlags(0)]
			public HashSet returnedFields;
			[JavaFlags(0)]
			public HashSet modifiedFields;
			[JavaFlags(2)]
			public AccessedFields()
			{
				this.returnedFields = new HashSet();
				this.modifiedFields = new HashSet();
			}
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{ return ObjectImpl.jloToString(this); }
		}
		public override void  setParameters(IParameterRegistry registry)
		{
			ignoreLazyInitialization = registry.getBooleanValue("ignoreLazyInitialization", true);
		}
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			CQS rule = this;
			if (expr.isSelfVariable())
			{
				AptVariable field = ((AptExpression) expr).getReferencedVariable();
				if ((object)field != null)
				{
					AptMethod method = ((AptObject) expr).getDeclaringMethod();
					if ((object)method == null)
						return;
					// The record is looked up by its class on the declaring method, so every
					// access within one method shares it.
					AccessedFields fds = (AccessedFields) ((AptDeclaration) method).getAuditData(java.lang.Class.FromType(typeof(AccessedFields)));
					if (fds == null)
					{
						fds = new AccessedFields();
						((AptDeclaration) method).setAuditData(fds);
					}
					// A write reports if the field was already returned; a lazy-initialisation
					// write is still checked against returns but is not added to modifiedFields.
					if (((AptExpression) expr).isLValue())
					{
						if (fds.returnedFields.contains(field))
							message((AptObject) expr, "AuditCQS.1", (System.Object[]) null);
						if (!rule.isLazy(expr, field))
							fds.modifiedFields.add(field);
					}
					else
					{
						AptObject tar = ((AptObject) expr).getParent();
						// Only a field read whose direct parent is a return statement counts;
						// return this.x + 1 does not.
						if (tar is AptReturnStatement)
						{
							if (fds.modifiedFields.contains(field))
							{
								message((AptObject) expr, "AuditCQS.1", (System.Object[]) null);
							}
							fds.returnedFields.add(field);
						}
						else
						{
							// For language code 16, assigning the field to a variable named
							// result, in any letter case, counts as returning it.
							if (((AptObject) expr).getLanguage() == 16 && tar is AptAssignmentExpression)
							{
								AptExpression lhs = ((AptBinaryExpression) ((AptAssignmentExpression) tar)).getLeftOperand();
								if ((lhs is AptVariableAccessExpression) && (object)((AptVariableAccessExpression) lhs).getReferencedVariable() != null)
								{
									if (StringImpl.equals("result", StringImpl.toLowerCase(((AptDeclaration) ((AptExpression) ((AptVariableAccessExpression) lhs)).getReferencedVariable()).getName())))
									{
										if (fds.modifiedFields.contains(field))
										{
											message((AptObject) expr, "AuditCQS.1", (System.Object[]) null);
										}
										fds.returnedFields.add(field);
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Matches field = ...; as the then branch of an if, either on its own or as any statement
		/// of a block that is itself the then branch, and then asks checkNull whether the condition
		/// tests the field for null. Example: if (cache == null) { cache = new Cache(); } is lazy,
		/// but the same assignment in the else branch is not.
		/// </summary>
		private bool isLazy(AptVariableAccessExpression expr, AptVariable field)
		{
			CQS rule = this;
			AptObject block = ((AptObject) expr).getParent();
			if (ignoreLazyInitialization && block is AptAssignmentExpression)
			{
				block = block.getParent();
				if (block is AptExpressionStatement)
				{
					AptExpressionStatement exprStat = (AptExpressionStatement) block;
					block = block.getParent();
					if (block is AptCompoundStatement)
					{
						AptCompoundStatement cmpStat = (AptCompoundStatement) block;
						block = block.getParent();
						if (block is AptIfStatement && ((AptObject) cmpStat).Equals(((AptIfStatement) block).getThenStatement()))
						{
							return rule.checkNull(((AptIfStatement) block).getCondition(), field);
						}
					}
					else
					{
						if (block is AptIfStatement && ((AptObject) exprStat).Equals(((AptIfStatement) block).getThenStatement()))
						{
							return rule.checkNull(((AptIfStatement) block).getCondition(), field);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Accepts a binary expression of kind 134, or a unary expression of kind 149 around a
		/// binary expression of kind 135; any other condition is not lazy.
		/// </summary>
		private bool checkNull(AptExpression e, AptVariable field)
		{
			CQS rule = this;
			if (e is AptBinaryExpression && ((AptObject) e).getKind() == AptObject.EQ_EXPRESSION)
			{
				return rule.isNullAndField((AptBinaryExpression) e, field);
			}
			if (e is AptUnaryExpression && ((AptObject) e).getKind() == AptObject.LNOT_EXPRESSION)
			{
				AptExpression operand = ((AptUnaryExpression) e).getOperand();
				if (operand is AptBinaryExpression && ((AptObject) operand).getKind() == AptObject.NE_EXPRESSION)
				{
					return rule.isNullAndField((AptBinaryExpression) operand, field);
				}
			}
			return false;
		}
		/// <summary>
		/// The field may be on either side, and the other side must have an object domain known to
		/// be null. If the left side is the field, only the right side is checked.
		/// </summary>
		private bool isNullAndField(AptBinaryExpression e, AptVariable field)
		{
			AptExpression lhs = e.getLeftOperand();
			AptExpression rhs = e.getRightOperand();
			if (lhs is AptVariableAccessExpression && ((AptObject) field).Equals(lhs.getReferencedVariable()))
			{
				AptValueDomain rhsValueDomain = rhs.getDomain();
				if (rhsValueDomain is AptObjectDomain)
				{
					return ((AptObjectDomain) rhsValueDomain).isNull();
				}
			}
			else if (rhs is AptVariableAccessExpression && ((AptObject) field).Equals(rhs.getReferencedVariable()))
			{
				AptValueDomain lhsValueDomain = lhs.getDomain();
				if (lhsValueDomain is AptObjectDomain)
				{
					return ((AptObjectDomain) lhsValueDomain).isNull();
				}
			}
			return false;
		}
	}
}
