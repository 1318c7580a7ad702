using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow.flowgraph
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/// <summary>
	/// A constant is one kind of IVal. Primitive values come back boxed as Object, so callers cast
	/// by type.
	/// </summary>
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVal;")]
	public interface IConstantVal:IVal
	{
	
		/// If the ConstantVal is constant value of primitive type, wrap the value and return
		/// otherwise null.
		/// If this method is applied to a String Literal , a String will be returned.
		System.Object asObject();
	}

}
