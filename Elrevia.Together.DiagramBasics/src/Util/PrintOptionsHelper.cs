using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Config;

namespace Elrevia.Together.DiagramBasics.Util
{
  /// <summary>
  /// utility class for working with print options
  /// </summary>
  public partial class PrintOptionsHelper
  {

    /// <summary>Print empty pages enabled.</summary>
    bool _printEmptyPages = false;
    /// <summary>Fit to page enabled.</summary>
    bool _fitToPage = false;
    /// <summary>Zoom factor.</summary>
    float _zoom = 1f;
    /// <summary>Font used in header and footer.</summary>
    Font _font = new Font("Microsoft Sans Serif", 9.75f);
    /// <summary>Count page numbers enabled.</summary>
    bool _printPageNumbers = true;
    /// <summary>Alignment of page numbers.</summary>
    int _pageNumbersAlign = 1;
    /// <summary>Orientation of paper.</summary>
    int _orientation = 1; //default portrait
    /// <summary>Type of paper.</summary>
    int _paperType = 6; //default A4
    /// <summary>Custom width of paper.</summary>
    float _customW = 8.4f;
    /// <summary>Custom height of paper.</summary>
    float _customH = 11.88f;

    /// <summary>Print header On/Off.</summary>
    bool _printHeader = true;

    /// <summary>Alignment of header.</summary>
    int _headerAlign = 1;

    /// <summary>Print footer On/Off.</summary>
    bool _printFooter = true;
    /// <summary>Alignment of footer</summary>
    int _footerAlign = 1;

    float _marginLeft = 1.0f;
    float _marginRight = 1.0f;
    float _marginTop = 1.0f;
    float _marginBottom = 1.0f;

    /// <summary>Show compartments as one line.</summary>
    bool _compartmentAsLine = true;
    /// <summary>Show print border.</summary>
    bool _printBorder = true;
    /// <summary>Show shadows.</summary>
    bool _printShadows = true;

    /// <summary>Header.</summary>
    string _header = "%PROJECT%, %DiAgraM%";
    /// <summary>Footer</summary>
    string _footer = "Printed by %user% (%longdate%)";
    /// <summary>Renderer bounds.</summary>
    RectangleF _bounds;
    /// <summary>Position of page number</summary>
    PointF _numberPosition = PointF.Empty;

    /// <summary>Expected position of header. Maybe different than real header by -(this._headerSizeY)</summary>
    PointF _headerPosition = PointF.Empty;
    /// <summary>Expected position of footer. Maybe different than real header by (this._footerSizeY)</summary>
    PointF _footerPosition = PointF.Empty;
    float _footerSizeY = 0f;

    /// <summary>Config level where are the parameters get.</summary>
    IConfigLevel _configLevel;

    /// <summary>Print document used in print process</summary>
    PrintDocument _printDoc;

