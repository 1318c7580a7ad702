/*
 * Holds one report entry: the analyzer, text, severity, file position, nested entries, and a
 * location split into project, package, type, compilation unit and method. One constructor copies
 * an audit message and converts its sub-messages recursively. The other splits a colon-separated
 * location string, which decodeLocation joins back together.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.core.plugin.report
{
	
	public class ReportMessage : IReportMessage
	{
		private string projectName;
		private string packageName;
		private string compilationUnitName;
		private string typeName;
		private string methodName;
		private IAnalyzerDescriptor analyzer;
		private IReportMessage[] subMessages;
		private string msg;
		private int severity;
		private int col;
		private int line;
		private string fileName;
		private int aptObjectKind;
		
		// for IAUDITMessage messages
		public ReportMessage(string projectName, IAuditMessage msg)
		{
			col = 0;
			line = 0;
			fileName = "";
			aptObjectKind = 0;
			this.projectName = projectName;
			this.msg = msg.getMessage();
			analyzer = msg.getAnalyzer();
			severity = msg.getSeverity();
			// Each sub-message gets the parent's project name. If there are none, subMessages
			// stays null, and for these messages every location part except the project stays null
			// too.
			if (msg.getSubMessages() != null)
			{
				IAuditMessage[] temp = msg.getSubMessages();
				subMessages = new IReportMessage[temp.Length];
				for (int i = 0; i < temp.Length; i++)
				{
					subMessages[i] = new ReportMessage(projectName, temp[i]);
				}
			}
		}
		
		// for NON-IAUDITMessage messages
		public ReportMessage(IAnalyzerDescriptor analyzer, string location, int objectKind, string message, int problemSeverity, string fileName, int startLine, int startColumn, IReportMessage[] subMessages)
		{
			col = 0;
			line = 0;
			this.fileName = "";
			aptObjectKind = 0;
			this.analyzer = analyzer;
			this.msg = message;
			this.severity = problemSeverity;
			this.fileName = fileName;
			this.line = startLine;
			this.col = startColumn;
			this.subMessages = subMessages;
			// Location segments fill the fields by position: "p:pk:T:U.java:run" sets project p,
			// package pk, type T, unit U.java and method run. Segments after the fifth are
			// consumed but dropped, and a string without ':' sets only the project.
			int i = 0;
			do
			{
				int breakPoint = location.IndexOf(':');
				System.String temp;
				if (breakPoint >= 0)
				{
					temp = location.Substring(0, (breakPoint) - (0));
					location = location.Substring(breakPoint + 1);
				}
				else
				{
					temp = location;
					location = null;
				}
				switch (i)
				{
					case 0:  this.projectName = temp;  break;
					
					case 1:  this.packageName = temp;  break;
					
					case 2:  this.typeName = temp;  break;
					
					case 3:  this.compilationUnitName = temp;  break;
					
					case 4:  this.methodName = temp;  break;
					}
				i++;
			}
			while (location != null);
		}
		
		/// <summary>
		/// Joins the parts in the same order the constructor splits them and skips null ones, so
		/// "p:pk" round-trips. An empty segment, as in "p::T", is stored as "" and not null, so it
		/// is restored.
		/// </summary>
		public virtual System.String decodeLocation()
		{
			System.String temp = projectName;
			if (packageName != null)
				temp += ":" + packageName;
			if (typeName != null)
				temp += ":" + typeName;
			if (compilationUnitName != null)
				temp += ":" + compilationUnitName;
			if (methodName != null)
				temp += ":" + methodName;
			return temp;
		}
		
		public virtual IAnalyzerDescriptor getAnalyzer()
		{
			return analyzer;
		}
		
		public virtual System.String getCompilationUnitName()
		{
			return compilationUnitName;
		}
		
		public virtual System.String getMessage()
		{
			return msg;
		}
		
		public virtual System.String getMethodName()
		{
			return methodName;
		}
		
		public virtual System.String getPackageName()
		{
			return packageName;
		}
		
		public virtual int getProblemSeverity()
		{
			return severity;
		}
		
		public virtual int getStartColumn()
		{
			return col;
		}
		
		public virtual int getStartLine()
		{
			return line;
		}
		
		public virtual IReportMessage[] getSubMessages()
		{
			return subMessages;
		}
		
		public virtual System.String getTypeName()
		{
			return typeName;
		}
		
		public virtual System.String getFileName()
		{
			return fileName;
		}
		
		public virtual int getAptObjectKind()
		{
			return aptObjectKind;
		}
		
		public virtual System.String getProjectName()
		{
			return projectName;
		}
	}
}
