// Stands in for the J# class library's java.awt.Graphics and java.awt.Font, as far as the layout
// engine (com.tormera.modules.impl.nlayout) draws its graph for debugging: a drawing surface is handed in from outside.
namespace java.awt
{
	public abstract partial class Graphics
	{
		public abstract Color getColor();
		public abstract void setColor(Color c);
		public abstract Font getFont();
		public abstract void setFont(Font font);
		public abstract void drawLine(int x1, int y1, int x2, int y2);
		public abstract void drawRect(int x, int y, int width, int height);
		public abstract void drawString(string str, int x, int y);
		public abstract void fillOval(int x, int y, int width, int height);
	}

	public partial class Font : java.io.Serializable
	{
		public const int PLAIN = 0;

		private readonly string name;
		private readonly int style;
		private readonly int size;

		public Font(string name, int style, int size)
		{
			this.name = name;
			this.style = style;
			this.size = size;
		}

		public virtual string getName() { return name; }
		public virtual int getStyle() { return style; }
		public virtual int getSize() { return size; }
	}
}
