/*
 * Models an array reference as an object domain plus an integral domain for the array's possible
 * lengths, which arrayLengthDomain returns and printBrief shows. equals0 counts two array domains
 * as equal only when their lengths, masks and runtime types all match, and any non-array element
 * is unequal. Both constructors forward the types, and the mask when given, to ObjectDomain, then
 * store the length domain as passed.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using JavaFlags = com.ms.vjsharp.cor.JavaFlags;
	using PrintStream = java.io.PrintStream;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class ArrayDomain : ObjectDomain
	{
		/// <summary>
		/// Possible lengths of the array; null is accepted and printBrief prints it as NULL.
		/// </summary>
		private AptIntegralDomain lengthDomain;

		public override AptIntegralDomain arrayLengthDomain()
		{
			return this.lengthDomain;
		}

		public override bool isArrayDomain()
		{
			return true;
		}

		public override int getValueType()
		{
			return 15;
		}

		public override void printBrief(PrintStream @out)
		{
			@out.print("   Is array domain range = ");
			if (this.lengthDomain == null)
			{
				@out.println("NULL");
			}
			else
			{
				this.lengthDomain.printBrief(@out);
				@out.println();
			}
		}

		/// <summary>
		/// The other domain must also be non-empty and report itself as an array domain.
		/// runtimeType is compared with Equals, so a null runtime type on this side makes the
		/// result false.
		/// </summary>
		[JavaFlags(0)]
		public override bool equals0(AptObjectDomain element)
		{
			if (element is ArrayDomain)
			{
				ArrayDomain other = (ArrayDomain) element;
				// A null length domain on this domain never compares equal.
				return !other.isEmpty() && other.isArrayDomain() && this.lengthDomain != null && this.lengthDomain.equals(other.arrayLengthDomain()) && this.mask == other.mask && this.runtimeType != null && this.runtimeType.Equals(other.runtimeType);
			}
			return false;
		}

		public ArrayDomain(AptType compileType, AptType runtimeType, AptIntegralDomain lengthDomain) : base(compileType, runtimeType)
		{
			this.lengthDomain = lengthDomain;
		}

		public ArrayDomain(int mask, AptType compileType, AptType runtimeType, AptIntegralDomain lengthDomain) : base(mask, compileType, runtimeType)
		{
			this.lengthDomain = lengthDomain;
		}
	}
}
