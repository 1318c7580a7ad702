/*
 * One group inside a switch: its case labels, the statements they share, whether it is the default
 * group, and whether it falls through.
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
	public interface AptSwitchGroup:AptStatement
	{
		AptCaseLabel[] getCaseLabels();
	
		AptStatement[] getStatements();
	
		bool isDefaultGroup();
	
		bool isFallThrogh();
	}

}
