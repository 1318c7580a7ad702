/*
 * Extends the object domain with array facts: the possible range of the length and, optionally,
 * two sets of element values, in (known present) and notIn (known absent). The two sets are
 * created together, so they are either both null, meaning elements are not tracked, or both
 * present. join0, intersect0 and the doADD/doSUB/doMUL operations each build a fresh result
 * through createDefaultDomain, which lets subclasses decide the result type. They then fill it
 * with new sets combined by union or retention, join0 and intersect0 also with the nullness and
 * length of the object-level join or intersection. doIN answers a membership question for one
 * constant value from these sets.
 */
using com.ms.vjsharp.lang;
using System;
using System.Text;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	/// <summary> Describes an array reference value.</summary>

    public class ArrayDomain : ObjectDomain, AptArrayDomain
	{
		/// <summary> The range of the length values; may be constant 0.
		/// </summary>
		protected /* internal */ AptIntegralDomain lengthDomain;
		/// <summary> Track constant element values in an arry.</summary>
		protected internal /* internal */ SafeHashSet @in;
		/// <summary>
		/// Values known to be absent; created together with in, so code that has checked in for
		/// null may use notIn.
		/// </summary>
		protected internal /* internal */ SafeHashSet notIn;
		/// <summary>
		/// The range of each dimension's length of an array of several dimensions (new int[2, 4]
		/// keeps 2 and 4), or null when lengthDomain stands for every dimension.
		/// </summary>
		protected internal /* internal */ AptIntegralDomain[] dimensionLengths;
		
		public override AptIntegralDomain arrayLengthDomain()
		{
			return lengthDomain;
		}
		
		/// <summary> Returns the given set, or an empty set when elements are not tracked.</summary>
		private static SafeHashSet orEmpty(SafeHashSet s)
		{
			return s ?? new SafeHashSet();
		}
		
		public override AptIntegralDomain arrayLengthDomain(int dimension)
		{
			return dimensionLengths != null && dimension < dimensionLengths.Length ? dimensionLengths[dimension] : lengthDomain;
		}
		
		/// <summary> @return true iff this domain is an array reference domain.</summary>
		public override bool isArrayDomain()
		{
			return true;
		}
		
		
		/// <summary> Return an integer code indicating whether this domain is for an
		/// AptObjectDomain, an AptIntegerDomain or an AptBooleanDomain.
		/// </summary>
		public override int getValueType()
		{
			return 15;
		}
		
		public override String printBrief(int language)
		{
			StringBuilder buf = new StringBuilder(base.printBrief(language));
			buf.Append("   Is array domain range = ");
			// A null length domain prints as NULL instead of failing.
			if (lengthDomain == null)
			{
				buf.Append("NULL\n");
			}
			else
			{
				buf.Append(lengthDomain.printBrief(language));
				buf.Append("\n");
			}
			return buf.ToString();
		}
		
		/// <summary> Two ArrayDomains are equal if they are of the same general type (exact, nonnull, etc)
		/// and have range in lengthDomain, the same lengths of their dimensions and the same
		/// compileType and run time types.
		/// </summary>
		public override bool equals0(AptObjectDomain element)
		{
			if (element is ArrayDomain)
			{
				ArrayDomain ae = (ArrayDomain) element;
                // Unequal when the other domain is empty or not an array, the length ranges
                // differ, the masks differ, the runtime types differ, or the dimensions' lengths
                // differ; length ranges and runtime types match when they are the same reference,
                // including both null, or are equal.
                return !(ae.isEmpty() || !ae.isArrayDomain() ||
				       (lengthDomain != ae.arrayLengthDomain() && (lengthDomain == null || !lengthDomain.equalsValue(ae.arrayLengthDomain()))) ||
				       mask != ae.mask ||
				       (runtimeType != ae.runtimeType && (runtimeType == null || !runtimeType.Equals(ae.runtimeType))) ||
				       !sameDimensionLengths(ae.dimensionLengths));
			}
			else
				return false;
		}
		
		/// <summary> Whether the lengths of the dimensions are the same as these, both null too.</summary>
		private bool sameDimensionLengths(AptIntegralDomain[] lengths)
		{
			if (dimensionLengths == null || lengths == null)
				return dimensionLengths == lengths;
			if (dimensionLengths.Length != lengths.Length)
				return false;
			for (int i = 0; i < lengths.Length; i++)
				if (!dimensionLengths[i].equalsValue(lengths[i]))
					return false;
			return true;
		}
		
		public ArrayDomain(AptType compileType, AptType runtimeType, AptIntegralDomain lengthDomain):
			base(compileType, runtimeType)
		{
			this.lengthDomain = lengthDomain;
		}

        public ArrayDomain(int mask, AptType compileType, AptType runtimeType, AptIntegralDomain lengthDomain)
            : base(mask, compileType, runtimeType)
        {
            this.lengthDomain = lengthDomain;
        }
		
		/// <summary> Build a more precise domain whenever both domains are array reference domains
		/// with cross-mapings that share solution sets.  This type of domain
		/// should never be returned to users.
		/// </summary>
		public override AptValueDomain join0(AptObjectDomain domain)
		{
			if (@in != null && domain is ArrayDomain)
			{
				ArrayDomain ado = (ArrayDomain) domain;
				// The result type comes from createDefaultDomain, so a constant domain joined with
				// a constant yields another constant; its nullness and length are the object-level
				// join's.
				ArrayDomain nado = createDefaultDomain(ado);
				ObjectDomain joined = (ObjectDomain) base.join0(domain);
				nado.mask = joined.mask;
				nado.lengthDomain = joined.arrayLengthDomain();
				nado.@in = new SafeHashSet(@in);
				nado.notIn = new SafeHashSet(notIn);
				// Join widens: a value present on either side stays present, but only values
				// absent on both sides stay absent; e.g. in {1} and {2} give {1,2}, and notIn
				// {3,4} and {4} give {4}.
				nado.@in.addAll(orEmpty(ado.@in));
				nado.notIn.retainAll(orEmpty(ado.notIn));
				
				return nado;
			}
			else
			{
				// Without element sets on this side, only the object-level join applies.
				return base.join0(domain);
			}
		}
		
		/// <summary> For intersect, track the elements that overlap.
		/// I.e., we need both domains to define constant elements at the same index
		/// position to continue to track values. If either does not track a constant
		/// value, or the constant value does not overlap, then no constant is tracked by the result.
		/// </summary>
		public override AptObjectDomain intersect0(AptObjectDomain domain)
		{
			if (@in != null && domain is ArrayDomain)
			{
				ArrayDomain ado = (ArrayDomain) domain;
				// Its nullness and length are the object-level intersection's.
				ArrayDomain nado = createDefaultDomain(ado);
				ObjectDomain common = (ObjectDomain) base.intersect0(domain);
				nado.mask = common.mask;
				nado.lengthDomain = common.arrayLengthDomain();
				nado.@in = new SafeHashSet(@in);
				nado.notIn = new SafeHashSet(notIn);
				// Intersect narrows the other way: present only if present on both, absent if
				// absent on either; e.g. in {1,2} and {2,3} give {2}, and notIn {5} and {6} give
				// {5,6}.
				nado.@in.retainAll(orEmpty(ado.@in));
				nado.notIn.addAll(orEmpty(ado.notIn));
				
				return nado;
			}
			else
			{
				return base.intersect0(domain);
			}
		}
		
		/// <summary> Test if the element at index "op" is in this arrays domain.
		/// Conversly, if it is in the es domain, return true.
		/// If we don't track element values, or if the index is a range, then return a MAYBE.
		/// </summary>
		public virtual AptBooleanDomain doIN(AptIntegralDomain op)
		{
			// Only a single exact value can be looked up; a range such as 0..3 gives the default
			// maybe domain.
			if (@in == null || op.getLowValue() != op.getHighValue())
				return BooleanDomain.getDefault();
			
			System.Int64 longVal = op.getLowValue();
			// in is checked first, so a value held in both sets reports true.
			if (@in.contains(longVal))
			{
				return new BooleanConstant(true);
			}
			else if (notIn.contains(longVal))
			{
				return new BooleanConstant(false);
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}
		
		/// <summary> Used internally to create an empty array object domain
		/// with the properties of the specified domain. Called from within
		/// the join, intersect and mutually-exclusive-union methods to ensure that
		/// the returned domain is of the appropriate subtype.
		/// </summary>
		protected internal /* internal */ virtual ArrayDomain createDefaultDomain(ArrayDomain domain)
		{
            // The result starts with no element sets and the default array-index length range,
            // whatever the inputs' lengths were; callers add the sets afterwards, and join0 and
            // intersect0 the nullness and length of the object-level result.
            return new ArrayDomain(12, compileType, runtimeType, IntegralDomain.defaultDomainForArrayIndex());
		}
		
		/// <summary> Add an element to the ".in" set. Create the set if it doesn't already exist.
		/// </summary>
		public /* internal */ virtual void  addElement(long val)
		{
			// Creating both sets together keeps the rule that in and notIn are null or present as
			// a pair.
			if (@in == null)
			{
				@in = new SafeHashSet();
				notIn = new SafeHashSet();
			}
			
			// Only in is updated; a value already in notIn stays there as well, and doIN will then
			// report true.
			@in.@add((System.Int64) val);
		}
		
		/// <summary> Add an element to the "not in" set. Create it if it doesn't already exist.
		/// </summary>
		public /* internal */ virtual void  removeElement(long val)
		{
			if (@in == null)
			{
				@in = new SafeHashSet();
				notIn = new SafeHashSet();
			}
			
			// Only notIn is updated, so a value added to in earlier stays there too.
			notIn.@add((System.Int64) val);
		}
		
		/// <summary> Treat "in" and "notIn" sets of array object domains as object of type SafeHashSet.</summary>
		public override System.Object MemberwiseClone()
		{
			// Mask, types and the length domain references are reused, while new set objects are
			// built for the element sets.
			ArrayDomain aodomain = new ArrayDomain(mask, compileType, runtimeType, lengthDomain);
			aodomain.dimensionLengths = dimensionLengths;
			if (@in != null)
			{
				aodomain.@in = new SafeHashSet(@in);
				aodomain.notIn = new SafeHashSet(notIn);
			}
			return aodomain;
		}

        #region AptArrayValues Members

        public virtual AptArrayDomain doADD(AptArrayDomain domain)
        {
            ArrayDomain ado = (ArrayDomain)domain;
            // Unlike join0, sets are built when either side tracks elements, combined as a union
            // of present values and only the common absent values.
            ArrayDomain nado = createDefaultDomain(ado);

            //create columns
            if ((@in != null) || (ado.@in != null))
            {
                nado.@in = new SafeHashSet(orEmpty(@in));
                nado.notIn = new SafeHashSet(orEmpty(notIn));
                nado.@in.addAll(orEmpty(ado.@in));
                nado.notIn.retainAll(orEmpty(ado.notIn));
            }

            return nado;
        }

		/// <summary> Given two array object domains, return the difference of their "in" and "notin" sets.</summary>
		public virtual AptArrayDomain doSUB(AptArrayDomain domain)
		{
			ArrayDomain ado = (ArrayDomain) domain;
			ArrayDomain nado = createDefaultDomain(ado);
			
			//create columns
			if (@in != null || ado.@in != null)
			{
				nado.@in = new SafeHashSet(orEmpty(@in));
				nado.notIn = new SafeHashSet(orEmpty(notIn));
				// Values present in the argument move from present to absent, and the argument's
				// notIn is ignored; e.g. in {1,2,3} minus in {2} gives in {1,3} and adds 2 to
				// notIn.
				nado.@in.removeAll(orEmpty(ado.@in));
				nado.notIn.addAll(orEmpty(ado.@in));
			}
			
			return nado;
		}
		
		/// <summary> Given two array object domains, 
		/// return their intersection.
		/// </summary>
		public virtual AptArrayDomain doMUL(AptArrayDomain domain)
		{
			ArrayDomain ado = (ArrayDomain) domain;
			ArrayDomain nado = createDefaultDomain(ado);
			
			//create columns
			if (@in != null || ado.@in != null)
			{
				nado.@in = new SafeHashSet(orEmpty(@in));
				nado.notIn = new SafeHashSet(orEmpty(notIn));
				// Same combination as intersect0: present on both stays present, absent on either
				// becomes absent.
				nado.@in.retainAll(orEmpty(ado.@in));
				nado.notIn.addAll(orEmpty(ado.notIn));
			}
			
			return nado;
		}

        #endregion
	}
}
