/*
 * A switch over a selector expression whose body is an array of switch groups. The default group
 * and the case labels can also be fetched directly.
 */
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
	public interface AptSwitchStatement:AptStatement
	{
		AptExpression getSelector();
	
		AptSwitchGroup[] getBody();
	
		AptSwitchGroup getDefaultGroup();
	
		AptCaseLabel[] getCaseLabels();
	}

}
