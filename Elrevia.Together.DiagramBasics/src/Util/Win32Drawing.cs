using System;

namespace Elrevia.Together.DiagramBasics.Util
{
  public class Win32Drawing
  {

    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern IntPtr SelectObject(
    IntPtr hDC,       // handle to DC
    IntPtr hObject    // handle to GDI object
   );

    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern IntPtr DeleteObject(
    IntPtr hObject    // handle to GDI object
   );

    public enum Bool : int
    {
      False = 0,
      True = 1
    }

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern int SetROP2(
        IntPtr hdc, // handle to DC
        int fnDrawMode   // drawing mode
       );

    /// <summary>
    /// Drawing mode passed to SetROP2 by every helper below.
    /// </summary>
    private static int _XOR_MODE = 10;

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern Bool MoveToEx(
        IntPtr hdc,          // handle to device context
        int x,              // x-coordinate of new current position
        int y,              // y-coordinate of new current position
        IntPtr lastPoint    // old current position
       );

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern Bool LineTo(
        IntPtr hdc, // handle to device context
        int x,     // x-coordinate of line's ending point
        int y      // y-coordinate of line's ending point
       );

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern IntPtr CreatePen(
        int type,       // pen style
        int width,      // pen width
        int color       // pen color
       );

    /// <summary>
    /// Styles passed to CreatePen: a Solid DashStyle uses solidPen, and every other dash style
    /// collapses to dashPen.
    /// </summary>
    public static int dashPen = 1;
    public static int solidPen = 0;

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern IntPtr CreateSolidBrush(
        int color  // brush color value
       );

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern Bool Rectangle(
        IntPtr hdc,    // handle to device context
        int x1,        // x-coord of upper-left corner
        int y1,        // y-coord of upper-left corner
        int x2,        // x-coord of lower-right corner
        int y2         // y-coord of lower-right corner
       );

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern Bool Ellipse(
        IntPtr hdc,    // handle to device context
        int x1,        // x-coord of upper-left corner
        int y1,        // y-coord of upper-left corner
        int x2,        // x-coord of lower-right corner
        int y2         // y-coord of lower-right corner
       );

