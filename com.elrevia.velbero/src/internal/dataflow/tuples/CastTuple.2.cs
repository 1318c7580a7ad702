/*
 * Computes abstract values for a one-operand cast in a dataflow graph, in both directions.
 * propagateValues reads the operand's domain, switches first on this tuple's back-end type (the
 * destination) and then on the operand's value type, and builds a constant, a range domain, or a
 * fallback domain that it stores with setResultValue. constrain goes the other way: it takes a
 * domain for the cast's result, rebuilds it in the operand's own value type, and intersects it
 * with the operand's current domain. It registers that intersection on the operand only when the
 * operand is an IVar. The target type given to a constructor is kept in one field and returned by
 * getTypeReference; the object, string and array branches read it to type their results.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.util;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	/// <summary>
	/// Cast node: the base class holds the back-end type that selects the destination kind, and
	/// this class adds the reference target type.
	/// </summary>
	public class CastTuple:ExprTuple
	{
		
		// Return the mnemonic of this tuple.
		public override System.String mnemo()
		{
			return "CAST";
		}
		
		
		// Propagate values from operand value to result value.
		// I'm doing a lousy job of honoring bitmasks here.
		public override void  propagateValues()
		{
			// Destination kind. The outer switch dispatches on it, while each inner switch
			// dispatches on the operand's own value type.
			int type = backEndType();
			// The operand value is fetched before the voidValues check; when that check is true
			// the method returns without calling setResultValue, so the result keeps whatever it
			// held before.
			AptValueDomain opValue = updateOperandValue(0);
			// Every branch of the switch below assigns d before the single setResultValue call at
			// the end.
			AptValueDomain d = null;
			
			if (voidValues())
				return ;
			
			switch (type)
			{
				
				
				case AptType.I1:  // sbyte
				
				// Inner switches share one pattern: the same type passes through, other integral
				// types and the two floating types are converted, and anything else gives
				// BadDomain.
				switch (opValue.getValueType())
				{
					
					
					case AptType.I1:  // sbyte
					
					// Identity cast: the operand's domain object itself becomes the result, with
					// no new domain built.
					d = opValue;
					break;
					
					
					
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					// A constant keeps its value in getLowValue, and the explicit sbyte cast keeps
					// the low 8 bits when unchecked; for example 300 (0x12C) becomes 0x2C = 44,
					// and 200 becomes -56.
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.I1Constant((System.SByte) val);
					}
					else
					{
						// A range that fits sbyte is kept, but if either bound is outside
						// -128..127 the whole result widens to -128..127, because truncation can
						// wrap values anywhere. For example [-5, 20] stays, while [100, 200]
						// becomes [-128, 127].
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						if (lowv < SByte.MinValue || lowv > SByte.MaxValue || highv < SByte.MinValue || highv > SByte.MaxValue)
						{
							lowv = SByte.MinValue;
							highv = SByte.MaxValue;
						}
						// The operand's zero and ones bit masks are cut to the low 8 bits, the
						// width of the destination.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I1, lowv, highv, id.getZeroBitMask() & 0xFF, id.getOnesBitMask() & 0xFF, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// The double is turned into an int by Utilities.doubleToInt and then cast
						// to sbyte, so the same low-8-bit truncation applies.
						d = new com.elrevia.velbero.@internal.dataflow.values.I1Constant((System.SByte) Utilities.doubleToInt(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						// Floating bounds go through Utilities.doubleToLong and get the same
						// fit-or-widen check. Both bit masks are passed as 0 because a floating
						// operand carries none.
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < SByte.MinValue || lowv > SByte.MaxValue || highv < SByte.MinValue || highv > SByte.MaxValue)
						{
							lowv = SByte.MinValue;
							highv = SByte.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I1, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						// Operand kinds that are neither integral nor floating, such as booleans
						// or objects, give BadDomain rather than a guessed range.
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.U1:  // byte
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.U1:  // byte
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// Masking with 0xFF keeps the value in 0..255, which fits the Int16 the
						// constructor takes; for example -1 becomes 255 and 257 becomes 1.
						d = new com.elrevia.velbero.@internal.dataflow.values.U1Constant((System.Int16) (val & 0xFF));
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// Byte.MinValue is 0, so any negative bound forces widening. For example
						// [-1, 10] becomes [0, 255], and [3, 9] is kept.
						if (lowv < Byte.MinValue || lowv > Byte.MaxValue || highv < Byte.MinValue || highv > Byte.MaxValue)
						{
							lowv = Byte.MinValue;
							highv = Byte.MaxValue;
						}
						// The bit masks are cut to 8 bits, the same as for sbyte.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U1, lowv, highv, id.getZeroBitMask() & 0xFF, id.getOnesBitMask() & 0xFF, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// The same 0xFF masking is applied after doubleToInt.
						d = new com.elrevia.velbero.@internal.dataflow.values.U1Constant((System.Int16) (Utilities.doubleToInt(dval) & 0xFF));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < Byte.MinValue || lowv > Byte.MaxValue || highv < Byte.MinValue || highv > Byte.MaxValue)
						{
							lowv = Byte.MinValue;
							highv = Byte.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U1, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.I2:  // short
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.I2:  // short
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// The Int16 cast keeps the low 16 bits; for example 70000 becomes 70000 -
						// 65536 = 4464.
						d = new com.elrevia.velbero.@internal.dataflow.values.I2Constant((System.Int16) val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// If either bound falls outside -32768..32767, the range widens to the
						// full short range.
						if (lowv < Int16.MinValue || lowv > Int16.MaxValue || highv < Int16.MinValue || highv > Int16.MaxValue)
						{
							lowv = Int16.MinValue;
							highv = Int16.MaxValue;
						}
						// The bit masks are cut to the low 16 bits.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I2, lowv, highv, id.getZeroBitMask() & 0xFFFF, id.getOnesBitMask() & 0xFFFF, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.I2Constant((System.Int16) Utilities.doubleToInt(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < Int16.MinValue || lowv > Int16.MaxValue || highv < Int16.MinValue || highv > Int16.MaxValue)
						{
							lowv = Int16.MinValue;
							highv = Int16.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I2, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.U2:  // ushort
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.U2:  // ushort
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// The cast binds tighter than &, so the value becomes an Int32 first and
						// is then masked to 0..65535; for example 65537 gives 1 and -1 gives
						// 65535.
						d = new com.elrevia.velbero.@internal.dataflow.values.U2Constant((System.Int32) val & 0xFFFF);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// If a bound is negative or above 65535, the range widens to 0..65535.
						if (lowv < UInt16.MinValue || lowv > UInt16.MaxValue || highv < UInt16.MinValue || highv > UInt16.MaxValue)
						{
							lowv = UInt16.MinValue;
							highv = UInt16.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U2, lowv, highv, id.getZeroBitMask() & 0xFFFF, id.getOnesBitMask() & 0xFFFF, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// Masking after doubleToInt keeps the argument within 0..65535.
						d = new com.elrevia.velbero.@internal.dataflow.values.U2Constant(Utilities.doubleToInt(dval) & 0xFFFF);
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < UInt16.MinValue || lowv > UInt16.MaxValue || highv < UInt16.MinValue || highv > UInt16.MaxValue)
						{
							lowv = UInt16.MinValue;
							highv = UInt16.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U2, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.I4:  // int
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.I4:  // int
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// The Int32 cast keeps the low 32 bits of the long; for example
						// 0x100000005 becomes 5.
						d = new com.elrevia.velbero.@internal.dataflow.values.I4Constant((System.Int32) val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// The bounds are compared as longs against the int range. The long literal
						// 0xFFFFFFFFL masks the bit masks to 32 bits without sign extension.
						if (lowv < Int32.MinValue || lowv > Int32.MaxValue || highv < Int32.MinValue || highv > Int32.MaxValue)
						{
							lowv = Int32.MinValue;
							highv = Int32.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I4, lowv, highv, id.getZeroBitMask() & 0xFFFFFFFFL, id.getOnesBitMask() & 0xFFFFFFFFL, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// doubleToInt already yields an int, so no further narrowing is applied
						// here.
						d = new com.elrevia.velbero.@internal.dataflow.values.I4Constant(Utilities.doubleToInt(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < Int32.MinValue || lowv > Int32.MaxValue || highv < Int32.MinValue || highv > Int32.MaxValue)
						{
							lowv = Int32.MinValue;
							highv = Int32.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I4, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.U4:  // uint
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.U4:  // uint
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// The constant is handed over as its low 32 bits in a signed Int32.
						d = new com.elrevia.velbero.@internal.dataflow.values.U4Constant((System.Int32) val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// UInt32 limits widen to long for the comparison, so the kept range is
						// 0..4294967295 and a negative bound forces the full range.
						if (lowv < UInt32.MinValue || lowv > UInt32.MaxValue || highv < UInt32.MinValue || highv > UInt32.MaxValue)
						{
							lowv = UInt32.MinValue;
							highv = UInt32.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U4, lowv, highv, id.getZeroBitMask() & 0xFFFFFFFFL, id.getOnesBitMask() & 0xFFFFFFFFL, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// The int from doubleToInt is passed to U4Constant unchanged.
						d = new com.elrevia.velbero.@internal.dataflow.values.U4Constant(Utilities.doubleToInt(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < UInt32.MinValue || lowv > UInt32.MaxValue || highv < UInt32.MinValue || highv > UInt32.MaxValue)
						{
							lowv = UInt32.MinValue;
							highv = UInt32.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U4, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.I8:  // long
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.I8:  // long
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// No range check is made for long: the long constant is passed straight to
						// I8Constant.
						d = new com.elrevia.velbero.@internal.dataflow.values.I8Constant(val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						// Bounds and both bit masks are carried over from the operand unchanged,
						// re-tagged as I8.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I8, id.getLowValue(), id.getHighValue(), id.getZeroBitMask(), id.getOnesBitMask(), 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// A constant goes through doubleToLong with no further narrowing.
						d = new com.elrevia.velbero.@internal.dataflow.values.I8Constant(Utilities.doubleToLong(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						// Both floating bounds are converted with doubleToLong and the masks are
						// zero, with no widening check.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.I8, Utilities.doubleToLong(far.getLowValue()), Utilities.doubleToLong(far.getHighValue()), 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.U8:  // ulong
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.U8:  // ulong
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// As with long, the constant's long value is passed through unchanged.
						d = new com.elrevia.velbero.@internal.dataflow.values.U8Constant(val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						// Bounds and bit masks are copied unchanged, re-tagged as U8.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U8, id.getLowValue(), id.getHighValue(), id.getZeroBitMask(), id.getOnesBitMask(), 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.U8Constant(Utilities.doubleToLong(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						// The floating bounds are converted by doubleToLong with zero masks, with
						// no range check.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.U8, Utilities.doubleToLong(far.getLowValue()), Utilities.doubleToLong(far.getHighValue()), 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.CHAR:  // char
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.CHAR:  // char
					
					d = opValue;
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// The char cast keeps the low 16 bits; for example 65601 becomes 65601 -
						// 65536 = 65.
						d = new com.elrevia.velbero.@internal.dataflow.values.CharConstant((System.Char) val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						long lowv = id.getLowValue(), highv = id.getHighValue();
						// Char limits compare as 0..65535, so char gets the same fit-or-widen rule
						// as ushort, including 16-bit masks.
						if (lowv < Char.MinValue || lowv > Char.MaxValue || highv < Char.MinValue || highv > Char.MaxValue)
						{
							lowv = Char.MinValue;
							highv = Char.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.CHAR, lowv, highv, id.getZeroBitMask() & 0xFFFF, id.getOnesBitMask() & 0xFFFF, 3);
					}
					break;
					
					
					
					case AptType.F4:  // float
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						double dval = ((AptFloatingPointDomain) opValue).getLowValue();
						// doubleToInt is applied first, and the char cast then takes its low 16
						// bits.
						d = new com.elrevia.velbero.@internal.dataflow.values.CharConstant((System.Char) Utilities.doubleToInt(dval));
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain far = (com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain) opValue;
						long lowv = Utilities.doubleToLong(far.getLowValue()), highv = Utilities.doubleToLong(far.getHighValue());
						if (lowv < Char.MinValue || lowv > Char.MaxValue || highv < Char.MinValue || highv > Char.MaxValue)
						{
							lowv = Char.MinValue;
							highv = Char.MaxValue;
						}
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(AptType.CHAR, lowv, highv, 0, 0, 3);
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.F4:  // float
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.F4:  // float
					
					d = opValue;
					break;
					
					
					
					case AptType.F8:  // double
					
					if (opValue.isConstant())
					{
						// The operand is read through DoubleDomain, and the Single cast rounds it
						// to the nearest float.
						double value = ((com.elrevia.velbero.@internal.dataflow.values.DoubleDomain) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.FloatConstant((System.Single) value);
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.DoubleDomain dd = (com.elrevia.velbero.@internal.dataflow.values.DoubleDomain) opValue;
						// Each bound is rounded to float on its own.
						d = com.elrevia.velbero.@internal.dataflow.values.FloatDomain.build((System.Single) (dd.getLowValue()), (System.Single) (dd.getHighValue()));
					}
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long val = ((AptIntegralDomain) opValue).getLowValue();
						// An integral constant's long value is passed straight to FloatConstant.
						d = new com.elrevia.velbero.@internal.dataflow.values.FloatConstant(val);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						// Long bounds cast to float can lose precision; for example 16777217
						// rounds to 16777216.
						d = com.elrevia.velbero.@internal.dataflow.values.FloatDomain.build((System.Single) (id.getLowValue()), (System.Single) (id.getHighValue()));
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.F8:  // double
				
				switch (opValue.getValueType())
				{
					
					
					case AptType.F8:  // double
					
					d = opValue;
					break;
					
					
					
					case AptType.F4:  // float
					
					if (opValue.isConstant())
					{
						// A float constant's value widens to double.
						double dval = ((com.elrevia.velbero.@internal.dataflow.values.FloatConstant) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.DoubleConstant(dval);
					}
					else
					{
						com.elrevia.velbero.@internal.dataflow.values.FloatDomain fp = (com.elrevia.velbero.@internal.dataflow.values.FloatDomain) opValue;
						// The float bounds are passed to DoubleDomain.build.
						d = com.elrevia.velbero.@internal.dataflow.values.DoubleDomain.build(fp.getLowValue(), fp.getHighValue());
					}
					break;
					
					
					
					case AptType.I1:  // sbyte
					case AptType.U1:  // byte
					case AptType.I2:  // short
					case AptType.U2:  // ushort
					case AptType.I4:  // int
					case AptType.U4:  // uint
					case AptType.I8:  // long
					case AptType.U8:  // ulong
					case AptType.CHAR:  // char
					
					if (opValue.isConstant())
					{
						long value = ((AptIntegralDomain) opValue).getLowValue();
						d = new com.elrevia.velbero.@internal.dataflow.values.DoubleConstant(value);
					}
					else
					{
						AptIntegralDomain id = (AptIntegralDomain) opValue;
						// Long bounds become doubles; values above 2^53 in magnitude may round.
						d = com.elrevia.velbero.@internal.dataflow.values.DoubleDomain.build((System.Double) (id.getLowValue()), (System.Double) (id.getHighValue()));
					}
					break;
					
					
					default:
						d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
						break;
					
				}
				break;
				
				
				
				case AptType.BOOL:  // boolean
				
				// A boolean destination ignores the operand entirely and takes the default boolean
				// domain.
				d = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
				break;
				
				
				
				case AptType.OBJECT:  // object
				
				// Only object-like operand domains keep their information. Any other operand gives
				// the default object domain of the target type (else branch).
				if (opValue is AptObjectDomain)
				{
					AptObjectDomain opObjectValue = (AptObjectDomain) opValue;
					AptType fet = opObjectValue.frontEndType();
					AptType rt = getTypeReference();
					// With no front-end type on the operand there is nothing to compare, so the
					// default domain for the target is used.
					if (fet == null)
					{
						d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(rt);
					}
					else
					{
						// The more specific type is kept: if the operand's type derives from the
						// target, it stays as the static type; otherwise the target type is used.
						AptType ost = fet.isDerivedFrom(rt)?fet:rt;
						if (opValue is AptObjectConstant)
						{
							// An object constant keeps its value and is retyped to the target.
							d = new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(rt, ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant) opValue).getValue());
						}
						else
						{
							// The operand's mask is carried over, with the target as the declared
							// type and the chosen type as the static type. The operand's symbolic
							// value is copied onto the result afterwards.
							d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(opObjectValue.getMask(), rt, ost);
						}
					}
					((com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) d).setSymbolicValue(((AptValueDomain) opObjectValue).getSymbolicValue());
				}
				else
				{
					d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(getTypeReference());
				}
				break;
				
				
				
				case AptType.STRING:  // String
				
				if (opValue is AptObjectDomain)
				{
					AptObjectDomain opObjectValue = (AptObjectDomain) opValue;
					AptType fet = opObjectValue.frontEndType();
					AptType rt = getTypeReference();
					// Unlike the object case, a missing front-end type does not fall back to a
					// default domain; it only makes the target the static type.
					AptType ost = (fet == null || !fet.isDerivedFrom(rt))?rt:fet;
					if (opValue is AptObjectConstant)
					{
						// The constant's payload is cast to System.String and wrapped as a string
						// constant of the target type.
						d = new com.elrevia.velbero.@internal.dataflow.values.StringConstant(rt, (System.String) ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant) opValue).getValue());
					}
					else
					{
						// A non-constant string keeps the operand's mask, and its symbolic value
						// is copied after the branch.
						d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(opObjectValue.getMask(), rt, ost);
					}
					((com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) d).setSymbolicValue(((AptValueDomain) opObjectValue).getSymbolicValue());
				}
				else
				{
					// Non-object operands give the default string domain for the target type.
					d = com.elrevia.velbero.@internal.dataflow.values.StringDomain.getDefault(getTypeReference());
				}
				break;
				
				
				
				case AptType.ARRAY:  // array
				
				// This branch tests for the concrete ObjectDomain class rather than the interface,
				// because it needs arrayLengthDomain.
				if (opValue is com.elrevia.velbero.@internal.dataflow.values.ObjectDomain)
				{
					com.elrevia.velbero.@internal.dataflow.values.ObjectDomain objectValue = (com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) opValue;
					AptType ft = objectValue.frontEndType();
					AptType rt = getTypeReference();
					AptType mt = (ft == null || !ft.isDerivedFrom(rt))?rt:ft;
					// The operand's array length domain is kept when present; otherwise the
					// default array-index integral domain stands in. The symbolic value is copied
					// next.
					d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(objectValue.getMask(), rt, mt, objectValue.arrayLengthDomain() != null?objectValue.arrayLengthDomain():com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex());
					((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) d).setSymbolicValue(((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) objectValue).getSymbolicValue());
				}
				else if (opValue is AptObjectConstant && ((AptObjectConstant) opValue).getValue() == null)
				{
					// A null object constant stays null, retyped to the target.
					d = new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(getTypeReference(), null);
				}
				else
				{
					// Anything else falls back to the target type's default object domain.
					d = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.getDefault(getTypeReference());
				}
				break;
				
				
				
				default:
					// Destination kinds not listed give BadDomain.
					d = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
					break;
					
			}
			// This is the single exit that stores the result for every case handled by the switch.
			setResultValue(d);
			return ;
		}
		
		
		
		// Propagate value to an operand value.
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			// No constraint is derived unless goodResult is true.
			if (!goodResult())
				return ;
			
			// The cast has a single operand, index 0, and only that operand can be constrained.
			IVal op = operand(0);
			// Operand must be a variable.
			if (op is IVar)
			{
				// d will hold the incoming result domain rebuilt in the operand's value type, so
				// that it can be intersected with the operand's value.
				AptValueDomain d = null;
				AptValueDomain opValue = operandValue(0);
				if (opValue is AptIntegralDomain)
				{
					if (value is AptIntegralDomain)
					{
						AptIntegralDomain id = (AptIntegralDomain) value;
						// Integral to integral: the result's bounds, both bit masks and
						// out-of-bounds value are copied verbatim, and only the value type
						// switches to the operand's.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(opValue.getValueType(), id.getLowValue(), id.getHighValue(), id.getZeroBitMask(), id.getOnesBitMask(), id.getOutOfBounds());
					}
					else if (value is AptFloatingPointDomain)
					{
						AptFloatingPointDomain fp = (AptFloatingPointDomain) value;
						double low = fp.getLowValue(), high = fp.getHighValue();
						// A floating result constrains an integral operand through doubleToLong
						// bounds with zero masks; the last argument is 2 rather than a value taken
						// from the result.
						d = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(opValue.getValueType(), Utilities.doubleToLong(low), Utilities.doubleToLong(high), 0, 0, 2);
					}
					else
						return ;
				}
				else if (opValue is AptFloatingPointDomain)
				{
					if (value is AptFloatingPointDomain)
					{
						AptFloatingPointDomain fp = (AptFloatingPointDomain) value;
						// Floating to floating: the state mask and both bounds are copied, and the
						// value type becomes the operand's.
						d = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain.build(opValue.getValueType(), fp.getStateMask(), fp.getLowValue(), fp.getHighValue());
					}
					else if (value is AptIntegralDomain)
					{
						AptIntegralDomain id = (AptIntegralDomain) value;
						// An integral result constrains a floating operand with state mask 0 and
						// the integral bounds.
						d = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain.build(opValue.getValueType(), 0, id.getLowValue(), id.getHighValue());
					}
					else
						return ;
				}
				else
					return ;
				// The candidate is intersected with the operand's current domain, and that
				// intersection is what constrainOperand receives. Every pairing not handled above
				// has already returned without adding a constraint.
				AptValueDomain ad = d.intersect(opValue);
				// Setup constraint.
				constrainOperand((IVar) op, ad, coll);
			}
			return ;
		}
		
		// Return tuple code.
		public override int getCode()
		{
			// This is a fixed code for this tuple kind.
			return 28;
		}
		
		
		// Create a cast tuple.
		public CastTuple(IVal operandVal, AptType targetType, int backEndTypeValue, ITuple prevTuple, AptExpression associatedObject):base(backEndTypeValue, prevTuple, associatedObject)
		{
			
			// This constructor passes an explicit back-end type to the base. setupOperand records
			// the operand that operand(0) and operandValue(0) later read.
			setupOperand(operandVal);
			target = targetType;
		}
		// Create a cast tuple.
		public CastTuple(IVal operandVal, AptType targetType, ITuple prevTuple, AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			
			// This constructor lets the base decide the back-end type; otherwise it matches the
			// first constructor.
			setupOperand(operandVal);
			target = targetType;
		}
		
		
		// target
		private AptType target;
		/// <summary>
		/// Returns the target type given at construction; the object, string and array branches of
		/// propagateValues use it as the declared type of their results.
		/// </summary>
		public override AptType getTypeReference()
		{
			return target;
		}
	}
}
