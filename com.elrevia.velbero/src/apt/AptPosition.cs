/*
 * Describes a source span by file, offsets, lines and columns, along with its scope and comment.
 * Because it extends Comparable, positions can be sorted, and getSubposition derives a span from
 * an offset and a length.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.apt
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("1;java/lang/Comparable;")]
	public interface AptPosition:Comparable
	{
		int getStartOffset();
	
		int getEndOffset();
	
		System.String getFilePath();
	
		int getStartLine();
	
		int getEndLine();
	
		int getStartColumn();
	
		int getEndColumn();
	
		AptDeclaration getScope();
	
		System.String getComment();
	
		AptPosition getSubposition( int offs,  int length);
	
		bool isSourcePosition();
	}

}
