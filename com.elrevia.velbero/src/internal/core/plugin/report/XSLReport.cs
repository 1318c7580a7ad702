/*
 * Base for report plug-ins tied to an XSL stylesheet: subclasses supply the name, description,
 * required analyzers, filters and parameter registry. The default generate dumps the message list
 * to a file named tempmsg.out instead of the given stream. Cloning and string conversion follow
 * Java object semantics through ObjectImpl.
 */
using System;
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.report;

namespace com.elrevia.velbero.@internal.core.plugin.report
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/velbero/core/misc/report/IReporter;com/elrevia/velbero/core/IExtension;")]
	public abstract class XSLReport : com.elrevia.velbero.core.misc.report.IReporter, com.elrevia.velbero.core.IExtension
	{
		/// <summary>
		/// File names for the output and the stylesheet; this class only declares them and leaves
		/// reading and setting them to subclasses.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.String outFileName = null;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.String xslFileName = null;

		public virtual void setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
		{
		}

		public abstract System.String[] analyzersRequired();

		public abstract System.String description();

		public abstract com.elrevia.velbero.core.misc.report.IMessageFilter[] filtersRequired();

		public abstract com.elrevia.velbero.core.IParameterRegistry getParameterRegistry();

		public abstract System.String name();

		public virtual void generate(java.io.File dir, java.io.OutputStream output, com.elrevia.velbero.core.misc.report.MessageList @in, System.String theProjectName, com.elrevia.velbero.core.JobControl jobControl)
		{
			// The file name is fixed, so every call dumps to the same tempmsg.out, and dir, output
			// and theProjectName are left untouched.
			System.String tempFileName = "tempmsg.out";
			@in.dumpToFile(tempFileName, jobControl);
		}

		public XSLReport()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone((System.Object) this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString((System.Object) this);
		}
	}
}
