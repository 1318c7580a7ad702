/*
 * Writes analysis findings into one output file. The message list is first narrowed by each
 * selected filter in turn. Every selected reporter then narrows that result further with its own
 * required filters and writes into a single shared buffered stream. The progress scale is set from
 * the filtered count, and I/O errors are printed instead of thrown.
 */
using java.io;
using java.util;

namespace com.elrevia.velbero.core.misc.report
{
	using IAnalyzerDescriptor = com.elrevia.velbero.core.IAnalyzerDescriptor;
	using IExtensionDescriptor = com.elrevia.velbero.core.IExtensionDescriptor;
	using IParameter = com.elrevia.velbero.core.IParameter;

	public class ReportManager
	{
		public virtual void run(string projectName, IReporter[] reportersSelected, IMessageFilter[] filtersSelected, File output, List messageList, JobControl jobControl)
		{
			OutputStream stream = null;
			try
			{
				// Parent directories are created first so the FileOutputStream below can open a
				// path whose folders do not exist yet; a bare file name has no parent and skips
				// this step.
				if (output.getParent() != null)
				{
					new File(output.getParent()).mkdirs();
				}
				stream = new BufferedOutputStream(new FileOutputStream(output));
				// Filters run in array order, and each one receives the previous one's output; an
				// empty filter array leaves a copy of the full list.
				MessageList filteredMessageList = new MessageList(messageList);
				for (int ix = 0; ix < filtersSelected.Length; ix++)
				{
					filteredMessageList = filtersSelected[ix].apply(filteredMessageList);
				}

				if (jobControl != null)
				{
					// The scale is never below 1, so an empty result still gives a non-zero
					// progress range.
					jobControl.setScale(filteredMessageList.size() > 0 ? filteredMessageList.size() : 1);
				}

				// generate reports
				for (int i = 0; i < reportersSelected.Length; i++)
				{
					// Each reporter starts again from the globally filtered list, so one
					// reporter's required filters never affect the next reporter.
					MessageList filtered = filteredMessageList;
					IMessageFilter[] filters = reportersSelected[i].filtersRequired();
					int length = filters.Length;
					for (int i2 = 0; i2 < length; i2++)
					{
						filtered = filters[i2].apply(filtered);
					}
					reportersSelected[i].generate(output, stream, filtered, projectName, jobControl);
				}

				// The stream is flushed only when there is no job control or the job was not
				// canceled; it is closed in every case.
				if (jobControl == null || !jobControl.isCanceled())
				{
					stream.flush();
				}
			}
			catch (IOException exc)
			{
				exc.printStackTrace();
			}
			finally
			{
				if (stream != null)
				{
					try
					{
						stream.close();
					}
					catch (IOException exc)
					{
						exc.printStackTrace();
					}
				}
			}
		}
	}
}
