using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
  public partial class PrintOptionsHelper
  {
    /// <summary>
    /// Lays out a page in hundredths of an inch: the header line under the top margin, the
    /// footer line (also holding the page number) over the bottom margin, and the drawing area
    /// between them.
    /// </summary>
    private void computeBoundsAndPositions(Graphics g)
    {
      Rectangle page = _printDoc.DefaultPageSettings.Bounds;
      float left = _marginLeft * 100f;
      float top = _marginTop * 100f;
      float right = page.Width - _marginRight * 100f;
      float bottom = page.Height - _marginBottom * 100f;
      float line = g.MeasureString("Xg", _font).Height;
      float headerSizeY = _printHeader ? line : 0f;
      _footerSizeY = (_printFooter || _printPageNumbers) ? line : 0f;
      _headerPosition = new PointF(left, top);
      _footerPosition = new PointF(left, bottom - _footerSizeY);
      float numberWidth = g.MeasureString("0000", _font).Width;
      float numberX = _pageNumbersAlign == 0 ? left
                      : _pageNumbersAlign == 2 ? right - numberWidth
                      : (left + right - numberWidth) / 2f;
      _numberPosition = new PointF(numberX, bottom - _footerSizeY);
      _bounds = new RectangleF(left, top + headerSizeY, Math.Max(0f, right - left),
                               Math.Max(0f, bottom - _footerSizeY - top - headerSizeY));
    }
  }
}
