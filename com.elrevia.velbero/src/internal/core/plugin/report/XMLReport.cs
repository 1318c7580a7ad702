/*
 * Base for XML report plug-ins: subclasses supply the name, description, required analyzers,
 * filters and parameter registry. The default generate writes the message list straight to the
 * output stream through MessageList.dumpToStream. Cloning and string conversion follow Java object
 * semantics through ObjectImpl.
 */
using System;
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.report;

namespace com.elrevia.velbero.@internal.core.plugin.report
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/velbero/core/misc/report/IReporter;com/elrevia/velbero/core/IExtension;")]
	public abstract class XMLReport : com.elrevia.velbero.core.misc.report.IReporter, com.elrevia.velbero.core.IExtension
	{
		/// <summary>
		/// Holds an output file name; nothing in this class reads or sets it, so subclasses decide
		/// its use.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.String outFileName = null;

		public virtual void setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
		{
		}

		public abstract System.String[] analyzersRequired();

		public abstract System.String description();

		public abstract com.elrevia.velbero.core.misc.report.IMessageFilter[] filtersRequired();

		public abstract com.elrevia.velbero.core.IParameterRegistry getParameterRegistry();

		public abstract System.String name();

		/// <summary>
		/// Each call wraps the stream in a new PrintStream and passes jobControl through to the
		/// dump.
		/// </summary>
		public virtual void generate(java.io.File dir, java.io.OutputStream @out, com.elrevia.velbero.core.misc.report.MessageList @in, System.String theProjectName, com.elrevia.velbero.core.JobControl jobControl)
		{
			@in.dumpToStream(new java.io.PrintStream(@out), jobControl);
		}

		public XMLReport()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			// The ObjectImpl.clone check runs before the shallow copy, matching the
			// CloneNotSupportedException declared above.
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
