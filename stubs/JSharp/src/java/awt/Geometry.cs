// Stands in for the J# class library's java.awt value types (Point, Dimension, Rectangle, Insets, Color).
using System;

namespace java.awt
{
	public partial class Point : java.lang.Cloneable, java.io.Serializable
	{
		public int x, y;
		public Point() { }
		public Point(int x, int y) { this.x = x; this.y = y; }
		public Point(Point p) { x = p.x; y = p.y; }
		public virtual double getX() { return x; }
		public virtual double getY() { return y; }
		public virtual Point getLocation() { return new Point(x, y); }
		public virtual void setLocation(Point p) { x = p.x; y = p.y; }
		public virtual void setLocation(int x, int y) { this.x = x; this.y = y; }
		public virtual void setLocation(double x, double y) { this.x = (int)System.Math.Floor(x + 0.5); this.y = (int)System.Math.Floor(y + 0.5); }
		public virtual void move(int x, int y) { this.x = x; this.y = y; }
		public virtual void translate(int dx, int dy) { x += dx; y += dy; }
		public virtual double distance(Point p) { return distance(p.x, p.y); }
		public virtual double distance(double px, double py) { double dx = px - x, dy = py - y; return System.Math.Sqrt(dx * dx + dy * dy); }
		public virtual object clone() { return base.MemberwiseClone(); }
		public override bool Equals(object o) { return o is Point p && p.x == x && p.y == y; }
		public override int GetHashCode() { long bits = java.lang.Double.doubleToLongBits(x); bits ^= java.lang.Double.doubleToLongBits(y) * 31; return (int)bits ^ (int)(bits >> 32); }
		public override string ToString() { return "java.awt.Point[x=" + x + ",y=" + y + "]"; }
	}

	public partial class Dimension : java.lang.Cloneable, java.io.Serializable
	{
		public int width, height;
		public Dimension() { }
		public Dimension(int w, int h) { width = w; height = h; }
		public Dimension(Dimension d) { width = d.width; height = d.height; }
		public virtual double getWidth() { return width; }
		public virtual double getHeight() { return height; }
		public virtual Dimension getSize() { return new Dimension(width, height); }
		public virtual void setSize(int w, int h) { width = w; height = h; }
		public virtual void setSize(double w, double h) { width = (int)System.Math.Ceiling(w); height = (int)System.Math.Ceiling(h); }
		public virtual void setSize(Dimension d) { width = d.width; height = d.height; }
		public virtual object clone() { return base.MemberwiseClone(); }
		public override bool Equals(object o) { return o is Dimension d && d.width == width && d.height == height; }
		public override int GetHashCode() { int s = width + height; return s * (s + 1) / 2 + width; }
		public override string ToString() { return "java.awt.Dimension[width=" + width + ",height=" + height + "]"; }
	}

	public partial class Insets : java.lang.Cloneable, java.io.Serializable
	{
		public int top, left, bottom, right;
		public Insets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
		public virtual object clone() { return base.MemberwiseClone(); }
		public override bool Equals(object o) { return o is Insets i && i.top == top && i.left == left && i.bottom == bottom && i.right == right; }
		/// <summary>
		/// The hash formula is not Java's, but equal insets still give equal hashes.
		/// </summary>
		public override int GetHashCode() { return top ^ (left << 8) ^ (bottom << 16) ^ (right << 24); }
		public override string ToString() { return "java.awt.Insets[top=" + top + ",left=" + left + ",bottom=" + bottom + ",right=" + right + "]"; }
	}

