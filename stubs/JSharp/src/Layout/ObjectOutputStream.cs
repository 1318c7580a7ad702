// Stands in for the J# class library's java.io.ObjectOutputStream, as far as the layout engine
// (com.tormera.modules.impl.nlayout) writes objects to a stream: each object is written with the .NET binary serializer.
namespace java.io
{
	public partial class ObjectOutputStream : OutputStream
	{
		private readonly OutputStream @out;

		public ObjectOutputStream(OutputStream @out)
		{
			this.@out = @out;
		}

		public virtual void writeObject(object obj)
		{
			System.IO.MemoryStream buffer = new System.IO.MemoryStream();
			try
			{
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(buffer, obj);
			}
			catch (System.Runtime.Serialization.SerializationException e)
			{
				throw new IOException(e.Message);
			}
			write(buffer.ToArray());
		}

		public override void write(int b)
		{
			@out.write(b);
		}

		public override void flush()
		{
			@out.flush();
		}

		public override void close()
		{
			@out.close();
		}
	}
}
