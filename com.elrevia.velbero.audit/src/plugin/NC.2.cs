/*
 * Checks naming conventions, choosing the capitalization test from the declaration's kind and
 * source language. setParameters reads the options and resolves the Java and .NET base exception
 * classes from the model. visitDeclaration then sends each declaration to a case check, and
 * classes also go to the exception-suffix check. Every check skips empty names and reports only
 * when the rule fails.
 */
using System;
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class NC : AuditRule
	{
		private long maxMethodName;
		private bool exceptionClasses;
		/// <summary>
		/// These are the base classes used by checkClass; they are filled in setParameters, so that
		/// call has to happen before classes are visited.
		/// </summary>
		private AptClass exception;
		private AptClass netException;

		public NC() : base(4)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			this.maxMethodName = registry.getIntegerValue("maxMethodName", 0);
			// Defaults to true, so the Exception suffix check runs unless it is turned off.
			this.exceptionClasses = registry.getBooleanValue("exceptionClasses", true
				);
			this.exception = ((AuditRule) this).getModel().findClass("java.lang.Exception"
				);
			this.netException = ((AuditRule) this).getModel().findClass("System.Exception"
				);
		}

		public override void visitDeclaration(AptDeclaration decl)
		{
			switch (decl.getKind())
			{

				// Classes need an initial capital in every language; the exception check is added
				// only when enabled.
				case AptObject.CLASS:
				if (this.exceptionClasses)
					this.checkClass((AptClass) decl);
				this.checkInitCap(decl);
				break;

				case AptObject.PROPERTY:
				// The indexer, whose name is "this", is exempt.
				if (!"this".Equals(decl.getName()) && decl.getLanguage() == AptObject.LANG_DOTNET)
					this.checkInitCap(decl);
				break;

				case AptObject.INTERFACE:
				case AptObject.TYPE_VARIABLE:
				case AptObject.EVENT:
				if (decl.getLanguage() == AptObject.LANG_DOTNET)
					this.checkInitCap(decl);
				break;

				
				// .NET methods need an initial capital, except property getters and setters, which
				// are skipped; methods in other languages must start lower case.
				case AptObject.METHOD:
				
				if (decl.getLanguage() == AptObject.LANG_DOTNET)
				{
					if (((AptMethod) decl).isGetter() || ((AptMethod) decl).isSetter())
						break;
					this.checkInitCap(decl);
				}
				else
				{
					this.checkInitLow(decl);
				}
				break;
				

				case AptObject.PACKAGE:
				
				case AptObject.COMPILATION:

				// Package and compilation-unit names must start lower case in every language.
				this.checkInitLow(decl);
				break;

				case AptObject.FIELD:
		
				// Any const or static field, and any public .NET field, is treated as a constant for
				// naming. Every other field must start lower case.
				if (decl.isConst() || decl.isStatic() || (decl.isPublic() && decl.getLanguage() == AptObject.LANG_DOTNET))
				{
					// .NET constants only need an initial capital, while others must be fully
					// upper case: MAX_SIZE passes, but MaxSize reports AuditNC.2.
					if (decl.getLanguage() == AptObject.LANG_DOTNET)
					this.checkInitCap(decl);
					else
					this.checkCapitalized(decl);
				}
				else
				{
					this.checkInitLow(decl);
				}
				break;

				case AptObject.PARAM:
				this.checkI(decl);
				break;
			}
		}

		private void checkInitCap(AptDeclaration decl)
		{
			if (decl.getName().Length > 0 && !Character.isUpperCase(decl.getName()[0]))
				this.message(decl, "AuditNC.7", null);
		}

		private void checkInitLow(AptDeclaration decl)
		{
			if (decl.getName().Length > 0 && !Character.isLowerCase(decl.getName()[0]))
				this.message(decl, "AuditNC.8", null);
		}

		private void checkCapitalized(AptDeclaration decl)
		{
			// The name is compared with its upper-cased form, so digits and underscores pass and
			// any lower-case letter fails.
			if (decl.getName().Length > 0 && !decl.getName().ToUpper().Equals(decl.getName()))
				this.message(decl, "AuditNC.2", null);
		}

		private void checkI(AptDeclaration param)
		{
			// Every parameter name must start lower case.
			if (param.getName().Length > 0 && !Character.isLowerCase(param.getName()[0]))
				this.message(param, "AuditNC.9", null);
		}

		private void checkClass(AptClass decl)
		{
			// Java classes are tested against java.lang.Exception, and classes in any other
			// language against System.Exception.
			bool isException = decl.getLanguage() == AptObject.LANG_JAVA ? decl.isDerivedFrom
				(this.exception) : decl.isDerivedFrom(this.netException);
			bool isExceptionName = decl.getName().EndsWith("Exception", StringComparison.Ordinal);
			// The check works both ways: ParseError extending Exception reports AuditNC.10, and a
			// non-exception class named FooException reports AuditNC.11.
			if (isException)
			{
				if (!isExceptionName)
					this.message(decl, "AuditNC.10", new object[]{decl});
			}
			else
				if (isExceptionName)
					this.message(decl, "AuditNC.11", new object[]{decl});
		}
	}
}