    /// <summary>Flag if trying to read settings in constructor was a success</summary>
    bool _settingsFailure = false;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="document">document bound to helper</param>
    /// <param name="scope">scope from which are settings taken</param>
    public PrintOptionsHelper(PrintDocument document, int scope)
    {
      // The document is stored before any settings are read because toPrintDocument writes into
      // its DefaultPageSettings at the end of the constructor.
      _printDoc = document;

      // The config level must be resolved before readDiagramPrintSettings, which reads every
      // option from it. Each option missing there keeps the field default declared above.
      _configLevel = lookForConfigLevel(scope);
      readDiagramPrintSettings();

      //init the PrintDocument
      toPrintDocument();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="document">document bound to helper</param>
    /// <param name="entity">entity from which are settings taken</param>
    public PrintOptionsHelper(PrintDocument document, Entity entity)
    {
      _printDoc = document;

      // A null entity resolves to the default config level, so a helper can still be built without
      // a model element.
      _configLevel = lookForConfigLevel(entity);
      readDiagramPrintSettings();

      //init the PrintDocument
      toPrintDocument();
    }

    /// <summary>
    /// Start the help operations - computing of bounds and positions.
    /// </summary>
    /// <param name="g">graphics used for computing of positions</param>
    public void startHelp(Graphics g)
    {
      // Bounds and the header, footer and page-number positions depend on the measuring Graphics,
      // so they are only valid after this call.
      computeBoundsAndPositions(g);
    }

    /// <summary>
    /// Local update of print settings from <code>currentPageSettings</code>
    /// </summary>
    public void updateFromPageSettings()
    {
      // PrintDocument margins are in hundredths of an inch and the fields hold inches. For
      // example, 100 becomes 1.0. This is the inverse of the scaling in toPrintDocument.
      _marginLeft = this._printDoc.DefaultPageSettings.Margins.Left / 100.0f;
      _marginTop = this._printDoc.DefaultPageSettings.Margins.Top / 100.0f;
      _marginRight = this._printDoc.DefaultPageSettings.Margins.Right / 100.0f;
      _marginBottom = this._printDoc.DefaultPageSettings.Margins.Bottom / 100.0f;
      // Only 1 and 2 are produced here. Any other stored orientation value is treated as portrait
      // by toPrintDocument, because only 2 sets Landscape.
      _orientation = this._printDoc.DefaultPageSettings.Landscape ? 2 : 1; // 2 = Landscape, 1 portrait
    }

    /// <summary>
    /// Update the print settings in <code>PrintDocument</code>
    /// </summary>
    private void toPrintDocument()
    {
      // _paperType is a 1-based index into TgPaperSize.ITEMS. The default 6 selects A4, and 1
      // selects CUSTOM. A value outside 1..ITEMS.Length throws IndexOutOfRangeException.
      TgPaperSize tgP = TgPaperSize.getPaperSize(_paperType);
      // Only CUSTOM has an empty size, so the custom width and height (inches) are scaled to
      // hundredths: 8.4 x 11.88 becomes 840 x 1188.
      if (tgP.Size.IsEmpty)
      {
        _printDoc.DefaultPageSettings.PaperSize = new PaperSize(tgP.Name, (int)(_customW * 100), (int)(_customH * 100));
      }
      else
      {
        // Table sizes are in points, so the hundredth-of-inch properties are used. A4 595 x 841
        // becomes 826 x 1168.
        _printDoc.DefaultPageSettings.PaperSize = new PaperSize(tgP.Name, tgP.InchWidth, tgP.InchHeight);
      }
      // Inches are converted to hundredths and truncated, so 0.755 becomes 75, not 76.
      _printDoc.DefaultPageSettings.Margins = new Margins((int)(_marginLeft * 100), (int)(_marginRight * 100), (int)(_marginTop * 100), (int)(_marginBottom * 100));
      _printDoc.DefaultPageSettings.Landscape = _orientation == 2;
    }

    /// <summary>
    /// Looks for the config level for who we want the properties (application, component or diagram level)
    /// </summary>
    /// <param name="entity">entity that we want to get print options for</param>
    private static IConfigLevel lookForConfigLevel(Entity entity)
    {
      if (entity == null)
      {
        return ConfigAccess.getInstance().getDefaultLevel();
      }
      IConfigLevel o = null;
      // Settings come from the enclosing Project element if there is one, otherwise from the
      // default level.
      Element parent = ModelSearchHelper.FindParentByMetaclass(entity, "Project");
      if (parent != null)
      {
        o = ConfigAccess.getInstance().getProjectLevel(parent.getUniqueName().getUin());
      }
      else
      {
        o = ConfigAccess.getInstance().getDefaultLevel();
      }
      return o;
    }
    private static IConfigLevel lookForConfigLevel(int scope)
    {
      // Only the first diagram of the scope decides the level. An empty or null result falls back
      // to the default level.
      IDiagramService[] diagrams = DiagramManagerAccess.Manager.getDiagrams(scope);
      if (diagrams == null || diagrams.Length == 0)
      {
        return ConfigAccess.getInstance().getDefaultLevel();
      }
      IDiagramService ds = diagrams[0];
      IConfigLevel o = null;
      // Scope 0 reads diagram-level settings. Every other scope reads the project level of the
      // first diagram's project.
      if (scope == 0)
      {
        o = ConfigAccess.getInstance().getDiagramLevel(((Element)ds.DiagramReference).getUniqueName().getUin());
      }
      else
      {
        Element parent = ModelSearchHelper.FindParentByMetaclass((Entity)ds.DiagramReference, "Project");
        if (parent != null)
        {
          o = ConfigAccess.getInstance().getProjectLevel(parent.getUniqueName().getUin());
        }
        else
        {
          o = ConfigAccess.getInstance().getDefaultLevel();
        }
      }  
      return o;
    }

    /// <summary>
    /// Read settings from <code>ConfigLevel</code>
    /// </summary>
    private void readDiagramPrintSettings()
    {
      // Every option is optional, and a missing one leaves the field default untouched. The order
      // of reads does not matter because no option depends on another.
      IConfigOption o = this._configLevel.getOption("Print.EmptyPages");
      if (o != null)
      {
        _printEmptyPages = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.FitToPage");
      if (o != null)
      {
        _fitToPage = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.Zoom");
      if (o != null)
      {
        _zoom = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.Font");
      if (o != null && o.ValueAsFont != null)
      {
        _font = o.ValueAsFont;
      }
      o = this._configLevel.getOption("Print.PrintBorder");
      if (o != null)
      {
        _printBorder = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.Orientation");
      if (o != null)
      {
        _orientation = o.ValueAsInteger;
      }
      o = this._configLevel.getOption("Print.PaperSize");
      if (o != null)
      {
        _paperType = o.ValueAsInteger;
      }
      o = this._configLevel.getOption("Print.CustomWidth");
      // Custom paper sizes must be strictly positive, while margins below accept zero. Any other
      // value keeps the default.
      if (o != null && o.ValueAsFloat > 0.0f)
      {
        _customW = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.CustomHeight");
      if (o != null && o.ValueAsFloat > 0.0f)
      {
        _customH = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.PrintPageNumbers");
      if (o != null)
      {
        _printPageNumbers = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.PageNumbersAlign");
      if (o != null)
      {
        _pageNumbersAlign = o.ValueAsInteger;
      }
      o = this._configLevel.getOption("Print.PrintHeader");
      if (o != null)
      {
        _printHeader = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.Header");
      if (o != null)
      {
        _header = o.ValueAsString;
      }
      o = this._configLevel.getOption("Print.HeaderAlign");
      if (o != null)
      {
        _headerAlign = o.ValueAsInteger;
      }
      o = this._configLevel.getOption("Print.PrintFooter");
      if (o != null)
      {
        _printFooter = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.Footer");
      if (o != null)
      {
        _footer = o.ValueAsString;
      }
      o = this._configLevel.getOption("Print.FooterAlign");
      if (o != null)
      {
        _footerAlign = o.ValueAsInteger;
      }
      o = this._configLevel.getOption("Print.MarginLeft");
      if (o != null && o.ValueAsFloat >= 0)
      {
        _marginLeft = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.MarginRight");
      if (o != null && o.ValueAsFloat >= 0)
      {
        _marginRight = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.MarginTop");
      if (o != null && o.ValueAsFloat >= 0)
      {
        _marginTop = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.MarginBottom");
      if (o != null && o.ValueAsFloat >= 0)
      {
        _marginBottom = o.ValueAsFloat;
      }
      o = this._configLevel.getOption("Print.CompartmentAsLine");
      if (o != null)
      {
        _compartmentAsLine = o.ValueAsBoolean;
      }
      o = this._configLevel.getOption("Print.Shadows");
      if (o != null)
      {
        _printShadows = o.ValueAsBoolean;
      }
    }

    /// <summary>
    /// Replaces macro with values.
    /// </summary>
    /// <param name="macroes">string to parse</param>
    /// <param name="element">diagram source</param>
    /// <returns>parsed string</returns>
    private string replaceMacros(String macroes, Entity element)
    {
      StringBuilder returnString = new StringBuilder();
      // Splitting on '%' drops every percent sign. Each piece that equals a keyword,
      // case-insensitively, is replaced and the rest is copied. For example, "Printed by %user%
      // (%longdate%)" splits into "Printed by ", "user", " (", "longdate", ")". A piece outside
      // the markers that happens to equal a keyword is replaced too.
      String[] s = macroes.Split('%');
      for (int i = 0; i < s.Length; i++)
      {
        switch (s[i].ToUpper())
        {
          case "TIME":
            returnString.Append(DateTime.Now.ToShortTimeString());
            break;
          case "LONGTIME":
            returnString.Append(DateTime.Now.ToLongTimeString());
            break;
          case "DATE":
            // Date and time use the current culture's short or long formats, so output varies with
            // regional settings.
            returnString.Append(DateTime.Today.ToShortDateString());
            break;
          case "LONGDATE":
            returnString.Append(DateTime.Today.ToLongDateString());
            break;
          case "PROJECT":
            // With a null element, PROJECT and NAME expand to nothing. The position helpers that
            // take a string pass null on purpose, so only the element-free keys expand there.
            if (element != null)
            {
              Element project = ModelSearchHelper.FindParentByMetaclass(element, "Project");
              if (project != null)
              {
                returnString.Append(project.getPropertyValue("$name"));
              }
            }
            break;
          // DIAGRAM, like NAME, gives the name of the element printed (the diagram).
          case "NAME":
          case "DIAGRAM":
            if (element != null)
            {
              returnString.Append(element.getPropertyValue("$name"));
            }
            break;
          case "USER":
            returnString.Append(System.Windows.Forms.SystemInformation.UserName);
            break;
          case "COMP":
            returnString.Append(System.Windows.Forms.SystemInformation.ComputerName);
            break;
          default:
            returnString.Append(s[i]);
            break;
        }
      }
      return returnString.ToString();
    }

    private string replaceMacros(String macroes, IDiagramService ds)
    {
      StringBuilder returnString = new StringBuilder();
      
      String[] s = macroes.Split('%');
      for (int i = 0; i < s.Length; i++)
      {
        switch (s[i].ToUpper())
        {
          case "TIME":
            returnString.Append(DateTime.Now.ToShortTimeString());
            break;
          case "LONGTIME":
            returnString.Append(DateTime.Now.ToLongTimeString());
            break;
          case "DATE":
            returnString.Append(DateTime.Today.ToShortDateString());
            break;
          case "LONGDATE":
            returnString.Append(DateTime.Today.ToLongDateString());
            break;
          case "PROJECT":
            // Unlike the Entity overload, there is no null check on ds here: ds and its DiagramReference
            // must be set. A missing Project parent expands to nothing.
            Element project = ModelSearchHelper.FindParentByMetaclass((Entity)ds.DiagramReference, "Project");
            if (project != null)
            {
              returnString.Append(project.getPropertyValue("$name"));
            }
            break;
          case "DIAGRAM":
            returnString.Append(((Element)ds.DiagramReference).getPropertyValue("$name"));
            break;
          case "USER":
            returnString.Append(System.Windows.Forms.SystemInformation.UserName);
            break;
          case "COMP":
            returnString.Append(System.Windows.Forms.SystemInformation.ComputerName);
            break;
          default:
            returnString.Append(s[i]);
            break;
        }
      }
      return returnString.ToString();
    }


    /// <summary>
    /// Computes the position of correspoding string according to alignment
    /// </summary>
    /// <param name="g">graphics using for computing</param>
    /// <param name="s">the string to compute</param>
    /// <param name="align">desired alignment</param>
    /// <returns>position of string</returns>
    private float computeAlignment(Graphics g, String s, RectangleF rect, int align)
    {
      // Left alignment (1) and any unknown value keep the text at the left edge of rect. Only
      // center and right need to measure the string.
      float position = rect.X;
      float size = 0f;
      switch (align)
      {
        case 1: //left
          break;
        case 2: //center
          size = g.MeasureString(s, _font).Width;
          // For example, with rect X = 100, Width = 400 and text width 80: 100 + 200 - 40 = 260.
          position = rect.X + rect.Width / 2 - size / 2;
          break;
        case 3: //right
          size = g.MeasureString(s, _font).Width;
          position = rect.Right - size;
          break;
        default:
          break;
      }
      return position;
    }

    /// <summary>
    /// Compute the start position of header.
    /// </summary>
    /// <param name="g">graphic context</param>
    /// <param name="s">header string</param>
    /// <returns>point according to parameters</returns>
    public PointF getHeaderPosition(Graphics g, String s)
    {
      // The header sits above the bounds: its Y is the top of the bounds minus _footerSizeY.
      return new PointF(this.computeAlignment(g, replaceMacros(s, (Entity)null), this._bounds, _headerAlign), _bounds.Y - _footerSizeY);
    }

    /// <summary>
    /// Compute the start position of header.
    /// </summary>
    /// <param name="g">graphic context</param>
    /// <param name="entity">element to be printed</param>
    /// <returns>point according to parameters</returns>
    public PointF getHeaderPosition(Graphics g, Entity entity)
    {
      return new PointF(this.computeAlignment(g, getHeader(entity), this._bounds, _headerAlign), _bounds.Y - _footerSizeY);
    }

    public PointF getHeaderPosition(Graphics g, IDiagramService ds)
    {
      return new PointF(this.computeAlignment(g, getHeader(ds), this._bounds, _headerAlign), _bounds.Y - _footerSizeY);
    }

    /// <summary>
    /// Returns parsed header according to element.
    /// </summary>
    /// <param name="entity">element to be printed</param>
    /// <returns>parsed header</returns>
    public String getHeader(Entity entity)
    {
      return this.replaceMacros(this._header, entity);
    }

    public String getHeader(IDiagramService ds)
    {
      return this.replaceMacros(this._header, ds);
    }

    /// <summary>
    /// Compute the start position of footer.
    /// </summary>
    /// <param name="g">graphic context</param>
    /// <param name="s">footer string</param>
    /// <returns>point according to parameters</returns>
    public PointF getFooterPosition(Graphics g, String s)
    {
      // The footer starts at the bottom edge of the bounds.
      return new PointF(this.computeAlignment(g, replaceMacros(s, (Entity)null), this._bounds, _footerAlign), _bounds.Bottom);
    }

    /// <summary>
    /// Compute the start position of footer.
    /// </summary>
    /// <param name="g">graphic context</param>
    /// <param name="entity">element to be printed</param>
    /// <returns>point according to parameters</returns>
    public PointF getFooterPosition(Graphics g, Entity entity)
    {
      return new PointF(this.computeAlignment(g, getFooter(entity), this._bounds, _footerAlign), _bounds.Bottom);
    }

    public PointF getFooterPosition(Graphics g, IDiagramService ds)
    {
      return new PointF(this.computeAlignment(g, getFooter(ds), this._bounds, _footerAlign), _bounds.Bottom);
    }

    /// <summary>
    /// Returns parsed footer according to element.
    /// </summary>
    /// <param name="entity">element to be printed</param>
    /// <returns>parsed footer</returns>
    public String getFooter(Entity entity)
    {
      return this.replaceMacros(this._footer, entity);
    }
    /// <summary>
    /// Returns parsed footer according to diagram.
    /// </summary>
    /// <param name="ds">diagram to be printed</param>
    /// <returns>parsed footer</returns>
    public String getFooter(IDiagramService ds)
    {
      return this.replaceMacros(this._footer, ds);
    }

    /// <summary>
    /// Returns the printable area in inches: the paper size minus the margins and one text line
    /// each for page numbers, header and footer. The option casts expect int, float and bool values
    /// and throw InvalidCastException otherwise.
    /// </summary>
    public static SizeF getPageSize(IDiagramService ds, IDiagramGraphics g)
    {
      // These defaults mirror the field initialisers so a diagram without options gets the same A4
      // layout.
      int paperType = 6;
      float customW = 8.4f;
      float customH = 11.88f;
      object o = ds.Options.getOption("Print.PaperSize");
      if (o != null)
      {
        paperType = (int)o;
      }
      o = ds.Options.getOption("Print.CustomWidth");
      if (o != null && (float)o > 0.0f)
      {
        customW = (float)o;
      }
      o = ds.Options.getOption("Print.CustomHeight");
      if (o != null && (float)o > 0.0f)
      {
        customH = (float)o;
      }
      SizeF size = SizeF.Empty;
      TgPaperSize tgPaperSize = TgPaperSize.getPaperSize(paperType);
      if (tgPaperSize.Size.IsEmpty)
      {
        size = new SizeF(customW, customH);
      }
      else
      {
        // Table sizes are in points, so dividing by 72 gives inches. For A4, 595 / 72 ≈ 8.26 and
        // 841 / 72 ≈ 11.68.
        size = new SizeF((float)tgPaperSize.Width / PrintOptionsHelper.DPIX, (float)tgPaperSize.Height / PrintOptionsHelper.DPIY);
      }
      size = getPageBounds(ds, size, g);
      return size;
    }

    /// <summary>
    /// Compute diagram bounds.
    /// </summary>
    /// <param name="size">paper size</param>
    private static SizeF getPageBounds(IDiagramService ds, SizeF size, IDiagramGraphics g)
    {
      Font defaultFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75f);
      Font font = defaultFont;
      bool printPageNumbers = true;
      bool printHeader = true;
      bool printFooter = true;
      float marginLeft = 1.0f;
      float marginRight = 1.0f;
      float marginTop = 1.0f;
      float marginBottom = 1.0f;

      object o = ds.Options.getOption("Print.Font");
      if (o != null)
      {
        font = (Font)o;
      }
      o = ds.Options.getOption("Print.PrintPageNumbers");
      if (o != null)
      {
        printPageNumbers = (bool)o;
      }
      o = ds.Options.getOption("Print.PrintHeader");
      if (o != null)
      {
        printHeader = (bool)o;
      }
      o = ds.Options.getOption("Print.PrintFooter");
      if (o != null)
      {
        printFooter = (bool)o;
      }
      o = ds.Options.getOption("Print.MarginLeft");
      if (o != null && (float)o >= 0)
      {
        marginLeft = (float)o;
      }
      o = ds.Options.getOption("Print.MarginRight");
      if (o != null && (float)o >= 0)
      {
        marginRight = (float)o;
      }
      o = ds.Options.getOption("Print.MarginTop");
      if (o != null && (float)o >= 0)
      {
        marginTop = (float)o;
      }
      o = ds.Options.getOption("Print.MarginBottom");
      if (o != null && (float)o >= 0)
      {
        marginBottom = (float)o;
      }
      // With A4 and 1-inch margins, the width is 8.26 - 2 = 6.26 inches.
      size.Width -= (marginLeft + marginRight);
      size.Height -= (marginTop + marginBottom);

      // The height of one text line is converted from device pixels to inches with the vertical
      // DPI. For example, 15 px at 96 DPI is about 0.16 in. Digits are measured because the same
      // line height is used for page numbers.
      float fontSizeY = g.MeasureString("0123456789", font).Height / g.DpiY;
      defaultFont.Dispose();
      if (printPageNumbers)
      {
        size.Height -= fontSizeY;
      }
      if (printHeader)
      {
        size.Height -= fontSizeY;
      }
      if (printFooter)
      {
        size.Height -= fontSizeY;
      }
      return size;
    }

    /// <summary>Size of the diagram in schema.</summary>
    public static float DPIX
    {
      // Paper table sizes are in points, so 72 converts them to inches.
      get { return 72.0f; }
    }

    /// <summary>Size of the diagram in schema.</summary>
    public static float DPIY
    {
      get { return 72.0f; }
    }

    /// <summary>
    /// If header should be printed.
    /// </summary>
    public bool PrintHeader
    {
      get { return this._printHeader; }
    }

    /// <summary>
    /// If footer should be printed.
    /// </summary>
    public bool PrintFooter
    {
      get { return this._printFooter; }
    }

    /// <summary>
    /// If border is drawn.
    /// </summary>
    public bool PrintBorder
    {
      get { return this._printBorder; }
    }

    /// <summary>
    /// If numbers are printed.
    /// </summary>
    public bool PrintNumbers
    {
      get { return this._printPageNumbers; }
    }

    /// <summary>
    /// If empty pages are printed!
    /// </summary>
    public bool PrintEmpty
    {
      get { return this._printEmptyPages; }
    }

    /// <summary>
    /// Font used in header and footer.
    /// </summary>
    public Font PrintFont
    {
      get { return this._font; }
    }

    /// <summary>
    /// If fit to page is enabled.
    /// </summary>
    public bool FitToPage
    {
      get { return this._fitToPage; }
    }

    /// <summary>
    /// Zoom factor.
    /// </summary>
    public float Zoom
    {
      get { return this._zoom; }
    }

    /// <summary>
    /// If due read of print settings problem ocurred.
    /// </summary>
    public bool SettingsFailure
    {
      get { return this._settingsFailure; }
    }

    /// <summary>
    /// Position of the page number.
    /// </summary>
    public PointF PageNumberPosition
    {
      get { return _numberPosition; }
    }

    /// <summary>Mode of showing compartments as line.</summary>
    public bool CompartmentAsLine
    {
      get { return this._compartmentAsLine; }
    }

    /// <summary>Mode of showing shadows.</summary>
    public bool PrintShadows
    {
      get { return this._printShadows; }
    }

    /// <summary>
    /// Bounds of renderer. (= Bounds of print area on paper.)
    /// </summary>
    public RectangleF Bounds
    {
      get { return this._bounds; }
    }

  }
}
