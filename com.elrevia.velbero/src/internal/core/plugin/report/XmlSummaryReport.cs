/*
 * Writes a UTF-8 XML summary of report messages. generate groups the messages by their analyzer
 * descriptor, then printReport emits a project element with the total count. Under it comes one
 * descripror element per analyzer with its own count, and one violation element per message.
 * Analyzers are ordered with ID_COMPARATOR, and each analyzer's messages with posComparator
 * (package, then file, then start line). The indent string is passed down from printReport to
 * printDescripror to printMessage.
 */
using System;
using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc.report;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.core.plugin.report
{
	public class XmlSummaryReport : com.elrevia.velbero.@internal.core.plugin.report.XMLReport
	{
		/// <summary>
		/// IDENT nests each element level four spaces deeper, and HALF_IDENT indents a violation's
		/// attribute lines two spaces more.
		/// </summary>
		private const System.String LINE = "line";
		private const System.String FILE = "file";
		private const System.String VIOLATION = "violation";
		private const System.String IDENT = "    ";
		private const System.String HALF_IDENT = "  ";
		private const System.String ID = "ID";
		private const System.String DESCRIPROR = "descripror";
		private const System.String VIOLATIONS = "violations";
		private const System.String INV_COMMAS = "\"";
		private const System.String EQ = "=";
		private const System.String NAME = "name";
		private const System.String SPACE = " ";
		private const System.String PROJECT = "project";
		private ParameterRegistry registry;
		private static readonly XmlSummaryReport.IdComparator ID_COMPARATOR = new XmlSummaryReport.IdComparator();
		private static readonly XmlSummaryReport.PosComparator posComparator = new XmlSummaryReport.PosComparator();

		public override System.String name()
		{
			return "XmlSummaryReport";
		}

		public override System.String description()
		{
			return "Provides XML summary report";
		}

		public override System.String[] analyzersRequired()
		{
			System.String[] analyzers = {"Audit", "DetectAudit"};
			return analyzers;
		}

		public override com.elrevia.velbero.core.misc.report.IMessageFilter[] filtersRequired()
		{
			com.elrevia.velbero.core.misc.report.IMessageFilter[] filters = (new com.elrevia.velbero.core.misc.report.IMessageFilter[0]);
			return filters;
		}

		public override com.elrevia.velbero.core.IParameterRegistry getParameterRegistry()
		{
			return registry;
		}

		public override void  generate(java.io.File reportFile, java.io.OutputStream outStream, com.elrevia.velbero.core.misc.report.MessageList inList, System.String theProjectName, com.elrevia.velbero.core.JobControl jobControl)
		{
			// Groups messages by analyzer descriptor and keeps arrival order within each group;
			// descriptors match by HashMap equality, so equal descriptors share one list.
			java.util.HashMap analyzer2MessageList = new java.util.HashMap();
			// The array's length becomes the project's violations total, which equals the sum of
			// the per-analyzer counts.
			com.elrevia.velbero.core.misc.report.IReportMessage[] messages = inList.toArray();
			for (int i = 0; i < messages.Length; i++)
			{
				com.elrevia.velbero.core.IAnalyzerDescriptor analyzer = messages[i].getAnalyzer();
				java.util.List messageList = (java.util.List) analyzer2MessageList.get(analyzer);
				if (messageList == null)
				{
					messageList = new java.util.ArrayList();
					analyzer2MessageList.put(analyzer, messageList);
				}
				messageList.add(messages[i]);
			}
			java.io.PrintWriter out_ = null;
			try
			{
				out_ = new java.io.PrintWriter(new java.io.OutputStreamWriter(outStream, "UTF-8"));
				printReport(out_, theProjectName, messages.Length, analyzer2MessageList);
			}
			catch (java.io.UnsupportedEncodingException e)
			{
				e.printStackTrace();
				out_ = new java.io.PrintWriter(new java.io.OutputStreamWriter(outStream));
			}
			finally
			{
				// Closing the PrintWriter flushes the buffered text and also closes the caller's
				// outStream, so it can't be written to after generate returns.
				if (out_ != null)
					out_.close();
			}
		}

		private void  printReport(java.io.PrintWriter out_, System.String theProjectName, int length, java.util.HashMap analyzer2MessageList)
		{
			// Root element: project "Demo" with 7 messages prints <project name="Demo"
			// violations="7">.
			out_.println("<" + PROJECT + printAttr(NAME, theProjectName) + (printAttr(VIOLATIONS, "" + length)) + ">");
			// The keys are copied into a list because a HashMap key set has no order that can be
			// sorted.
			java.util.ArrayList keySet = new java.util.ArrayList(analyzer2MessageList.keySet());
			java.util.Collections.sort(keySet, XmlSummaryReport.ID_COMPARATOR);
			java.util.Iterator key = keySet.iterator();
			while (key.hasNext())
			{
				com.elrevia.velbero.core.IAnalyzerDescriptor analyzer = (com.elrevia.velbero.core.IAnalyzerDescriptor) key.next();
				java.util.List messageList = (java.util.List) analyzer2MessageList.get(analyzer);
				printDescripror(out_, analyzer, messageList, IDENT);
			}
			out_.println("</" + PROJECT + ">");
		}

		private void  printDescripror(java.io.PrintWriter out_, com.elrevia.velbero.core.IAnalyzerDescriptor descriptor, java.util.List list, System.String ident)
		{
			out_.println(ident + "<" + DESCRIPROR + printAttr(ID, descriptor.getId()) + (printAttr(NAME, descriptor.getName())) + (printAttr(VIOLATIONS, "" + list.size())) + ">");
			// Sorts the caller's list in place, so the grouped lists held in analyzer2MessageList
			// end up reordered too.
			java.util.Collections.sort(list, XmlSummaryReport.posComparator);
			java.util.Iterator message = list.iterator();
			while (message.hasNext())
			{
				com.elrevia.velbero.core.misc.report.IReportMessage reportMessage = (com.elrevia.velbero.core.misc.report.IReportMessage) message.next();
				// Messages sit one IDENT deeper than their descriptor, eight spaces in all when
				// called from printReport.
				printMessage(out_, reportMessage, ident + IDENT);
			}
			out_.println(ident + "</" + DESCRIPROR + ">");
		}

		private void  printMessage(java.io.PrintWriter out_, com.elrevia.velbero.core.misc.report.IReportMessage message, System.String ident)
		{
			// The opening tag spans three lines: the tag name, the file attribute, then the line
			// attribute followed by '>' and the message text.
			out_.println(ident + "<" + VIOLATION);
			System.String file = message.getFileName();
			// The file's path; without one the package's dots become slashes: package com.x
			// gives file="com/x".
			if (file == null)
			{
				out_.println(ident + HALF_IDENT + (printAttr(FILE, StringImpl.replace(message.getPackageName(), '.', '/'))));
			}
			else
			{
				out_.println(ident + HALF_IDENT + (printAttr(FILE, file)));
			}
			out_.print(ident + HALF_IDENT + (printAttr(LINE, "" + message.getStartLine())) + ">");
			// The message is trimmed, then escaped for XML text with '&' replaced first, so the
			// '&' inside a later "&lt;" or "&gt;" isn't escaped again. For example, "a<b & c"
			// becomes "a<b &amp; c" and then "a&lt;b &amp; c".
			System.String messageBody = StringImpl.trim(message.getMessage());
			if (StringImpl.indexOf(messageBody, '&') >= 0)
			{
				messageBody = Util.replaceAll(messageBody, "&", "&amp;");
			}
			if (StringImpl.indexOf(messageBody, '<') >= 0)
			{
				messageBody = Util.replaceAll(messageBody, "<", "&lt;");
			}
			if (StringImpl.indexOf(messageBody, '>') >= 0)
			{
				messageBody = Util.replaceAll(messageBody, ">", "&gt;");
			}
			out_.print(messageBody);
			out_.println("</" + VIOLATION + ">");
		}

		/// <summary>
		/// Builds one attribute with a leading space: printAttr("ID", "A1") returns ` ID="A1"`,
		/// with '&amp;', '&lt;' and '"' in the value escaped for XML.
		/// </summary>
		private System.String printAttr(System.String name, System.String value)
		{
			System.String escaped = value;
			if (escaped != null)
			{
				escaped = Util.replaceAll(escaped, "&", "&amp;");
				escaped = Util.replaceAll(escaped, "<", "&lt;");
				escaped = Util.replaceAll(escaped, "\"", "&quot;");
			}
			return SPACE + name + EQ + INV_COMMAS + escaped + INV_COMMAS;
		}

		public XmlSummaryReport()
		{
			registry = new ParameterRegistry();
		}

		/// <summary>
		/// Orders analyzer descriptors by the string order of getId, so ID "A10" sorts before "A2".
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(58)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Comparator;")]
		private sealed class IdComparator : java.util.Comparator
		{
			public int compare(System.Object arg0, System.Object arg1)
			{
				return StringImpl.compareTo(((com.elrevia.velbero.core.IAnalyzerDescriptor) arg0).getId(), ((com.elrevia.velbero.core.IAnalyzerDescriptor) arg1).getId());
			}

			[com.ms.vjsharp.cor.JavaFlags(2)]
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public IdComparator()
			{
			}

			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public System.Object MemberwiseClone()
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

		[com.ms.vjsharp.cor.JavaFlags(58)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Comparator;")]
		private sealed class PosComparator : java.util.Comparator
		{
			/// <summary>
			/// Orders messages by package name, then file name, then start line. Within the same
			/// package, a null file name sorts before any non-null one, and two nulls are equal.
			/// </summary>
			public int compare(System.Object o1, System.Object o2)
			{
				com.elrevia.velbero.core.misc.report.IReportMessage r1 = (com.elrevia.velbero.core.misc.report.IReportMessage) o1;
				com.elrevia.velbero.core.misc.report.IReportMessage r2 = (com.elrevia.velbero.core.misc.report.IReportMessage) o2;
				if (!StringImpl.equals(r1.getPackageName(), (System.Object) r2.getPackageName()))
				{
					return StringImpl.compareTo(r1.getPackageName(), r2.getPackageName());
				}
				System.String file1 = r1.getFileName();
				System.String file2 = r2.getFileName();
				if (file1 == null || file2 == null)
				{
					if (file1 == file2)
					{
						return 0;
					}
					else if (file1 == null)
					{
						return - 1;
					}
					else
					{
						return 1;
					}
				}
				if (!StringImpl.equals(file1, (System.Object) file2))
				{
					return StringImpl.compareTo(file1, file2);
				}
				return r1.getStartLine() - r2.getStartLine();
			}

			[com.ms.vjsharp.cor.JavaFlags(2)]
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public PosComparator()
			{
			}

			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public System.Object MemberwiseClone()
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
}
