namespace com.tormera.modules.impl.nlayout.alg.legacy.collections 
{
	using System;

	/// <summary>
	/// predicate that holds when two objects are equal.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/collections/BinaryPredicate;")]
	public sealed class EqualTo : BinaryPredicate
	{
		/// <summary>
		/// returns true if <code>obj</code> equals <code>obj1</code>.
		/// </summary>
		public bool execute(System.Object obj, System.Object obj1)
		{
			// obj must be non-null. Equality follows obj's Equals, so argument order matters when
			// Equals is not symmetric.
			bool result = obj.Equals(obj1);
			return result;
		}

		public EqualTo()
		{
		}

		/// <summary>
		/// returns a copy of this equalTo
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// returns the string representation of this object.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
