/*
 * Flags dereferences of values that may be null. The visit callbacks run first: a dereference of a
 * value whose domain contains null is reported at once. Values that only may be null are recorded
 * in per-method and per-field records, which are attached to model elements as audit data and
 * chained into the methods and fields lists. Calls, returns, null comparisons and guarded
 * assignments add the matching null sources. analyzeModel then reports only where a recorded
 * source meets a recorded dereference, following parameter forwarding up to maxDeep levels, and
 * clean unlinks the records afterwards.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public partial class MANR : AuditRuleImpl
	{
		/// <summary>
		/// Recursion limit for findIndirectDereferences, read from max_deep by setParameters.
		/// </summary>
		private int maxDeep;
		/// <summary>
		/// Heads of singly linked lists through next, holding every record created during the
		/// visits, newest first; analyzeModel walks them and clean empties them.
		/// </summary>
		private MANR.MethodGlobalData methods;
		private MANR.FieldGlobalData fields;

		public MANR()
            : base(4103)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			// Defaults to 2 when max_deep is not set; the long value is narrowed to int.
			maxDeep = ((int)(registry.getIntegerValue("max_deep", 2L)));
		}

		/// <summary>
		/// Returns the single record for a method, creating it on first use. A new record is
		/// attached to the method and pushed onto the methods list, so a later call for the same
		/// method reuses it instead of adding a duplicate.
		/// </summary>
		private MANR.MethodGlobalData createMethodData(AptMethod method)
		{
			MANR.MethodGlobalData methodGlobalData = (MANR.MethodGlobalData)method.getAuditData(java.lang.Class.FromType(typeof(MANR.MethodGlobalData)));
			if (methodGlobalData == null)
			{
				methodGlobalData = new MANR.MethodGlobalData(method);
				method.setAuditData(methodGlobalData);
				methodGlobalData.next = this.methods;
				this.methods = methodGlobalData;
			}
			return methodGlobalData;
		}

		/// <summary>
		/// Same get-or-create pattern for fields, so each field appears at most once in the fields
		/// list.
		/// </summary>
		private MANR.FieldGlobalData createFieldData(AptVariable field)
		{
			MANR.FieldGlobalData fieldGlobalData = (MANR.FieldGlobalData)field.getAuditData(java.lang.Class.FromType(typeof(MANR.FieldGlobalData)));
			if (fieldGlobalData == null)
			{
				fieldGlobalData = new MANR.FieldGlobalData(field);
				field.setAuditData(fieldGlobalData);
				fieldGlobalData.next = this.fields;
				this.fields = fieldGlobalData;
			}
			return fieldGlobalData;
		}

		/// <summary>
		/// Only the qualifier of an access is checked; an access without a reference, or an
		/// unreachable one, is skipped.
		/// </summary>
		public override void visitAccessExpression(AptAccessExpression expr)
		{
			AptExpression reference = expr.getReference();
			if (reference != null && reference.isReachable())
			{
				processReference(reference, expr);
			}
		}

		/// <summary>
		/// Classifies a dereference of ref at expr. A definitely null domain is skipped and a
		/// domain containing null is reported immediately. A domain that only may be null is
		/// remembered for analyzeModel, according to where the value came from.
		/// </summary>
		private void processReference(AptExpression @ref, AptExpression expr)
		{
			AptObjectDomain aptObjectDomain = @ref.getDomain().asObject();
			if (aptObjectDomain != null && !aptObjectDomain.isNull())
			{
				if (aptObjectDomain.containsNull())
				{
					// For a cast such as ((T)v).m(), the variable named in the message is taken
					// from the cast's operand.
					AptVariable aptVariable = ((!(@ref is AptCastExpression)) ? @ref.getReferencedVariable() : ((AptCastExpression)@ref).getOperand().getReferencedVariable());
					if (aptVariable != null)
					{
						message(@ref, "AuditMANR.13", new object[]
						{
							aptVariable
						});
					}
					else
					{
						message(@ref, "AuditMANR.1", null);
					}
				}
				else if (aptObjectDomain.mayBeNull())
				{
					// The symbolic value shows where a maybe-null value came from: either a method
					// call's result, or the expression itself when the variable still holds its
					// incoming value.
					AptExpression symbolicValue = ((AptValueDomain)aptObjectDomain).getSymbolicValue();
					if (symbolicValue is AptMethodCallExpression)
					{
						AptMethod method = ((AptMethodCallExpression)symbolicValue).getMethod();
						if (method != null)
						{
							// The dereference is recorded on the called method and then on each
							// overrider, since any of them may be the target; with two overriders,
							// three records get the position. The do-while handles the called
							// method before checking the overrider count, so it runs once even
							// with no overriders.
							AptMethod[] overriders = method.getOverriders();
							int index = 0;
							do
							{
								MANR.MethodGlobalData methodGlobalData = createMethodData(method);
								methodGlobalData.dereferenced.add(expr.getPosition());
								if (index == overriders.Length)
								{
									break;
								}
								method = overriders[index++];
							}
							while (true);
						}
					}
					else if (symbolicValue == @ref && @ref is AptVariableAccessExpression)
					{
						AptVariable referencedVariable = @ref.getReferencedVariable();
						// Only a formal parameter still holding its incoming value counts. Its
						// dereference is stored on the enclosing method's record by parameter
						// index, bounds-checked against the record's params.
						if (referencedVariable != null && referencedVariable.isFormalParameter())
						{
							MANR.MethodGlobalData methodGlobalData2 = createMethodData(expr.getDeclaringMethod());
							if (referencedVariable.getParameterIndex() < methodGlobalData2.@params.Length)
							{
								methodGlobalData2.@params[referencedVariable.getParameterIndex()].dereferenced.add(expr.getPosition());
							}
						}
					}
					// An unqualified access of kind 139 to a variable without an initializer is
					// treated as a lazily set field. A dereference inside the method that recorded
					// the guarded assignment is not counted. initializeMethod is null until
					// visitBinaryExpression has recorded such an assignment.
					if (@ref.getKind() == AptObject.FIELD_ACCESS_EXPRESSION && ((AptAccessExpression)@ref).getReference() == null)
					{
						AptVariable referencedVariable2 = @ref.getReferencedVariable();
						if (referencedVariable2 != null && referencedVariable2.getInitializer() == null)
						{
							MANR.FieldGlobalData fieldGlobalData = createFieldData(referencedVariable2);
							if (fieldGlobalData.initializeMethod != expr.getDeclaringMethod())
							{
								fieldGlobalData.dereferenced.add(expr.getPosition());
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For each argument, records how null can reach the parameter of the same index, on the
		/// callee and on every overrider.
		/// </summary>
		public override void visitMethodCallExpression(AptMethodCallExpression call)
		{
			AptMethod method = call.getMethod();
			if (method != null)
			{
				AptExpression[] arguments = call.getArguments();
				AptMethod[] overriders = method.getOverriders();
				for (int i = 0; i < arguments.Length; i++)
				{
					AptObjectDomain aptObjectDomain = arguments[i].getDomain().asObject();
					if (aptObjectDomain != null)
					{
						// An argument whose domain contains null is a null source for parameter i;
						// the index check skips arguments beyond the callee's declared parameter
						// count.
						if (aptObjectDomain.containsNull())
						{
							AptMethod target = method;
							int index = 0;
							while (true)
							{
								MANR.MethodGlobalData methodGlobalData = createMethodData(target);
								if (i < methodGlobalData.@params.Length)
								{
									methodGlobalData.@params[i].nullPassedFrom.add(arguments[i].getPosition());
								}
								if (index == overriders.Length)
								{
									break;
								}
								target = overriders[index++];
							}
						}
						else if (aptObjectDomain.mayBeNull())
						{
							AptExpression symbolicValue = ((AptValueDomain)aptObjectDomain).getSymbolicValue();
							// A maybe-null argument that is an unchanged formal parameter of the
							// caller adds a forwarding edge from that caller parameter to
							// parameter i of each possible callee. isDereferenced and
							// findIndirectDereferences follow these edges later.
							if (symbolicValue == arguments[i] && symbolicValue is AptVariableAccessExpression)
							{
								AptVariable referencedVariable = symbolicValue.getReferencedVariable();
								if (referencedVariable != null && referencedVariable.isFormalParameter())
								{
									MANR.MethodGlobalData methodGlobalData2 = createMethodData(call.getDeclaringMethod());
									AptMethod aptMethod = method;
									int index = 0;
									while (true)
									{
										// The callee record is created even when the caller's
										// parameter index is out of range and no edge is stored.
										MANR.MethodGlobalData.PassedToMethod item = new MANR.MethodGlobalData.PassedToMethod(createMethodData(aptMethod), call.getPosition(), i);
										if (referencedVariable.getParameterIndex() < methodGlobalData2.@params.Length)
										{
											methodGlobalData2.@params[referencedVariable.getParameterIndex()].passedTo.add(item);
										}
										if (index == overriders.Length)
										{
											break;
										}
										aptMethod = overriders[index++];
									}
								}
							}
						}
					}
				}
			}
			// Afterwards the call's own qualifier is checked as a dereference, as for any other
			// access.
			visitAccessExpression(call);
		}

		/// <summary>
		/// Marks the enclosing method as returning null only when the returned value's domain
		/// contains null; a maybe-null return is not recorded.
		/// </summary>
		public override void visitReturnStatement(AptReturnStatement stmt)
		{
			AptExpression returnExpression = stmt.getReturnExpression();
			if (returnExpression != null)
			{
				AptObjectDomain aptObjectDomain = returnExpression.getDomain().asObject();
				if (aptObjectDomain != null && aptObjectDomain.containsNull())
				{
					MANR.MethodGlobalData methodGlobalData = createMethodData(returnExpression.getDeclaringMethod());
					methodGlobalData.returnsNull.add(stmt.getPosition());
				}
			}
		}

		public override void visitCastExpression(AptCastExpression cast)
		{
			AptExpression operand = ((AptUnaryExpression)cast).getOperand();
			AptType type = ((AptExpression)cast).getType();
			// Only explicit casts to a type for which isBuitlinType() holds are handled, and only
			// from a reachable operand with a nullable domain; such a cast counts as a dereference
			// of the operand.
			if (!(cast.isImplicitCast()) && operand != null && type.isBuitlinType())
			{
				AptValueDomain domain = operand.getDomain();
				if (domain is AptNullableDomain && operand.isReachable())
				{
					processReference(operand, cast);
				}
			}
		}

		/// <summary>
		/// True only when the operand's domain is an object domain known to be null; any other
		/// domain gives false.
		/// </summary>
		private bool isNullOperand(AptExpression operand)
		{
			AptValueDomain domain = operand.getDomain();
			return domain is AptObjectDomain ? ((AptObjectDomain)domain).isNull() : false;
		}

		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
			switch (expr.getKind())
			{
				// For kinds 134 and 135, a definitely null operand on either side is looked for.
				// If the other side came from a method call, the position is recorded as a null
				// check on that method only, not on its overriders.
				case AptObject.EQ_EXPRESSION:
				case AptObject.NE_EXPRESSION:
					{
						AptExpression aptExpression = null;
						if (isNullOperand(expr.getLeftOperand()))
						{
							aptExpression = expr.getRightOperand();
						}
						else if (isNullOperand(expr.getRightOperand()))
						{
							aptExpression = expr.getLeftOperand();
						}
						if (aptExpression != null)
						{
							AptExpression symbolicValue = aptExpression.getDomain().getSymbolicValue();
							if (symbolicValue is AptMethodCallExpression)
							{
								AptMethod method = ((AptMethodCallExpression)symbolicValue).getMethod();
								if (method != null)
								{
									MANR.MethodGlobalData methodGlobalData = createMethodData(method);
									methodGlobalData.checkedForNull.add(expr.getPosition());
								}
							}
						}
						break;
					}
				// A kind 103 expression assigning an unqualified variable is recorded as a lazy
				// initialization when an if statement testing that same variable guards it.
				case AptObject.ASSIGNMENT_EXPRESSION:
					{
						AptExpression leftOperand = expr.getLeftOperand();
						if (leftOperand.getKind() == AptObject.FIELD_ACCESS_EXPRESSION && ((AptAccessExpression)leftOperand).getReference() == null)
						{
							AptObject value = expr.getParent();
							if (value is AptExpressionStatement)
							{
								// Climbs from the statement through any enclosing blocks, so the
								// assignment may sit in nested braces under the if; value ends at
								// the first ancestor that is not a compound statement.
								while (true)
								{
									AptObject parent = value.getParent();
									value = parent;
									if (!(parent is AptCompoundStatement))
									{
										break;
									}
								}
								if (value is AptIfStatement)
								{
									AptExpression condition = ((AptIfStatement)value).getCondition();
									// A kind 134 condition must compare the assigned operand, on
									// either side, with a definitely null operand.
									if (condition.getKind() == AptObject.EQ_EXPRESSION)
									{
										AptBinaryExpression aptBinaryExpression = (AptBinaryExpression)condition;
										if ((aptBinaryExpression.getLeftOperand().Equals(leftOperand) && isNullOperand(aptBinaryExpression.getRightOperand())) || (aptBinaryExpression.getRightOperand().Equals(leftOperand) && isNullOperand(aptBinaryExpression.getLeftOperand())))
										{
											AptVariable referencedVariable = leftOperand.getReferencedVariable();
											if (referencedVariable != null && referencedVariable.getInitializer() == null)
											{
												MANR.FieldGlobalData fieldGlobalData = createFieldData(referencedVariable);
												// Each later matching assignment overwrites the
												// position and method, so only the last one visited
												// is kept.
												fieldGlobalData.initialized = expr.getPosition();
												fieldGlobalData.initializeMethod = expr.getDeclaringMethod();
											}
										}
									}
									else if (condition.getKind() == AptObject.LNOT_EXPRESSION)
									{
										// A kind 149 condition must apply to the assigned operand,
										// compared before any cast.
										AptUnaryExpression aptUnaryExpression = (AptUnaryExpression)condition;
										if (aptUnaryExpression.getOperand().getExpressionBeforeCast().Equals(leftOperand))
										{
											AptVariable referencedVariable2 = leftOperand.getReferencedVariable();
											if (referencedVariable2 != null && referencedVariable2.getInitializer() == null)
											{
												MANR.FieldGlobalData fieldGlobalData2 = createFieldData(referencedVariable2);
												fieldGlobalData2.initialized = expr.getPosition();
												fieldGlobalData2.initializeMethod = expr.getDeclaringMethod();
											}
										}
									}
								}
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Runs after the visits and turns the collected records into grouped messages: each main
		/// message gets child messages at the supporting positions.
		/// </summary>
		public override void analyzeModel(AptModel model)
		{
			for (MANR.FieldGlobalData fieldGlobalData = this.fields; fieldGlobalData != null; fieldGlobalData = fieldGlobalData.next)
			{
				// A field is reported only when it is lazily initialized and is also dereferenced
				// as maybe null outside the initializing method.
				if (fieldGlobalData.dereferenced.size() > 0 && fieldGlobalData.initialized != null)
				{
					IAuditMessage auditMessage = message(fieldGlobalData.@field, "AuditMANR.15", new object[]
					{
						fieldGlobalData.@field
					});
					message(auditMessage, fieldGlobalData.initialized, "AuditMANR.16", null);
					int i = 0;
					int count = fieldGlobalData.dereferenced.size();
					while (i < count)
					{
						message(auditMessage, (AptPosition)fieldGlobalData.dereferenced.get(i), "AuditMANR.17", null);
						i++;
					}
				}
			}
			for (MANR.MethodGlobalData methodGlobalData = this.methods; methodGlobalData != null; methodGlobalData = methodGlobalData.next)
			{
				if (methodGlobalData.dereferenced.size() != 0 && methodGlobalData.method.hasSources())
				{
					// A method's dereferenced results are reported only when the method has
					// sources (a library method has no position to report at) and also returns
					// null or its result is compared with null somewhere. The null returns are
					// listed as evidence if there are any; otherwise the null checks are listed.
					if (methodGlobalData.returnsNull.size() != 0 || methodGlobalData.checkedForNull.size() != 0)
					{
						IAuditMessage methodMessage = message(methodGlobalData.method, "AuditMANR.2", new object[]
						{
							methodGlobalData.method
						});
						if (methodGlobalData.returnsNull.size() != 0)
						{
							int j = 0;
							int returnsCount = methodGlobalData.returnsNull.size();
							while (j < returnsCount)
							{
								message(methodMessage, (AptPosition)methodGlobalData.returnsNull.get(j), "AuditMANR.4", null);
								j++;
							}
						}
						else
						{
							int k = 0;
							int checkedCount = methodGlobalData.checkedForNull.size();
							while (k < checkedCount)
							{
								message(methodMessage, (AptPosition)methodGlobalData.checkedForNull.get(k), "AuditMANR.14", null);
								k++;
							}
						}
						int l = 0;
						int dereferencedCount = methodGlobalData.dereferenced.size();
						while (l < dereferencedCount)
						{
							message(methodMessage, (AptPosition)methodGlobalData.dereferenced.get(l), "AuditMANR.6", null);
							l++;
						}
					}
				}
				// params was sized from getParameters() in the record's constructor, so index m
				// addresses the same parameter in both arrays.
				AptVariable[] parameters = methodGlobalData.method.getParameters();
				for (int m = 0; m < methodGlobalData.@params.Length; m++)
				{
					MANR.MethodGlobalData.ParameterData parameterData = methodGlobalData.@params[m];
					// A parameter is reported when some caller passes null and the parameter is
					// dereferenced, either directly or through a chain of forwarding edges.
					if (parameterData.nullPassedFrom.size() > 0 && parameterData.isDereferenced())
					{
						IAuditMessage parameterMessage = message(parameters[m], "AuditMANR.7", new object[]
						{
							parameters[m]
						});
						int n = 0;
						int passedCount = parameterData.nullPassedFrom.size();
						while (n < passedCount)
						{
							// A null argument passed through the implicit cast to the parameter's
							// type has no position and gets no line; the parameter is still
							// reported.
							if (parameterData.nullPassedFrom.get(n) != null)
							{
								message(parameterMessage, (AptPosition)parameterData.nullPassedFrom.get(n), "AuditMANR.9", null);
							}
							n++;
						}
						findIndirectDereferences(methodGlobalData.method, parameterData, parameterMessage, 0);
					}
				}
			}
			// Records stay attached to model elements as audit data, so clean breaks the list
			// links and drops their contents once reporting is done.
			clean();
		}

		/// <summary>
		/// Each record's next is set to null one step behind the walk, so the loop has already read
		/// next before it is cleared; the last record is unlinked after the loop.
		/// </summary>
		private void clean()
		{
			if (fields != null)
			{
				MANR.FieldGlobalData fieldGlobalData = null;
				for (MANR.FieldGlobalData fieldGlobalData2 = fields; fieldGlobalData2 != null; fieldGlobalData2 = fieldGlobalData2.next)
				{
					if (fieldGlobalData != null)
					{
						fieldGlobalData.next = null;
					}
					fieldGlobalData2.dereferenced = null;
					fieldGlobalData2.@field = null;
					fieldGlobalData2.initializeMethod = null;
					fieldGlobalData2.initialized = null;
					fieldGlobalData = fieldGlobalData2;
				}
				if (fieldGlobalData != null)
				{
					fieldGlobalData.next = null;
				}
				fields = null;
			}
			if (methods != null)
			{
				MANR.MethodGlobalData methodGlobalData = null;
				for (MANR.MethodGlobalData methodGlobalData2 = methods; methodGlobalData2 != null; methodGlobalData2 = methodGlobalData2.next)
				{
					if (methodGlobalData != null)
					{
						methodGlobalData.next = null;
					}
					methodGlobalData2.checkedForNull = null;
					methodGlobalData2.dereferenced = null;
					methodGlobalData2.method = null;
					methodGlobalData2.@params = null;
					methodGlobalData2.returnsNull = null;
					methodGlobalData = methodGlobalData2;
				}
				if (methodGlobalData != null)
				{
					methodGlobalData.next = null;
				}
				methods = null;
			}
		}

		/// <summary>
		/// Adds pd's own dereference positions under msg, then follows its forwarding edges into
		/// callee parameters that are dereferenced. With the default maxDeep of 2, calls at depths
		/// 0 to 3 report positions, but only depths 0 to 2 recurse further.
		/// </summary>
		private void findIndirectDereferences(AptMethod method, MANR.MethodGlobalData.ParameterData pd, IAuditMessage msg, int deep)
		{
			if (pd.dereferenced.size() > 0)
			{
				int i = 0;
				int count = pd.dereferenced.size();
				while (i < count)
				{
					message(msg, (AptPosition)pd.dereferenced.get(i), "AuditMANR.11", null);
					i++;
				}
			}
			if (deep > maxDeep)
			{
				return;
			}
			// visited marks pd as on the current path, so isDereferenced on a callee parameter
			// that forwards back to pd answers false and the cycle stops; the flag is cleared
			// before returning.
			pd.visited = true;
			int j = 0;
			int passedCount = pd.passedTo.size();
			while (j < passedCount)
			{
				MANR.MethodGlobalData.PassedToMethod passedToMethod = (MANR.MethodGlobalData.PassedToMethod)pd.passedTo.get(j);
				if (passedToMethod.pos < passedToMethod.called.@params.Length)
				{
					MANR.MethodGlobalData.ParameterData parameterData = passedToMethod.called.@params[passedToMethod.pos];
					if (parameterData.isDereferenced())
					{
						findIndirectDereferences(passedToMethod.called.method, parameterData, msg, deep + 1);
					}
				}
				j++;
			}
			pd.visited = false;
		}
	}
}
