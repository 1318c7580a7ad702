using System;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.core.plugin.report
{
	/// <summary>
	/// Growable array of report messages that also acts as a log listener, collecting audit
	/// messages for the current project.
	/// </summary>
	public class MessageList : com.elrevia.velbero.core.ILogListener
	{
		private int index;
		private int arrayUsed;
		private IReportMessage[] array;
		private string currentProjectName;

		public MessageList() : this(1000)
		{
		}

		/// <summary>
		/// The capacity must be non-negative; zero is allowed because receive grows the array
		/// before storing.
		/// </summary>
		public MessageList(int capacity)
		{
			array = new IReportMessage[capacity];
			arrayUsed = 0;
		}

		/// <summary>
		/// Copies only the used slots, so the new list keeps the source capacity but shares the
		/// message objects.
		/// </summary>
		public MessageList(MessageList list)
		{
			array = new IReportMessage[list.array.Length];
			arrayUsed = list.arrayUsed;
			for (int i = 0; i < arrayUsed; i++)
			{
				array[i] = list.array[i];
			}
		}

		public MessageList(IReportMessage[] messages)
		{
			array = new IReportMessage[messages.Length];
			Array.Copy(messages, 0, array, 0, messages.Length);
			arrayUsed = messages.Length;
		}

		public virtual void setCurrentProjectName(string projectName)
		{
			currentProjectName = projectName;
		}

		/// <summary>
		/// Returns the backing array itself, whose tail past elementsUsed() may hold nulls; callers
		/// must bound loops by elementsUsed().
		/// </summary>
		public virtual IReportMessage[] asArray()
		{
			return array;
		}

		public virtual int elementsUsed()
		{
			return arrayUsed;
		}

		public virtual void  receive(IReportMessage message)
		{
			// Grows by a fixed 2000 slots rather than doubling, e.g. a full list of 1000 becomes
			// 3000.
			if (arrayUsed == array.Length)
			{
				IReportMessage[] nuweArray = new IReportMessage[array.Length + 2000];
				for (int i = 0; i < arrayUsed; i++)
				{
					nuweArray[i] = array[i];
				}
				array = nuweArray;
			}
			array[arrayUsed] = message;
			arrayUsed++;
		}

		public virtual void  receive(IMessage m)
		{
			// Only IAuditMessage instances with status 1 are kept; all other log messages are
			// ignored.
			if (m.getStatus() != 1 || !(m is IAuditMessage))
				return ;
			// Tags the message with whatever project name was set last, so setCurrentProjectName
			// must be called before messages arrive.
			receive(new ReportMessage(currentProjectName, (IAuditMessage) m));
		}

		/// <summary> Returns the message at the current index.  If <code>index <br />
		/// == size()</code>, returns null.
		/// (i.e. iterating this way after it is done doesn't throw an ArrayOutOfBoundsException or NoSuchElementException)
		/// 
		/// </summary>
		/// <returns>  The current message, or null if <code> index == size()</code>.
		/// </returns>
		public virtual IReportMessage getCurrentMessage()
		{
			if (index >= arrayUsed)
				return null;
			return array[index];
		}

		/// <summary> Sets the current index to 0 and return the first message in the list.  <br />
		/// If the list is empty, then returns null.
		/// 
		/// </summary>
		/// <returns>  The first message, or null.
		/// </returns>
		public virtual IReportMessage getFirstMessage()
		{
			index = 0;
			return getCurrentMessage();
		}

		/// <summary> Increments the current index and returns the message stored at that <br />
		/// location.  If <code>index == size()</code>, returns null. 
		/// (i.e. iterating this way after it is done doesn't throw an ArrayOutOfBoundsException or NoSuchElementException)
		/// 
		/// </summary>
		/// <returns>  The current message, or null if <code> index == size()</code>.
		/// </returns>
		public virtual IReportMessage getNextMessage()
		{
			index++;
			return getCurrentMessage();
		}

		public virtual void  dumpToFile(string fileName, JobControl jobControl)
		{
			java.io.PrintStream out_Renamed = null;
			try
			{
				out_Renamed = new java.io.PrintStream(new java.io.FileOutputStream(fileName));
				dumpToStream(out_Renamed, jobControl);
			}
			catch (java.io.IOException e)
			{
				e.printStackTrace();
			}
			// Closed outside the try so a stream opened before a write failure is still released.
			if (out_Renamed != null)
				out_Renamed.close();
		}

		public virtual void  dumpToStream(java.io.PrintStream @out, JobControl jobControl)
		{
			@out.println("<audit>");
			for (int i = 0; i < arrayUsed; i++)
			{
				@out.println(array[i].ToString());
				// Passes one item's share of the whole.
				jobControl.update(1.0 / arrayUsed);
			}
			@out.println("</audit>");
		}
	}
}
