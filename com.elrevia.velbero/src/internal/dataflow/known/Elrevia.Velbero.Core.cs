/*
 * Holds dataflow summaries for known methods and defines the addition, assignment, assume, cast
 * (AS) and bitwise-and tuples of a dataflow graph. KnownMethod turns each parameter's type, plus
 * an optional maybenull attribute from an XML element, into a value domain. At a call site it
 * returns its stored return domain, or a folded constant when every checked operand is constant.
 * The expression tuples share a two-phase pattern: propagateValues reads operand domains through
 * updateOperandValue, returns early when voidValues() holds, and stores a result with
 * setResultValue. constrain then works backward from an assumed result to narrowed operand values
 * in a ConstraintCollection. AssumeTuple starts that backward step by feeding the constant true
 * into the tuple or variable it tests, and records the outcome for the following block in a
 * ConstraintTable.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.known
{
	/** Stores processed information about a known method.
	 */
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/IKnownMethod;")]
	public partial class KnownMethod:com.elrevia.velbero.apt.AptAuditData, com.elrevia.velbero.dataflow.IKnownMethod
	{
		private com.elrevia.velbero.apt.AptMethod _declaration;

		private bool      _hasSideEffects;
		/// <summary>
		/// When set, propagateValues tries to fold a call whose checked operands are all constant
		/// into a constant, instead of returning returnValue.
		/// </summary>
		private bool      _commonMonotoneFlag;
		private KnownClass   _containingClass;
		/// <summary>
		/// Domain for the method's return value. _processParameter writes it when paramNo is
		/// negative. getReturnValue returns it unchanged, and so does propagateValues when no
		/// folding applies.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptValueDomain returnValue;
		private java.lang.reflect.Method _method;
		private System.String _methodName;
		private System.String _signature;
		/// <summary>
		/// Per-parameter value-type indicator, indexed by parameter number. _processParameter fills
		/// it from the built domain's getValueType(), and _processType writes it directly for the
		/// double, float, boolean and void kinds. It must already be allocated to the parameter
		/// count before either method writes a slot.
		/// </summary>
		private int[] _parameterValidValueTypeIndicators;
		/// <summary>
		/// Per-parameter primitive class. In _processType only the double, float, boolean and void
		/// kinds write here, so the other slots keep their previous contents.
		/// </summary>
		private java.lang.Class[] _referencedParameterTypes;
		/// <summary>
		/// Per-parameter domain read by getParameterValue. The three-argument _processParameter
		/// fills slots for object-like kinds, while _processType writes no domain for the double,
		/// float, boolean and void kinds.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptValueDomain[] _parameterValueDomains;

		/// <summary>
		/// Builds an object domain for a reference-typed parameter or return value. A paramNo of 0
		/// or more selects a parameter slot and a negative paramNo means the return value, so one
		/// body serves both.
		/// </summary>
		private void  _processParameter(int paramNo, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.util.XMLParser.Element paramElement)
		{
			// Stays at 12 when there is no element, no maybenull attribute, or an attribute value
			// other than yes or no.
			int objectMask = 12;

			if (paramElement != null)
			{
				System.String maybenull = paramElement.getAttribute("maybenull");
				if (maybenull != null)
				{
					// System.String == compares contents in C#, so this matches the attribute text
					// and not a reference.
					if (maybenull == "yes")
						objectMask = 13;
					else if (maybenull == "no")
						objectMask = 10;
				}
			}

			com.elrevia.velbero.dataflow.values.AptValueDomain param1;

			// Arrays also pass a length domain, the default one for array indices, as a fourth
			// argument to build.
			if (!type.isArray())
			{
				param1 = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(objectMask, type, type);
			}
			else
			{
				param1 = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(objectMask, type, type, com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex());
			}

			if (paramNo >= 0)
			{
				// The indicator is read from the domain just built, so the two arrays stay
				// consistent for this slot.
				_parameterValidValueTypeIndicators[paramNo] = param1.getValueType();
				_parameterValueDomains[paramNo] = param1;
			}
			else
			{
				// A negative paramNo replaces any earlier return domain.
				returnValue = param1;
			}
		}


		/// <summary>
		/// Dispatches on the type kind. Primitive kinds pass an indicator, the primitive class and
		/// the inclusive value range to another _processParameter overload. Kinds 123, 125 and 129
		/// go to the object path above. Double, float, boolean and void only record an indicator
		/// and a class. For example, the kind paired with java.lang.Short.TYPE passes the range
		/// -32768 to 32767.
		/// </summary>
		private void  _processType(int paramNo, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.util.XMLParser.Element annotatedParam)
		{
			switch ((type).getKind())
			{
				// Each range is the Java primitive's bounds, e.g. -128 to 127 for byte; char runs
				// from 0 to 65535 because it is unsigned.
				case 110:  _processParameter(paramNo, 1, java.lang.Byte.TYPE, -128L, 127L, annotatedParam);
					break;
				
				case 112:  _processParameter(paramNo, 3, java.lang.Short.TYPE, -32768L, 32767L, annotatedParam);
					break;
				
				case 114:  _processParameter(paramNo, 9, java.lang.Character.TYPE, 0L, 65535L, annotatedParam);
					break;
				
				case 115:  _processParameter(paramNo, 5, java.lang.Integer.TYPE, -2147483648L, 2147483647L, annotatedParam);
					break;
				
				case 117:  _processParameter(paramNo, 7, java.lang.Long.TYPE, System.Int64.MinValue, System.Int64.MaxValue, annotatedParam);
					break;
				
				// For a return value (negative paramNo) nothing is recorded here, so returnValue
				// keeps whatever it held before.
				case 120:  if (paramNo >= 0)
					{
						_parameterValidValueTypeIndicators[paramNo] = 11;
						_referencedParameterTypes[paramNo] = java.lang.Double.TYPE;
					}
					break;
				
				case 119:  if (paramNo >= 0)
					{
						_parameterValidValueTypeIndicators[paramNo] = 10;
						_referencedParameterTypes[paramNo] = java.lang.Float.TYPE;
					}
					break;
				
				case 121:  if (paramNo >= 0)
					{
						_parameterValidValueTypeIndicators[paramNo] = 13;
						_referencedParameterTypes[paramNo] = java.lang.Boolean.TYPE;
					}
					break;
				
				// These three kinds share the object path, which handles arrays separately through
				// type.isArray().
				case 123:  _processParameter(paramNo, type, annotatedParam);
					break;
				
				case 125:  _processParameter(paramNo, type, annotatedParam);
					break;
				
				case 129:  _processParameter(paramNo, type, annotatedParam);
					break;
				
				case 109:  if (paramNo >= 0)
					{
						_parameterValidValueTypeIndicators[paramNo] = 17;
						_referencedParameterTypes[paramNo] = java.lang.Void.TYPE;
					}
					break;
				
				// Any other kind is only logged. No slot is written, so that parameter's entries
				// keep their previous values.
				default: 
					com.elrevia.velbero.@internal.core.ErrorLog.log(1, com.elrevia.velbero.@internal.core.Messages.getString("KnownMethod.Strange_character_in_signature___3"));
					break;
				
			}
		}
		/// <summary>
		/// When _commonMonotoneFlag is set and the checked operands are all constant, returns a
		/// constant result; otherwise returns the declared return domain. The loop starts at index
		/// 1, so operands[0] is never tested: with operands [a, 3, 5], folding happens whatever a
		/// holds.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain propagateValues(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple t)
		{
			if (_commonMonotoneFlag)
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = t.operands();
				bool allConstant = true;
				for (int i = 1; i < operands.Length; i++)
				{
					if (!operands[i].isConstant())
					{
						allConstant = false;
						break;
					}
				}
				// _getConstantReturnValue receives the whole tuple and works out the folded value
				// from it.
				if (allConstant)
					return _getConstantReturnValue(t);
			}
			
			return returnValue;
		}

		/// <summary>
		/// Calls to a known method add no backward constraints on their operands.
		/// </summary>
		public virtual void  constrain(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple t, com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
		}

		public virtual bool hasSideEffect()
		{
			return _hasSideEffects;
		}

		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain getReturnValue()
		{
			return returnValue;
		}

		/// <summary>
		/// Out-of-range indices, including negative ones, yield null instead of throwing.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain getParameterValue(int arg)
		{
			if ((arg >= 0 && arg < _parameterValueDomains.Length))
				return _parameterValueDomains[arg];
			return null;
		}

		
		public virtual com.elrevia.velbero.apt.AptDeclaration getDeclaration()
		{
			return _declaration;
		}
	}
}

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	/// <summary> This class corresponds to '+' in AptExpression.
	/// Code:  '4'
	/// mnemo: "ADD"
	/// </summary>
	public class AddTuple:ExprTuple
	{
		public override System.String mnemo()
		{
			return "ADD";
		}

		/// <summary>
		/// Computes the sum only when both sides belong to the same family: two integral domains,
		/// two floating-point domains, or a string on the left with any object domain on the right.
		/// Every other pairing, such as integral plus floating-point, yields BadDomain.
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain left = updateOperandValue(LOPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain right = updateOperandValue(ROPERAND);
			
			// Both operand values are refreshed before this check, so they are current even when
			// the result is left unset.
			if (voidValues())
				return ;
			
			com.elrevia.velbero.dataflow.values.AptValueDomain adder;
			
			if ((left is com.elrevia.velbero.dataflow.values.AptIntegralDomain) && (right is com.elrevia.velbero.dataflow.values.AptIntegralDomain))
			{
				adder = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) left).doADD((com.elrevia.velbero.dataflow.values.AptIntegralDomain) right);
			}
			else if ((left is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) && (right is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain))
			{
				adder = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) left).doADD((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) right);
			}
			else if ((left is com.elrevia.velbero.dataflow.values.AptObjectDomain) && (right is com.elrevia.velbero.dataflow.values.AptObjectDomain))
			{
				com.elrevia.velbero.dataflow.values.AptObjectDomain ol = (com.elrevia.velbero.dataflow.values.AptObjectDomain) left;
				com.elrevia.velbero.dataflow.values.AptObjectDomain or = (com.elrevia.velbero.dataflow.values.AptObjectDomain) right;
				
				// Only a left string operand allows concatenation; the right side may be any
				// object domain.
				if (ol.isStringDomain())
				{
					// Constant strings and non-constant string domains are cast to different
					// classes, each with its own doADD.
					if (ol.isConstant())
						adder = ((com.elrevia.velbero.@internal.dataflow.values.StringConstant) ol).doADD(or);
					else
						adder = ((com.elrevia.velbero.@internal.dataflow.values.StringDomain) ol).doADD(or);
				}
				else
				{
					adder = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
				}
			}
			else
			{
				adder = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
			}
			
			setResultValue(adder);
		}
		
		
		/// <summary>
		/// Narrows each variable operand from the assumed result. The helper runs once per variable
		/// operand with the two values swapped, so in x + y both x and y can be narrowed.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			// No constraints are derived when the result is not good.
			if (!goodResult())
				return ;
			
			com.elrevia.velbero.dataflow.flowgraph.IVal loperand = operand(LOPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain left_value = operandValue(LOPERAND);
			com.elrevia.velbero.dataflow.flowgraph.IVal roperand = operand(ROPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain right_value = operandValue(ROPERAND);
			
			
			if (loperand is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) loperand, left_value, right_value, coll);
			}
			if (roperand is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) roperand, right_value, left_value, coll);
			}
		}
		
		
		/// <summary>
		/// Solves result = op + other for op, narrowing op to (result - other) intersected with its
		/// current domain. For example, result [10, 20], a constant other of 3 and current [0, 100]
		/// give [7, 17]. A null value in any of the three stops the step.
		/// </summary>
		private static void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain result, com.elrevia.velbero.dataflow.flowgraph.IVar the_var, com.elrevia.velbero.dataflow.values.AptValueDomain op_value, com.elrevia.velbero.dataflow.values.AptValueDomain other_value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if ((op_value == null) || (other_value == null) || (result == null))
				return ;
			
			// Integral narrowing requires a constant other_value; otherwise nothing is added. The
			// floating-point branch below has the same requirement.
			if (result is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				if (other_value.isConstant())
				{
					com.elrevia.velbero.dataflow.values.AptIntegralDomain r = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) result;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain current = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op_value;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain other = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) other_value;
					
					com.elrevia.velbero.dataflow.values.AptIntegralDomain subtractor = r.doSUB(other);
					
					constrainOperand(the_var, subtractor.intersect(current), coll);
				}
			}
			else if ((result is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) && other_value.isConstant())
			{
				com.elrevia.velbero.dataflow.values.AptFloatingPointDomain r = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) result;
				com.elrevia.velbero.dataflow.values.AptFloatingPointDomain current = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) op_value;
				com.elrevia.velbero.dataflow.values.AptFloatingPointDomain other = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) other_value;
				
				com.elrevia.velbero.dataflow.values.AptFloatingPointDomain subtractor = r.doSUB(other);
				
				constrainOperand(the_var, subtractor.intersect(current), coll);
			}
		}
		public override int getCode()
		{
			return 4;
		}
		
		public AddTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	/// <summary> This class corresponds to an assignment, ie, assignment-related AptExpressions.
	/// Code:  '31' 
	/// mnemo: "ASG"
	/// </summary>
	public class AssignmentTuple:ExprTuple
	{
		/// <summary> 
		/// post-increment (++) assignment flag.
		/// </summary>
		public const int POST_INC = 0x1;
		/// <summary> 
		/// post-decrement (--) assignment flag.
		/// </summary>
		public const int POST_DEC = 0x2;
		/// <summary>
		/// Assignment flag indicating that the assigned value is null.
		/// </summary>
		public const int ASSIGN_TO_ZERO = 0x4; // assign to null
		
		/// <summary>
		/// Bit flags from the constants above. The constructor sets them, and propagateValues
		/// recomputes ASSIGN_TO_ZERO on every pass.
		/// </summary>
		private int specialFlags = 0;
		
		public override System.String mnemo()
		{
			return "ASG";
		}
		
		/// <summary>
		/// The result is the operand value unchanged. The only extra work is keeping ASSIGN_TO_ZERO
		/// in step with whether that value is null.
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain right = updateOperandValue(LOPERAND);
			
			if (voidValues())
				return ;
			
			com.elrevia.velbero.dataflow.values.AptValueDomain new_value = right;

			// The flag is cleared before the test, so a later pass where the value is no longer
			// null drops it instead of keeping it from an earlier pass.
			specialFlags = specialFlags & ~ASSIGN_TO_ZERO;
			
			// The null test applies to the new right-hand side, which setResultValue stores as the
			// result value below.
			com.elrevia.velbero.dataflow.values.AptValueDomain result_value = new_value;

			if ((result_value is com.elrevia.velbero.dataflow.values.AptObjectDomain) && ((com.elrevia.velbero.dataflow.values.AptObjectDomain) result_value).isNull())
			{
				specialFlags = specialFlags | ASSIGN_TO_ZERO;
			}

			setResultValue(new_value);
		}

		/// <summary>
		/// Passes the assumed value back to the operand when it is a Var; other IVal kinds receive
		/// nothing.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain valueArg, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			
			com.elrevia.velbero.dataflow.flowgraph.IVal ival = operand(LOPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain value = valueArg;
			
			if (ival is com.elrevia.velbero.@internal.dataflow.flowgraph.Var)
			{
				com.elrevia.velbero.@internal.dataflow.flowgraph.Var v = (com.elrevia.velbero.@internal.dataflow.flowgraph.Var) ival;
				int vkind = v.getVariableKind();
				// Only variable kinds 2 and 3 get the post-increment or post-decrement adjustment;
				// other kinds receive the value as given.
				if (vkind == 2 || vkind == 3)
				{
					// This is an equality test, not a bit test. The adjustment runs only when
					// POST_INC is the only flag set, so POST_INC combined with ASSIGN_TO_ZERO
					// skips it.
					if (specialFlags == POST_INC)
					{
						// Domains that are neither integral nor floating-point pass through
						// unchanged.
						if (value is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
						{
							value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) value).doINC();
						}
						else if (value is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
						{
							value = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) value).doINC();
						}
					}
					else if (specialFlags == POST_DEC)
					{
						if (value is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
						{
							value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) value).doDEC();
						}
						else if (value is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
						{
							value = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) value).doDEC();
						}
					}
				}
				constrainOperand(v, value, coll);
			}
		}
		
		/// <param name="leftOperand">[left] AssignmentTuple operand and result variable.
		/// Should always be an IVar.
		/// </param>
		/// <param name="rightOperand">[right] operand.
		/// This can be constant or LVal.
		/// </param>
		/// <param name="prevTuple">The previous IDataflowTuple.
		/// </param>
		public AssignmentTuple(com.elrevia.velbero.dataflow.flowgraph.IVar leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			// The right operand becomes the single operand, and the left side becomes the result
			// variable rather than an operand.
			setupOperand(rightOperand);
			setResultVar(leftOperand);
			specialFlags = 0;
		}
		
		public override int getCode()
		{
			return 31;
		}
		
		/// <param name="operandVal">[left] AssignmentTuple operand.
		/// Should always be an IVar.
		/// </param>
		/// <param name="prevTuple">The previous IDataflowTuple.
		/// </param>
		public AssignmentTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			// This form sets no result variable.
			setupOperand(operandVal);
			specialFlags = 0;
		}
		
		public AssignmentTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, int specialFlags, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
			// Flags are stored as given, e.g. POST_INC or POST_DEC, and constrain tests them
			// later.
			this.specialFlags = specialFlags;
		}
		
		/// <summary> It may be useful when AssignmentTuple has to perform some operation 
		/// apart from a simple assignment.
		/// </summary>
		public virtual int getFlags()
		{
			return specialFlags;
		}
	}
}

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	/// <summary>
	/// Tuple asserting that its operand is true. It has no targets and no result, yet reports
	/// transfersControl, and computeConstraints records the operand as true for the block that
	/// follows it.
	/// </summary>
	public class AssumeTuple:Tuple
	{
		/// <param name="prevTuple">The previous IDataflowTuple.
		/// </param>
		public AssumeTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject):base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}

		public override int getCode()
		{
			return 60;
		}
		public override com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets()
		{
			return null;
		}
		
		public override com.elrevia.velbero.dataflow.flowgraph.ITuple getTarget(int targetNumber)
		{
			return null;
		}
		
		public override com.elrevia.velbero.dataflow.flowgraph.IVar result()
		{
			return null;
		}
		
		public override com.elrevia.velbero.dataflow.values.AptValueDomain resultValue()
		{
			return null;
		}
		
		public override bool isTarget()
		{
			return false;
		}
		
		public override bool transfersControl()
		{
			return true;
		}
		
		public override System.String mnemo()
		{
			return "ASSUME";
		}
		
		
		/// <summary>
		/// Only refreshes the operand value, since there is no result to set.
		/// </summary>
		public override void  propagateValues()
		{
			updateOperandValue(LOPERAND);
		}
		public override void  computeConstraints(com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintTable table)
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple nt = getNext();
			// Without a following tuple there is no block to attach constraints to.
			if (nt == null)
				return ;
			com.elrevia.velbero.dataflow.flowgraph.IBasicBlock trueblock = getNext().basicBlock();
			
			com.elrevia.velbero.dataflow.flowgraph.IVal c = operand(LOPERAND);

			// Value kind 1 is cast to IVar below; other value kinds add nothing.
			if ( c . getValueKind () == 1 )
			{
				com.elrevia.velbero.dataflow.flowgraph.IVar var = (com.elrevia.velbero.dataflow.flowgraph.IVar) c;
				int vvk = var.getVariableKind();
				// Variable kind 1 is cast to ITempVariable. Its source tuple's own constrain works
				// out which operand values make it true, and that collection is attached to the
				// next block.
				if (vvk == 1)
				{
					com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tupleToConstrain = (com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple) ((com.elrevia.velbero.dataflow.flowgraph.ITempVariable) var).sourceTuple();
					com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection cc = new com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection();
					tupleToConstrain.constrain(com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue(), cc);
					table.include(trueblock, cc);
				}
				else if (vvk == 2 || vvk == 3)
				{
					int vi = ((com.elrevia.velbero.@internal.dataflow.flowgraph.Var) var).getVarIndex();
					table.include(trueblock, vi, com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue());
				}
			}
		}
	}

}

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class AsTuple:ExprTuple
	{
		/// <summary>
		/// Target type of the cast; getTypeReference returns it and propagateValues uses it as
		/// requestedType.
		/// </summary>
		private com.elrevia.velbero.apt.AptType _type;
		
		public override System.String mnemo()
		{
			return "AS";
		}
		
		/// <summary>
		/// Builds the cast result by backEndType(): cases 14 and 15 give object domains, case 16
		/// string domains, and case 15 also carries an array length domain. A value whose type
		/// derives from the requested type (in case 15, is assignable to it) keeps its mask and
		/// symbolic value. A constant that does not fit becomes a constant holding null, and a
		/// non-constant that does not fit gets 4 ORed into its mask. Other backEndType values give
		/// BadDomain.
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain value = updateOperandValue(LOPERAND);
			
			com.elrevia.velbero.dataflow.values.AptValueDomain cast_result = null;
			
			if (voidValues())
				return ;
			
			com.elrevia.velbero.apt.AptType requestedType = getTypeReference();

			switch (backEndType())
			{
				
				case 14:  if (value is com.elrevia.velbero.dataflow.values.AptObjectDomain)
						{
							com.elrevia.velbero.dataflow.values.AptObjectDomain v1 = (com.elrevia.velbero.dataflow.values.AptObjectDomain) value;
							com.elrevia.velbero.apt.AptType v1t = (v1).frontEndType();
							// With no known source type nothing can be kept, so the default domain
							// for requestedType is used.
							if (v1t == null)
							{
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(requestedType);
							}
							else if (v1t.isDerivedFrom(requestedType))
							{
								// Both branches below are followed by copying v1's symbolic value,
								// so a cast that fits keeps its link to the original value.
								if (value is com.elrevia.velbero.dataflow.values.AptObjectConstant)
								{
									// The constant keeps its value but is retyped to
									// requestedType.
									cast_result = new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(requestedType, ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant) value).getValue());
								}
								else
								{
									cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(v1.getMask(), requestedType, v1t);
								}
								((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) cast_result).setSymbolicValue(((com.elrevia.velbero.dataflow.values.AptValueDomain) v1).getSymbolicValue());
							}
							else if (value is com.elrevia.velbero.dataflow.values.AptObjectConstant)
							{
								cast_result = new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(requestedType, null);
							}
							else
							{
								// The mask is widened with 4, and requestedType becomes the
								// front-end type as well.
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(v1.getMask() | 4, requestedType, requestedType);
							}
						}
						else
						{
							cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(requestedType);
						}
						break;
				
				case 16:  if (value is com.elrevia.velbero.dataflow.values.AptObjectDomain)
						{
							com.elrevia.velbero.dataflow.values.AptObjectDomain v1 = (com.elrevia.velbero.dataflow.values.AptObjectDomain) value;
							com.elrevia.velbero.apt.AptType v1t = (v1).frontEndType();
							if (v1t == null)
							{
								cast_result = com.elrevia.velbero.@internal.dataflow.values.StringDomain.getDefault(requestedType);
							}
							else if (v1t.isDerivedFrom(requestedType))
							{
								if (value is com.elrevia.velbero.dataflow.values.AptObjectConstant)
								{
									// Here the constant becomes a StringConstant carrying the same
									// string payload, retyped to requestedType.
									cast_result = new com.elrevia.velbero.@internal.dataflow.values.StringConstant(requestedType, (System.String)((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant) value).getValue());
								}
								else
								{
									cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(v1.getMask(), requestedType, v1t);
								}
								((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) cast_result).setSymbolicValue(((com.elrevia.velbero.dataflow.values.AptValueDomain) v1).getSymbolicValue());
							}
							else if (value is com.elrevia.velbero.dataflow.values.AptObjectConstant)
							{
								cast_result = new com.elrevia.velbero.@internal.dataflow.values.StringConstant(requestedType, null);
							}
							else
							{
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build( v1.getMask() | 4, requestedType, requestedType);
							}
						}
						else
						{
							cast_result = com.elrevia.velbero.@internal.dataflow.values.StringDomain.getDefault(requestedType);
						}
						break;
				
				// This case tests the concrete ObjectDomain class, which is where
				// arrayLengthDomain is read from.
				case 15:  if (value is com.elrevia.velbero.@internal.dataflow.values.ObjectDomain)
						{
							com.elrevia.velbero.@internal.dataflow.values.ObjectDomain v1 = (com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) value;
							com.elrevia.velbero.apt.AptType v1t = (v1).frontEndType();
							if (v1t == null)
							{
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(requestedType);
							}
							else if (v1t.isAssignableTo(requestedType))
							{
								// The array length domain is kept when present, and otherwise the
								// default array-index domain is supplied, so this result always
								// carries one.
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(v1.getMask(), requestedType, v1t, (v1.arrayLengthDomain() != null) ? v1.arrayLengthDomain() : com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex());
								((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) cast_result).setSymbolicValue(((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) v1).getSymbolicValue());
							}
							else if (value is com.elrevia.velbero.dataflow.values.AptObjectConstant)
							{
								cast_result = new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(requestedType, null);
							}
							else
							{
								cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build( v1.getMask() | 4, requestedType, requestedType, (v1.arrayLengthDomain() != null) ? v1.arrayLengthDomain() : com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex());
							}
						}
						else
						{
							cast_result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(requestedType);
						}
						break;
				
				default: 
					cast_result = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
				
			}
			
			setResultValue(cast_result);
		}

		/// <summary>
		/// A cast adds no backward constraints on its operand.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			return ;
		}
		
		public override int getCode()
		{
			return 63;
		}
		
		/// <param name="targetType">type of the expression within the cast expression.
		/// </param>
		public AsTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.apt.AptType targetType, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
			_type = targetType;
		}
		
		public override com.elrevia.velbero.apt.AptType getTypeReference()
		{
			return _type;
		}
	}
}

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	/// <summary> This class corresponds to '&' in AptCBinaryExpression when the left or
	/// right operand has integral  values.
	/// Code:  '12' 
	/// mnemo: "BAND"
	/// </summary>
	/// <seealso cref="com.elrevia.velbero.dataflow.values.IAptIntegralDomain">
	/// </seealso>
	public class BitAndTuple:ExprTuple
	{
		/// <summary>
		/// Same structure as addition: each variable operand is narrowed, using the other operand's
		/// value as the known side.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			
			com.elrevia.velbero.dataflow.flowgraph.IVal loperand = operand(LOPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain left_value = operandValue(LOPERAND);
			com.elrevia.velbero.dataflow.flowgraph.IVal roperand = operand(ROPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain right_value = operandValue(ROPERAND);
			
			
			if (loperand is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) loperand, left_value, right_value, coll);
			}
			if (roperand is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) roperand, right_value, left_value, coll);
			}
		}
		
		
		/// <summary>
		/// Narrows op from result = op &amp; other. Value types 1 through 8 take the integral path,
		/// which needs a constant other of the same value type. Value type 13 takes the boolean
		/// path.
		/// </summary>
		private static void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain result, com.elrevia.velbero.dataflow.flowgraph.IVar the_var, com.elrevia.velbero.dataflow.values.AptValueDomain op_value, com.elrevia.velbero.dataflow.values.AptValueDomain other_value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			switch (the_var.getValueType())
			{
				
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					// Operands of differing value types are left unconstrained.
					if (other_value.getValueType() != op_value.getValueType())
						return ;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain r = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) result;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain current = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op_value;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain other = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) other_value;
					// Only a single-valued other operand, where low equals high, is used.
					if (other.getLowValue() == other.getHighValue())
					{
						long c = other.getLowValue();
						// c ^ -1 equals ~c. Where c has a 0 bit, the result bit is 0 whatever op
						// holds, so those bits are filled from the type's extreme values. Where c
						// has a 1 bit, the result bit equals op's bit, so the result bounds carry
						// over. With c = 0xFF, every bit above the low eight comes from
						// minTypeValue or maxTypeValue.
						long minVal = r.getLowValue() | ((c ^ - 1) & current.minTypeValue());
						long maxVal = r.getHighValue() | ((c ^ - 1) & current.maxTypeValue());
						// Bits that are 1 in the result must be 1 in op, so the ones mask passes
						// over whole. The zero mask is kept only where c is 1, since elsewhere a
						// result 0 says nothing about op.
						long onesMask = r.getOnesBitMask();
						long zeroMask = r.getZeroBitMask() & c;
						com.elrevia.velbero.dataflow.values.AptIntegralDomain newIntD = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(the_var.getValueType(), minVal, maxVal, zeroMask, onesMask, 3);
						// Intersecting with current ensures op never gets wider than what is
						// already known.
						constrainOperand(the_var, newIntD.intersect(current), coll);
					}
					break;
				
				
				// A true result means both operands were true. A false result with the other
				// operand constant true means this operand was false. In both cases op takes the
				// result's value; a false result with an unknown other operand gives nothing.
				case 13:  
					if (result.isConstant())
					{
						System.Boolean operand = ((com.elrevia.velbero.dataflow.values.AptBooleanConstant) result).getValue();
						if (operand || other_value.isConstant() && ((com.elrevia.velbero.dataflow.values.AptBooleanConstant) other_value).getValue())
							constrainOperand(the_var, result, coll);
					}
					break;
				}
		}
		public override int getCode()
		{
			return 12;
		}
		
		public BitAndTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}

		public override System.String mnemo()
		{
			return "BAND";
		}
		
		/// <summary>
		/// Integral operands use doBAND and boolean operands use the logical doAND. Any other
		/// pairing passes the left value through unchanged.
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain left = updateOperandValue(LOPERAND);
			com.elrevia.velbero.dataflow.values.AptValueDomain right = updateOperandValue(ROPERAND);
			
			if (voidValues())
				return ;
			
			com.elrevia.velbero.dataflow.values.AptValueDomain bitAnder;
			
			// When both operands are variables and hasSymbolicValue links either one to the other,
			// the result takes the left operand's value directly, since x & x equals x.
			if ((operand(LOPERAND) is com.elrevia.velbero.dataflow.flowgraph.IVar) && (operand(ROPERAND) is com.elrevia.velbero.dataflow.flowgraph.IVar) && (hasSymbolicValue(operand(LOPERAND), ROPERAND) || hasSymbolicValue(operand(ROPERAND), LOPERAND)))
			{
				bitAnder = operandValue(LOPERAND);
			}
			else if ((left is com.elrevia.velbero.dataflow.values.AptIntegralDomain) && (right is com.elrevia.velbero.dataflow.values.AptIntegralDomain))
			{
				bitAnder = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) left).doBAND((com.elrevia.velbero.dataflow.values.AptIntegralDomain) right);
			}
			else if ((left is com.elrevia.velbero.dataflow.values.AptBooleanDomain) && (right is com.elrevia.velbero.dataflow.values.AptBooleanDomain))
			{
				bitAnder = ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) left).doAND((com.elrevia.velbero.dataflow.values.AptBooleanDomain) right);
			}
			else
			{
				bitAnder = left;
			}
			
			setResultValue(bitAnder);
		}
	}
}