    [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
    public static extern Bool Arc(
    IntPtr hdc,           // handle to device context
    int x1,           // x-coordinate of upper-left corner of bounding rectangle
    int y1,           // y-coordinate of upper-left corner of bounding rectangle
    int x2,           // x-coordinate of lower-right corner of bounding rectangle
    int y2,           // y-coordinate of lower-right corner of bounding rectangle
    int xs,          // x-coordinate of starting point of arc
    int ys,          // y-coordinate of starting point of arc
    int xe,    // x-coordinate of endpoint of arc
    int ye     // y-coordinate of endpoint of arc
   );

    public static void Rectangle(System.Drawing.Pen pen, System.Drawing.Graphics g, int left, int top, int right, int bottom)
    {
      // The pen width is truncated to whole pixels. A width below 1 becomes 0.
      int type = pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid ? solidPen : dashPen;

      // While the HDC is held, the Graphics must not be used for GDI+ drawing. ReleaseHdc at the
      // end must always run to give it back.
      IntPtr hdc = g.GetHdc();
      IntPtr hPen = CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
      IntPtr oldPen = SelectObject(hdc, hPen);
      // The draw mode is set after the pen is selected and before drawing, so the shape is
      // combined with the existing pixels instead of overwriting them.
      SetROP2(hdc, _XOR_MODE);

      Rectangle(hdc, left, top, right, bottom);

      // The pen is deleted only after drawing, because it must stay selected while Rectangle runs.
      SelectObject(hdc, oldPen);
      DeleteObject(hPen);
      g.ReleaseHdc(hdc);
    }
    public static void Ellipse(System.Drawing.Pen pen, System.Drawing.Graphics g, int left, int top, int right, int bottom)
    {
      int type = pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid ? solidPen : dashPen;

      IntPtr hdc = g.GetHdc();
      IntPtr hPen = CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
      IntPtr oldPen = SelectObject(hdc, hPen);
      SetROP2(hdc, _XOR_MODE);

      Ellipse(hdc, left, top, right, bottom);

      SelectObject(hdc, oldPen);
      DeleteObject(hPen);
      g.ReleaseHdc(hdc);
    }

    public static void Arc(System.Drawing.Pen pen, System.Drawing.Graphics g, int left, int top, int right, int bottom, int sx, int sy, int ex, int ey)
    {
      int type = pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid ? solidPen : dashPen;

      IntPtr hdc = g.GetHdc();
      IntPtr hPen = CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
      IntPtr oldPen = SelectObject(hdc, hPen);
      SetROP2(hdc, _XOR_MODE);

      Arc(hdc, left, top, right, bottom, sx, sy, ex, ey);

      SelectObject(hdc, oldPen);
      DeleteObject(hPen);
      g.ReleaseHdc(hdc);
    }

    public static void FillRectangle(System.Drawing.Color color, System.Drawing.Graphics g, int left, int top, int right, int bottom)
    {
      IntPtr hdc = g.GetHdc();
      IntPtr hbrush = CreateSolidBrush(ConvertColor(color));
      // The brush fills the interior, while the outline uses whatever pen the DC already has
      // selected.
      IntPtr oldBrush = SelectObject(hdc, hbrush);
      SetROP2(hdc, _XOR_MODE);

      Rectangle(hdc, left, top, right, bottom);

      SelectObject(hdc, oldBrush);
      DeleteObject(hbrush);
      g.ReleaseHdc(hdc);
    }

    public static void Line(System.Drawing.Pen pen, System.Drawing.Graphics g, int x1, int y1, int x2, int y2)
    {
      int type = pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid ? solidPen : dashPen;

      IntPtr hdc = g.GetHdc();
      IntPtr hPen = CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
      IntPtr oldPen = SelectObject(hdc, hPen);
      SetROP2(hdc, _XOR_MODE);

      //disregard - means in WIN32 we can ignore this parameter. In GDI+ this command
      // is not available therefore we are using win32 commands
      IntPtr lastPoint = System.IntPtr.Zero;
      // GDI+ has no current-position line drawing, so MoveToEx sets the start point and LineTo
      // draws from there.
      MoveToEx(hdc, x1, y1, lastPoint);
      LineTo(hdc, x2, y2);
      SelectObject(hdc, oldPen);
      DeleteObject(hPen);
      g.ReleaseHdc(hdc);
    }

    /// <summary>
    /// pts must hold at least one point. The outline is not closed back to pts[0] unless the array
    /// repeats that point at the end.
    /// </summary>
    public static void Polygon(System.Drawing.Pen pen, System.Drawing.Graphics g, System.Drawing.Point[] pts)
    {
      int type = pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid ? solidPen : dashPen;

      IntPtr hdc = g.GetHdc();
      IntPtr hPen = CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
      IntPtr oldPen = SelectObject(hdc, hPen);
      SetROP2(hdc, _XOR_MODE);


      //disregard - means in WIN32 we can ignore this parameter. In GDI+ this command
      // is not available therefore we are using win32 commands
      MoveToEx(hdc, pts[0].X, pts[0].Y, System.IntPtr.Zero);
      for (int i = 1; i < pts.Length; i++)
      {
        LineTo(hdc, pts[i].X, pts[i].Y);
      }
      SelectObject(hdc, oldPen);
      DeleteObject(hPen);
      g.ReleaseHdc(hdc);
    }

    public static int ConvertColor(System.Drawing.Color clr)
    {
      // The alpha is forced to 0 so the packed int has a zero top byte, as GDI color values
      // require.
      return clr.R | (clr.G << 8) | (clr.B << 16);
    }

  }
}
