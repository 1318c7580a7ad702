/*
 * Adapts the Algorithm interface by delegating each doLayout call to a new
 * SimpleOrthogonalAlgorithmImpl built with argument 0 and returning its result unchanged. No state
 * is kept between calls.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
	
	
	using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
	using ManagerRequest = com.tormera.modules.nlayout.algorithm.ManagerRequest;
	using ManagerResponse = com.tormera.modules.nlayout.algorithm.ManagerResponse;
	using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
	/// <summary> This class is simple specilized wrapper for SimpleOrthogonalAlgorithmImpl
	/// with spetial flag indicated for dummy positioning model.
	/// </summary>
	/// <version>$Id$
	/// </version>
	/// <seealso cref="com.tormera.modules.nlayout.algorithm.Algorithm">
	/// </seealso>
	/// <seealso cref="SimpleOrthogonalAlgorithmImpl">
	/// </seealso>
	public class SimpleOrthogonalAlgorithmDummy:Algorithm {
		//-----------------------------------
		public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
			// A fresh implementation per call means nothing carries over between layouts; the
			// Balanced wrapper differs only by passing 2 instead of 0.
			SimpleOrthogonalAlgorithmImpl alg = new SimpleOrthogonalAlgorithmImpl(0);
			bool result = alg.doLayout(request, response);
			return result;
		}
		//-----------------------------------
		public SimpleOrthogonalAlgorithmDummy():base() {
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
