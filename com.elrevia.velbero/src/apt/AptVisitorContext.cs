using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.apt
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* Used by the visitors to store context between visits of the children of an AST object
	*/
	public interface AptVisitorContext
	{
		/// <summary>
		/// Drops this context once the children it was stored for have been visited.
		/// </summary>
		void  pop();
	}

}
