/*
 * Models a boolean known to be exactly true or exactly false, as a BooleanDomain whose mask is
 * chosen from the value. The factories always allocate a new instance, so constants are compared
 * with equalsValue, not by reference. doEQ and doNE fold two constants into a constant; against a
 * non-constant domain they either keep the other domain's mask or return its negation. intersect
 * keeps this constant when the other domain allows its value and otherwise returns the empty
 * boolean domain, or the bad domain for an invalid operand.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	/// <summary> Represent the value of a boolean variable or constant.
	/// At present we do not lift this into IntegralDomain - if this is
	/// needed we can; note that (at present) BooleanDomain falls into
	/// the MutableBooleanDomain category.
	/// </summary>
	public class BooleanConstant:BooleanDomain, AptBooleanConstant
	{
		private bool value_Renamed;
		
		public override bool isConstant()
		{
			return true;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		/// <summary> Return the specific value of this constant</summary>
		public virtual bool getValue()
		{
			return value_Renamed;
		}
		
		public override bool mayBeTrue()
		{
			return value_Renamed;
		}
		
		
		public override bool mayBeFalse()
		{
			bool tempAux = true;
			// Evaluates to the negation of the value, so only the false constant may be false.
			bool temp = ( !  value_Renamed)?tempAux:!tempAux;
			return temp;
		}
		
		public override bool containsTrue()
		{
			return value_Renamed;
		}
		
		
		public override bool containsFalse()
		{
			bool tempAux = true;
			bool temp = ( !  value_Renamed)?tempAux:!tempAux;
			return temp;
		}
		
		public override AptBooleanConstant asConstant()
		{
			return this;
		}
		
		private static int getMask(bool value)
		{
			return value ? 5 : 10;
		}
		
		public virtual System.String printBrief()
		{
			return "BooleanConstant <" + (value_Renamed ? "true" : "false") + ">";
		}
		
		public static BooleanConstant forTrue()
		{
			return forValue(true);
		}
		
		
		public static BooleanConstant forFalse()
		{
			return forValue(false);
		}
		
		public static BooleanConstant forValue(bool value)
		{
			// Returns a new object on each call; nothing is cached.
			return new BooleanConstant(value);
		}

        public override AptBooleanDomain doEQ(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				bool domainValue = domain.asConstant().getValue();
				// Example: true == false folds to the false constant, and true == true to the true
				// constant.
				return forValue(value_Renamed == domainValue);
			}
			else
			{
				// value is best estimate between (same, negation)
				if (value_Renamed)
				{
					// same - return existing domain
					return new BooleanDomain(domain.getMask());
				}
				else
				{
					// negation
					return domain.doNOT();
				}
			}
		}


        public override AptBooleanDomain doNE(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				bool domainValue = domain.asConstant().getValue();
				// Example: true != false gives the true constant, and false != false the false
				// constant.
				bool resultValue = value_Renamed != domainValue;
				return forValue(resultValue);
			}
			else
			{
				// value is best estimate between (same, negation)
				if (value_Renamed)
				{
					// negation
					return domain.doNOT();
				}
				else
				{
					//same - return currently estimated value
					return new BooleanDomain(domain.getMask());
				}
			}
		}

        public override AptBooleanDomain doNOT()
		{
			bool newValue = ( !  value_Renamed)?true:false;
			return forValue(newValue);
		}

        public override bool equalsValue(AptValueDomain domain)
		{
			// Only another BooleanConstant with the same value matches; a general BooleanDomain is
			// never equal, even if it could hold only that value.
			return (domain is BooleanConstant && this.value_Renamed == ((BooleanConstant) domain).getValue());
		}
		
		/// <summary> Intersections are simple enough to be handled here, but unions are not.</summary>
		public override AptValueDomain intersect(AptValueDomain domain)
		{
			// An operand whose value type code is 0, as BadDomain reports, makes the result bad.
			if (domain.getValueType() == 0)
				return BadDomain.get();
			
			// Example: the true constant intersected with a domain that may be true gives a new
			// true constant, but with one that can only be false gives the empty domain; the other
			// domain is cast to a boolean domain, so it must be one.
			if (this.value_Renamed && ((AptBooleanDomain) domain).mayBeTrue() || !this.value_Renamed && ((AptBooleanDomain) domain).mayBeFalse())
			{
				return new BooleanConstant(this.value_Renamed);
			}
			else
				return BooleanDomain.getEmpty();
		}

        public override bool isFullDomain()
        {
            return false;
        }

        public BooleanConstant(bool value)
            : base(getMask(value))
        {
            this.value_Renamed = value;
        }
	}
}
