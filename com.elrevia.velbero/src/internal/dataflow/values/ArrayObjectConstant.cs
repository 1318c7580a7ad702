/*
 * Models a constant array reference that also holds the concrete value and always reports itself
 * constant; the constructor picks a different mask depending on whether a value is given. It
 * overrides how the shared set operations create result domains, so constant inputs yield constant
 * results. It also answers element membership from the in set alone and copies itself with new
 * element sets.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	/// <summary> Describes a constant array reference; tracks which runtime type is passed.</summary>

	public class ArrayObjectConstant:ArrayDomain, AptArrayDomain
	{
		private System.Object value_Renamed;
		
		public override bool isConstant()
		{
			return true;
		}
		
		public ArrayObjectConstant(AptType type, AptIntegralDomain lengthDomain, System.Object value):
			base(value != null ? 10 : 5, type, type, lengthDomain)
		{
			this.value_Renamed = value;
		}
		
		/// <summary> Used internally to create an empty array object domain
		/// with the properties of the specified domain. Called from within
		/// the join, intersect and mutually-exclusive-union methods to ensure that
		/// the returned domain is of the appropriate subtype.
		/// </summary>
		protected internal override ArrayDomain createDefaultDomain(ArrayDomain domain)
		{
			if (domain.isConstant())
			{
				// The new constant carries no value and a default index-range length; the calling
				// set operation fills in its element sets afterwards (a join or intersection its
				// nullness and length too).
				return new ArrayObjectConstant(compileType, IntegralDomain.defaultDomainForArrayIndex(), null);
			}
			else
			{
				return base.createDefaultDomain(domain);
			}
		}
		
		public override AptBooleanDomain doIN(AptIntegralDomain op)
		{
			// Unlike the base doIN, a value absent from the in set gives false rather than maybe,
			// e.g. in {1,3} with index 2 gives false; a range index or untracked elements still
			// give the default domain.
			if (@in == null || op.getLowValue() != op.getHighValue())
				return BooleanDomain.getDefault();
			return new BooleanConstant(@in.contains((System.Int64) op.getLowValue()));
		}
		
		public override System.Object MemberwiseClone()
		{
			ArrayObjectConstant aodomain = new ArrayObjectConstant(compileType, lengthDomain, value_Renamed);
			aodomain.dimensionLengths = dimensionLengths;
			if (@in != null)
			{
				// New set objects are built from the originals, so the copy does not share set
				// instances with this domain.
				aodomain.@in = new SafeHashSet(@in);
				aodomain.notIn = new SafeHashSet(notIn);
			}
			return aodomain;
		}
	}
}
