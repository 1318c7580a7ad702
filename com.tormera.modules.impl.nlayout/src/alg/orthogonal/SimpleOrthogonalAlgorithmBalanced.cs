using System;
namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
	
	
	using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
	using ManagerRequest = com.tormera.modules.nlayout.algorithm.ManagerRequest;
	using ManagerResponse = com.tormera.modules.nlayout.algorithm.ManagerResponse;
	using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
	/// <summary> In addition to super class position vertices in the center of the layer 
	/// where the most amount of vertices are being located.
	/// </summary>
	/// <version>$Id$
	/// </version>
	/// <seealso cref="Algorithm">
	/// </seealso>
	/// <seealso cref="SimpleOrthogonalAlgorithmImpl">
	/// </seealso>
	public class SimpleOrthogonalAlgorithmBalanced:Algorithm {
		//-----------------------------------
		public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
			// Mode 2 is the balanced variant, which centres vertices in the most crowded layer; a
			// new implementation is created for each call, so no state is kept between layouts.
			SimpleOrthogonalAlgorithmImpl alg = new SimpleOrthogonalAlgorithmImpl(2);
			bool result = alg.doLayout(request, response);
			return result;
		}
		//-----------------------------------
		public SimpleOrthogonalAlgorithmBalanced():base() {
		}
		//-----------------------------------
		public virtual System.Object MemberwiseClone() {
			ObjectImpl.clone(this);
			System.Object cloned = base.MemberwiseClone();
			return cloned;
		}
		//-----------------------------------
		public override System.String ToString() {
			System.String s;
			s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return s;
		}
	}
}
