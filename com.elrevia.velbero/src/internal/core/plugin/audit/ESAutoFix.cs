/*
 * Automatic fix made of text edits at source offsets: insertions before a position's start or after
 * its end, removals of a position's range (optionally with the white space after it). Creating it
 * attaches it to its audit message. fix applies the edits to a source stream, or to the file the
 * positions name, from the last offset back to the first so earlier offsets stay valid.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.@internal.core.plugin.audit
{
	public class ESAutoFix : AutoFix
	{
		private const int OP_INSERT = 0;
		private const int OP_REMOVE = 1;

		private readonly string name;
		private readonly java.util.ArrayList edits = new java.util.ArrayList();
		private string filePath;
		private int current;

		public ESAutoFix(IAuditMessage msg, string name)
		{
			this.name = name;
			msg.addAutoFix(this);
		}

		public virtual string getName()
		{
			return name;
		}

		private void recordFilePath(AptPosition pos)
		{
			if (filePath == null)
				filePath = pos.getFilePath();
		}

		private void add(int operation, int start, int end, string text)
		{
			edits.add(new Edit(operation, start, end, text, edits.size()));
			current = start;
		}

		/// <summary> Inserts the text before the start of the position. </summary>
		public virtual void insert(AptPosition pos, string text)
		{
			recordFilePath(pos);
			add(OP_INSERT, pos.getStartOffset(), pos.getStartOffset(), text);
		}

		/// <summary> Inserts the text where the last edit was made. </summary>
		public virtual void insert(string text)
		{
			add(OP_INSERT, current, current, text);
		}

		/// <summary> Inserts the text after the end of the position. </summary>
		public virtual void insertAfter(AptPosition pos, string text)
		{
			recordFilePath(pos);
			add(OP_INSERT, pos.getEndOffset(), pos.getEndOffset(), text);
		}

		public virtual void remove(AptPosition pos)
		{
			recordFilePath(pos);
			add(OP_REMOVE, pos.getStartOffset(), pos.getEndOffset(), "");
		}

		public virtual void remove(int start, int end)
		{
			add(OP_REMOVE, start, end, "");
		}

		/// <summary> Removes the position's text and the white space that follows it. </summary>
		public virtual void removeWithSpace(AptPosition pos)
		{
			recordFilePath(pos);
			add(OP_REMOVE, pos.getStartOffset(), -pos.getEndOffset() - 1, "");
		}

		/// <summary> Applies the edits to the text, the last offset first. </summary>
		public virtual string apply(string source)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(source);
			object[] sequence = edits.toArray();
			java.util.Arrays.sort(sequence, new Descending());
			for (int i = 0; i < sequence.Length; i++)
			{
				Edit e = (Edit) sequence[i];
				if (e.operation == OP_INSERT)
				{
					result.Insert(e.start, e.text);
				}
				else
				{
					int end = e.end;
					if (end < 0)
					{
						end = -end - 1;
						while (end < result.Length && char.IsWhiteSpace(result[end]))
							end++;
					}
					result.Remove(e.start, end - e.start);
				}
			}
			return result.ToString();
		}

		public virtual bool fix(java.io.InputStream @in, java.io.OutputStream @out)
		{
			System.IO.MemoryStream buffer = new System.IO.MemoryStream();
			sbyte[] chunk = new sbyte[4096];
			for (int n; (n = @in.read(chunk, 0, chunk.Length)) > 0; )
				buffer.Write((byte[]) (object) chunk, 0, n);
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(apply(System.Text.Encoding.UTF8.GetString(buffer.ToArray())));
			@out.write(bytes, 0, bytes.Length);
			@out.flush();
			return true;
		}

		public virtual bool fix()
		{
			if (filePath == null || !System.IO.File.Exists(filePath))
				return false;
			System.IO.File.WriteAllText(filePath, apply(System.IO.File.ReadAllText(filePath)));
			return true;
		}

		public override string ToString()
		{
			return name;
		}

		private sealed class Edit
		{
			internal readonly int operation, start, end, order;
			internal readonly string text;

			internal Edit(int operation, int start, int end, string text, int order)
			{
				this.order = order;
				this.operation = operation;
				this.start = start;
				this.end = end;
				this.text = text;
			}
		}

		private sealed class Descending : java.util.Comparator
		{
			public int compare(object a, object b)
			{
				// Edits at the same offset are applied last-made first, so their texts end up in the
				// order they were made.
				int byStart = ((Edit) b).start - ((Edit) a).start;
				return byStart != 0 ? byStart : ((Edit) b).order - ((Edit) a).order;
			}
		}
	}
}