	public partial class Rectangle : java.lang.Cloneable, java.io.Serializable
	{
		public int x, y, width, height;
		public Rectangle() { }
		public Rectangle(int x, int y, int w, int h) { this.x = x; this.y = y; width = w; height = h; }
		public Rectangle(int w, int h) : this(0, 0, w, h) { }
		public Rectangle(Point p, Dimension d) : this(p.x, p.y, d.width, d.height) { }
		public Rectangle(Point p) : this(p.x, p.y, 0, 0) { }
		public Rectangle(Dimension d) : this(0, 0, d.width, d.height) { }
		public Rectangle(Rectangle r) : this(r.x, r.y, r.width, r.height) { }
		public virtual double getX() { return x; }
		public virtual double getY() { return y; }
		public virtual double getWidth() { return width; }
		public virtual double getHeight() { return height; }
		public virtual double getMaxX() { return x + (double)width; }
		public virtual Rectangle getBounds() { return new Rectangle(x, y, width, height); }
		public virtual Point getLocation() { return new Point(x, y); }
		public virtual Dimension getSize() { return new Dimension(width, height); }
		public virtual void setBounds(int x, int y, int w, int h) { this.x = x; this.y = y; width = w; height = h; }
		public virtual void setBounds(Rectangle r) { setBounds(r.x, r.y, r.width, r.height); }
		public virtual void setLocation(int x, int y) { this.x = x; this.y = y; }
		public virtual void setLocation(Point p) { setLocation(p.x, p.y); }
		public virtual void setSize(int w, int h) { width = w; height = h; }
		public virtual void setSize(Dimension d) { setSize(d.width, d.height); }
		public virtual void translate(int dx, int dy) { x += dx; y += dy; }
		public virtual void grow(int h, int v) { x -= h; y -= v; width += 2 * h; height += 2 * v; }
		public virtual bool isEmpty() { return width <= 0 || height <= 0; }
		public virtual bool contains(int px, int py)
		{
			// Java guards against x + width overflowing int; here the sums may wrap for very large
			// values, and intersects below does the same.
			if ((width | height) < 0) return false;
			if (px < x || py < y) return false;
			return px < x + width && py < y + height;
		}
		public virtual bool contains(Point p) { return contains(p.x, p.y); }
		public virtual bool contains(int rx, int ry, int rw, int rh)
		{
			if ((width | height | rw | rh) < 0) return false;
			if (rx < x || ry < y) return false;
			return rx + rw <= x + width && ry + rh <= y + height;
		}
		public virtual bool contains(Rectangle r) { return contains(r.x, r.y, r.width, r.height); }
		public virtual bool intersects(Rectangle r)
		{
			if (width <= 0 || height <= 0 || r.width <= 0 || r.height <= 0) return false;
			return r.x < x + width && r.y < y + height && x < r.x + r.width && y < r.y + r.height;
		}
		public virtual Rectangle intersection(Rectangle r)
		{
			int x1 = System.Math.Max(x, r.x), y1 = System.Math.Max(y, r.y);
			long x2 = System.Math.Min((long)x + width, (long)r.x + r.width), y2 = System.Math.Min((long)y + height, (long)r.y + r.height);
			long w = x2 - x1, h = y2 - y1;
			if (w < int.MinValue) w = int.MinValue; if (h < int.MinValue) h = int.MinValue;
			return new Rectangle(x1, y1, (int)w, (int)h);
		}
		public virtual Rectangle union(Rectangle r)
		{
			if ((width | height) < 0) return new Rectangle(r);
			if ((r.width | r.height) < 0) return new Rectangle(this);
			int x1 = System.Math.Min(x, r.x), y1 = System.Math.Min(y, r.y);
			int x2 = System.Math.Max(x + width, r.x + r.width), y2 = System.Math.Max(y + height, r.y + r.height);
			return new Rectangle(x1, y1, x2 - x1, y2 - y1);
		}
		public virtual void add(int px, int py)
		{
			// Java first resets a rectangle with negative width or height to just the point; this
			// stub has no such check and always spans the old bounds and the point.
			int x1 = System.Math.Min(x, px), y1 = System.Math.Min(y, py), x2 = System.Math.Max(x + width, px), y2 = System.Math.Max(y + height, py);
			setBounds(x1, y1, x2 - x1, y2 - y1);
		}
		public virtual void add(Point p) { add(p.x, p.y); }
		public virtual void add(Rectangle r) { Rectangle u = union(r); setBounds(u.x, u.y, u.width, u.height); }
		public virtual object clone() { return base.MemberwiseClone(); }
		public override bool Equals(object o) { return o is Rectangle r && r.x == x && r.y == y && r.width == width && r.height == height; }
		/// <summary>
		/// The hash formula is not Java's, which hashes the double values of the four fields, but
		/// equal rectangles still give equal hashes.
		/// </summary>
		public override int GetHashCode() { return x ^ (y * 37) ^ (width * 43) ^ (height * 47); }
		public override string ToString() { return "java.awt.Rectangle[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]"; }
	}

	public partial class Color : java.io.Serializable
	{
		private readonly int value;
		public static readonly Color white = new Color(255, 255, 255), black = new Color(0, 0, 0), red = new Color(255, 0, 0),
			green = new Color(0, 255, 0), blue = new Color(0, 0, 255), gray = new Color(128, 128, 128), lightGray = new Color(192, 192, 192),
			darkGray = new Color(64, 64, 64), yellow = new Color(255, 255, 0), orange = new Color(255, 200, 0), cyan = new Color(0, 255, 255),
			magenta = new Color(255, 0, 255), pink = new Color(255, 175, 175);
		public Color(int r, int g, int b) : this(r, g, b, 255) { }
		/// <summary>
		/// Out-of-range components are cut to their low eight bits, so red 256 becomes 0, whereas
		/// Java throws IllegalArgumentException for any component outside 0 to 255.
		/// </summary>
		public Color(int r, int g, int b, int a) { value = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff); }
		public Color(int rgb) { value = unchecked((int)0xff000000) | rgb; }
		public virtual int getRed() { return (value >> 16) & 0xff; }
		public virtual int getGreen() { return (value >> 8) & 0xff; }
		public virtual int getBlue() { return value & 0xff; }
		public override bool Equals(object o) { return o is Color c && c.value == value; }
		public override int GetHashCode() { return value; }
		public override string ToString() { return "java.awt.Color[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]"; }
	}
}
