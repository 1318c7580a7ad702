using System;

using System.Drawing;
using System.Drawing.Printing;

namespace Elrevia.Together.DiagramBasics.Util
{
  /// <summary>
  /// Enumeration of all supported papers.
  /// </summary>
  public class TgPaperSize
  {

    /// <summary>
    /// Sizes are in points (1/72 inch). For example, LETTER 612 x 792 is 8.5 x 11 inches.
    /// </summary>
    public static TgPaperSize LETTER = new TgPaperSize("letter", 612, 792);
    public static TgPaperSize LEGAL = new TgPaperSize("legal", 612, 1008);
    public static TgPaperSize EXECUTIVE = new TgPaperSize("executive", 522, 756);
    public static TgPaperSize A0 = new TgPaperSize("A0", 2382, 3368);
    public static TgPaperSize A1 = new TgPaperSize("A1", 1684, 2382);
    public static TgPaperSize A2 = new TgPaperSize("A2", 1191, 1684);
    public static TgPaperSize A3 = new TgPaperSize("A3", 841, 1191);
    public static TgPaperSize A4 = new TgPaperSize("A4", 595, 841);
    public static TgPaperSize A5 = new TgPaperSize("A5", 421, 595);
    public static TgPaperSize AnsiA = new TgPaperSize("A", 612, 792);
    public static TgPaperSize AnsiB = new TgPaperSize("B", 792, 1224);
    public static TgPaperSize AnsiC = new TgPaperSize("C", 1224, 1584);
    public static TgPaperSize AnsiD = new TgPaperSize("D", 1584, 2448);
    public static TgPaperSize AnsiE = new TgPaperSize("E", 2448, 3168);
    public static TgPaperSize B5 = new TgPaperSize("B5", 516, 726);
    public static TgPaperSize ENV_DL = new TgPaperSize("envDL", 296, 684);
    public static TgPaperSize SUPER_B = new TgPaperSize("superB", 936, 1368);
    /// <summary>
    /// Negative dimensions mark the custom entry. It gets an empty size, and callers test IsEmpty
    /// to switch to user-defined dimensions.
    /// </summary>
    public static TgPaperSize CUSTOM = new TgPaperSize("custom", -1, -1);

    /// <summary>
    /// getPaperSize(int) is 1-based over this array and stored PaperSize options refer to these
    /// positions. Reordering or inserting entries changes which paper a saved setting selects.
    /// AnsiA..AnsiE and SUPER_B are not listed, so no lookup returns them.
    /// </summary>
    public static TgPaperSize[] ITEMS = new TgPaperSize[] { CUSTOM, A0, A1, A2, A3, A4, A5, B5, LETTER, LEGAL, EXECUTIVE, ENV_DL };

    private string _name;
    private SizeF _size;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">name of paper</param>
    /// <param name="width">paper width</param>
    /// <param name="height">paper height</param>
    private TgPaperSize(string name, int width, int height)
    {
      _name = name;
      if (width < 0 || height < 0) 
      {
        this._size = SizeF.Empty;
      }
      else
        this._size = new Size(width, height);
    }

    /// <summary>
    /// Name of paper.
    /// </summary>
    public String Name
    {
      get { return this._name; }
    }

    /// <summary>
    /// Size of paper.
    /// </summary>
    public SizeF Size
    {
      get { return this._size; }
    }

    /// <summary>
    /// Width of paper.
    /// </summary>
    public float Width
    {
      get { return this._size.Width; }
    }

    /// <summary>
    /// Height of paper.
    /// </summary>
    public float Height
    {
      get { return this._size.Height; }
    }

    /// <summary>
    /// Width of paper in 100th of inch.
    /// </summary>
    public int InchWidth
    {
      // Points become hundredths of an inch, truncated. For example, 595 / 72 * 100 = 826.38
      // becomes 826.
      get { return (int)(this._size.Width / 72.0f * 100.0f); }
    }

    /// <summary>
    /// Height of paper in 100th of inch.
    /// </summary>
    public int InchHeight
    {
      get { return (int)(this._size.Height / 72.0f * 100.0f); }
    }

    /// <summary>
    /// Return paper size according to name.
    /// </summary>
    /// <param name="name">name of TgPaperSize</param>
    /// <returns>instance of TgPaperSize</returns>
    public static TgPaperSize getPaperSize(String name)
    {
      for (int i = 0; i < ITEMS.Length; i++)
      {
        if (ITEMS[i].Name.Equals(name))
        {
          return ITEMS[i];
        }
      }
      // An unknown name yields LETTER, never null.
      return LETTER;
    }

    /// <summary>
    /// Return paper size according to size in 100th of inch.
    /// </summary>
    ///<param name="size">size of desired TgPaperSize</param>
    /// <returns>instance of TgPaperSize</returns>
    public static TgPaperSize getPaperSize(System.Drawing.Size size)
    {
      // Comparison uses defaultEquals, so near matches and rotated sizes also hit. A size matching
      // nothing yields CUSTOM.
      for (int i = 0; i < ITEMS.Length; i++)
      {
        if (defaultEquals(new SizeF(ITEMS[i].InchWidth, ITEMS[i].InchHeight), size))
        {
          return ITEMS[i];
        }
      }
      return CUSTOM;
    }

    /// <summary>
    /// Return paper size according to index of paper.
    /// </summary>
    ///<param name="idx">index of desired TgPaperSize</param>
    /// <returns>instance of TgPaperSize</returns>
    public static TgPaperSize getPaperSize(int idx)
    {
      // idx is 1-based: 1 is CUSTOM and 6 is A4. Values below 1 or above ITEMS.Length throw.
      return ITEMS[idx - 1];
    }

    /// <summary>
    /// Test equality of two size. Because of rounding to ints some sizes doesn't much we accept a difference by 2.
    /// </summary>
    /// <param name="a">size parameter 1</param>
    /// <param name="b">size parameter 2</param>
    /// <returns>true if sizes are identical or it satisfy our tolerance levels and false otherwise</returns>
    private static bool defaultEquals(SizeF a, SizeF b)
    {
      if (a == b)
      {
        return true;
      }
      // An empty size matches only another empty size, so CUSTOM is never matched by tolerance.
      if (a.IsEmpty || b.IsEmpty)
      {
        return false;
      }
      // A tolerance of 2 units in either orientation is allowed. For example, 597 x 839 matches A4
      // 595 x 841, and so does 841 x 595.
      return (System.Math.Abs(a.Height - b.Height) <= 2.0f && System.Math.Abs(a.Width - b.Width) <= 2.0f) ||
              (System.Math.Abs(a.Height - b.Width) <= 2.0f && System.Math.Abs(a.Width - b.Height) <= 2.0f);
    }
  }

}
