using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  This interface must be implemented by other plugin formatters which are used with
	* a report generator plugin.
	* 
	* @see com.elrevia.velbero.core.plugin.report.IReporter
	*/
	public interface ITemplateFormatter
	{
		/// <summary>
		/// key is a single char and printObject is untyped, so implementations must check its type
		/// before casting.
		/// </summary>
		System.String format( bool isQualified,  char key,  System.Object printObject);
	}

}
