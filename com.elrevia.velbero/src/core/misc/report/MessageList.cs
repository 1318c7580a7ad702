/*
 * Holds report messages taken at construction and writes them inside an <audit> element, one line
 * per message using each message's ToString. dumpToFile opens the target file and passes the
 * stream to dumpToStream.
 */
using System.Collections.Generic;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.core.misc.report
{
	public class MessageList
	{
		private SafeArrayList myArrayList;

		public MessageList(java.util.List list)
		{
            // The source list is turned into an IReportMessage array with toArray before it is
            // wrapped.
            myArrayList = new SafeArrayList(list.toArray(new IReportMessage[list.size()]));
		}

		public MessageList(MessageList list)
		{
			myArrayList = new SafeArrayList(list.toArray());
		}

		public MessageList(IReportMessage[] messages)
		{
			myArrayList = new SafeArrayList(messages);
		}

        public virtual IReportMessage[] toArray()
		{
            return (IReportMessage[])myArrayList.toArray(new IReportMessage[myArrayList.size()]);
		}

		public virtual int size()
		{
			return myArrayList.size();
		}

		public virtual void dumpToFile(string fileName, JobControl jobControl)
		{
			java.io.PrintStream tempWriter = null;
			try
			{
                tempWriter = new java.io.PrintStream(new java.io.FileOutputStream(fileName));
                dumpToStream(tempWriter, jobControl);
			}
			catch (java.io.IOException e)
			{
				// An I/O failure while opening or writing is printed and not rethrown, so callers
				// get no signal of it.
				e.printStackTrace();
			}
			// The stream is closed only if it was opened.
			if (tempWriter != null)
			{
				tempWriter.close();
			}
		}

        public virtual void dumpToStream(java.io.PrintStream @out, JobControl jobControl)
		{
			@out.println("<audit>");
			int count = myArrayList.size();
			for (int i = 0; i < count; i++)
			{
                IReportMessage message = (IReportMessage)myArrayList.get(i);
                @out.println(message.ToString());
                // The job control is updated once for each message written.
                jobControl.update(1.0d / count);
			}
			@out.println("</audit>");
		}
	}
}
