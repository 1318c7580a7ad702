/*
 * Holds drawing properties that each either follow a default style or use a local value. Every
 * property has a local field and a do flag: while the flag is true and a default style is set, the
 * getter reads the default style. Any setter clears the flag and fires StyleChanged only when the
 * stored value actually changes. Color getters scale alpha by this style's Opacity, while the
 * WOOpacity getters pass the raw colour on, so each style in a chain applies opacity only once.
 * setDefaultStyle can forward the default style's changes to this style's own listeners.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Util;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class AbstractShapeStyle  : IShapeStyle
	{
		/// <summary>
		/// Style consulted while a do flag is true; while it is null every getter uses the local
		/// fields.
		/// </summary>
		IShapeStyle defStyle = null;
		public AbstractShapeStyle() {
			// One delegate instance is kept so setDefaultStyle can later remove the same handler
			// it added.
			changeHandler = new StyleChangedHandler(changed);
		}

		string fontName = "Arial";
		/// <summary>
		/// Font size is stored in pixels; point values are converted through DEUtil.DpiY.
		/// </summary>
		float fontSizeInPix = 12;
		FontStyle fontStyle = FontStyle.Regular;

		Color backColor;
		Color foreColor;
		Color sBackColor;
		Color sForeColor;

		bool drwBorder;
		float borderWidth;

		bool drwShadow;
		int shadowDist;
		Color shadowColor;

		float opacity = 1.0f;

		DashStyle lineStyle = DashStyle.Solid;
		float[] linePattern = new float[]{10,10};

		/// <summary>
		/// Each flag is true while its property follows defStyle; setters clear it and the
		/// UseDefault properties set it. doFont covers the font name and both sizes, while the font
		/// style bits use doStyle.
		/// </summary>
		bool doBorder = true;
		bool doShad = true;
		bool doBack = true;
		bool doFore = true;
		bool doSBack = true;
		bool doSFore = true;
		bool doBorderW = true;
		bool doShadDist = true;
		bool doShadCol = true;
		bool doOpasity = true;
		bool doLineStyle = true;
		bool doLinePattern = true;
		bool doFont = true;

		StyleChangedHandler changeHandler = null;
		/// <summary>
		/// Listener list behind StyleChanged; its add and remove accessors are synchronized.
		/// </summary>
		StyleChangedHandler sc;

		public event StyleChangedHandler StyleChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { sc += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { sc -= value; }
		}

		private void changed(){
			fireStyleChanged();
		}

		public virtual Color BackgroundColor {
			get {
				if (defStyle != null && doBack) {
					// Takes the default style's raw colour and applies this style's own opacity,
					// so an inherited opacity is not applied a second time.
					return getClrWOpac(defStyle.BackgroundColorWOOpacity);
				}
				return getClrWOpac(backColor);
			}
			set {
				doBack = false;
				if(backColor != value){
					backColor = value;
					fireStyleChanged();
				}
			}
		}
		public Color BackgroundColorWOOpacity {
			get {
				if (defStyle != null && doBack) {
					return defStyle.BackgroundColorWOOpacity;
				}
				return backColor;
			}
		}

		public virtual Color ForegroundColor {
			get {
				if (defStyle != null && doFore)
				{
					return getClrWOpac(defStyle.ForegroundColorWOOpacity);
				}
				return getClrWOpac(foreColor);
			}
			set {
				doFore = false;
				if(foreColor != value){
					foreColor = value;
					fireStyleChanged();
				}
			}
		}
		public Color ForegroundColorWOOpacity {
			get {
				if (defStyle != null && doFore)
				{
					return defStyle.ForegroundColorWOOpacity;
				}
				return foreColor;
			}
		}

		public virtual Color SelectionBackgroundColor {
			get {
				// By default the selection background mirrors BackgroundColor, including its
				// opacity, until a different colour is set.
				if(useSBackAsBack) {
					return BackgroundColor;
				}
				if (defStyle != null && doSBack)
				{
					return getClrWOpac(defStyle.SelectionBackgroundColorWOOpacity);
				}
				return getClrWOpac(sBackColor);
			}
			set {
				doSBack = false;
				if(sBackColor != value){
					sBackColor = value;
					useSBackAsBack = false;
					fireStyleChanged();
				}
			}
		}
		public Color SelectionBackgroundColorWOOpacity {
			get {
				if (defStyle != null && doSBack) {
					return defStyle.SelectionBackgroundColorWOOpacity;
				}
				return sBackColor;
			}
		}

		public virtual Color SelectionForegroundColor {
			get {
				// Same rule as the selection background, mirroring ForegroundColor until a
				// different colour is set.
				if(useSForeAsFore) {
					return ForegroundColor;
				}
				if (defStyle != null && doSFore) {
					return getClrWOpac(defStyle.SelectionForegroundColorWOOpacity);
				}
				return getClrWOpac(sForeColor);
			}
			set {
				doSFore = false;
				if(sForeColor != value){
					sForeColor = value;
					useSForeAsFore = false;
					fireStyleChanged();
				}
			}
		}
		public Color SelectionForegroundColorWOOpacity {
			get {
				if (defStyle != null && doSFore) {
					return defStyle.SelectionForegroundColorWOOpacity;
				}
				return sForeColor;
			}
		}

		public virtual void setFontPT(string name, float size, FontStyle style) {
			FontName = name;
			FontSizePT = size;
			FontStyle = style;
		}
		public virtual void setFontPX(string name, float size, FontStyle style) {
			FontName = name;
			FontSizePX = size;
			FontStyle = style;
		}

		Font fnt;
		bool fontWasChanged = true;

		public virtual Font Font {
			get {
				// Without a default style, and with the font still marked as inherited, no font is
				// built and null is returned.
				if(defStyle == null && doFont) {
					return null;
				}
				// Rebuilt when flagged, or when the effective name, pixel size or style no longer
				// match the cached font, so changes in the default style are picked up even
				// without an event.
				if(fontWasChanged || fnt==null || fnt.OriginalFontName != FontName || fnt.Size != FontSizePX || fnt.Style != FontStyle){
					fnt = new Font(FontName,FontSizePX, FontStyle, GraphicsUnit.Pixel);
					fontWasChanged = false;
				}
				return fnt;
			}
		}

		public virtual string FontName{
			get{
				if (defStyle != null && doFont)
				{
					return defStyle.FontName;
				}
				return fontName;
			}
			set {
				doFont = false;
				if (fontName != value) {
					fontName = value;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}
		public virtual float FontSizePT{
			get{
				if (defStyle != null && doFont)
				{
					// fontDiff is held in pixels, so it is converted to points before being added
					// to the parent's size.
					return defStyle.FontSizePT + fontDiff/DEUtil.DpiY*72f;
				}
				// Example: if DpiY is 96, 16 pixels read back as 16/96*72 = 12 points.
				return (fontSizeInPix+fontDiff)/DEUtil.DpiY*72f;
			}
			set {
				// Points to pixels: if DpiY is 96, 10 points become about 13.33 pixels.
				float temp = value/72f*DEUtil.DpiY;
				doFont = false;
				if(fontSizeInPix != temp){
					fontSizeInPix = temp;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}
		public virtual float FontSizePX{
			get{
				if (defStyle != null && doFont) {
					// The pixel offset applies on top of an inherited size as well as a local one.
					return defStyle.FontSizePX + fontDiff;
				}
				return fontSizeInPix+fontDiff;
			}
			set {
				doFont = false;
				if(fontSizeInPix != value){
					fontSizeInPix = value;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}
		public virtual FontStyle FontStyle{
			get{
				if(defStyle != null && doStyle) {
					return defStyle.FontStyle;
				}
				return fontStyle;
			}
			set {
				doStyle = false;
				if(fontStyle != value){
					fontStyle = value;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}

		/// <summary>
		/// While the style is still inherited, the inherited style is first written locally. That write
		/// fixes the property to a local value before the bits are added or removed.
		/// </summary>
		public virtual void updateStyle(FontStyle style, bool toAdd){
			if(doStyle){
				FontStyle=FontStyle;
			}
			if(toAdd){
				FontStyle |= style;
			} else {
				FontStyle &= ~style;
			}
		}

		public virtual bool NeedDrawBorder {
			get {
				if (defStyle != null && doBorder) {
					return defStyle.NeedDrawBorder;
				}
				return drwBorder;
			}
			set {
				doBorder = false;
				if(drwBorder != value){
					drwBorder = value;
					fireStyleChanged();
				}
			}
		}

		public virtual float BorderWidth {
			get {
				if (defStyle != null && doBorderW) {
					return defStyle.BorderWidth;
				}
				return borderWidth;
			}
			set {
				doBorderW = false;
				if(borderWidth != value){
					borderWidth = value;
					fireStyleChanged();
				}
			}
		}

		public virtual bool NeedDropShadow {
			get {
				if (defStyle != null && doShad) {
					return defStyle.NeedDropShadow;
				}
				return drwShadow;
			}
			set {
				doShad = false;
				if(drwShadow != value){
					drwShadow = value;
					fireStyleChanged();
				}
			}
		}

		public virtual int ShadowDistance {
			get {
				if (defStyle != null && doShadDist) {
					return defStyle.ShadowDistance;
				}
				return shadowDist;
			}
			set {
				doShadDist = false;
				if(shadowDist != value){
					shadowDist = value;
					fireStyleChanged();
				}
			}
		}

		public virtual Color ShadowColor {
			get {
				if (defStyle != null && doShadCol) {
					return getClrWOpac(defStyle.ShadowColorWOOpacity);
				}
				return getClrWOpac(shadowColor);
			}
			set {
				doShadCol = false;
				if(shadowColor != value){
					shadowColor = value;
					fireStyleChanged();
				}
			}
		}
		public Color ShadowColorWOOpacity {
			get {
				if (defStyle != null && doShadCol) {
					return defStyle.ShadowColorWOOpacity;
				}
				return shadowColor;
			}
		}

		public virtual float Opacity {
			get {
				if (defStyle != null && doOpasity) {
					return defStyle.Opacity;
				}
				return opacity;
			}
			set {
				float temp = value;
				// Clamped to the range 0 to 1 before comparing, so 1.5 is stored as 1.
				if(temp>1.0f) temp = 1.0f;
				if(temp<0.0f) temp = 0.0f;
				doOpasity = false;
				if(opacity != temp){
					opacity = temp;
					fireStyleChanged();
				}
			}
		}

		public virtual DashStyle LineStyle {
			get {
				if (defStyle != null && doLineStyle) {
					return defStyle.LineStyle;
				}
				return lineStyle;
			}
			set {
				doLineStyle = false;
				if(lineStyle != value){
					lineStyle = value;
					fireStyleChanged();
				}
			}
		}

		public virtual float[] LinePattern {
			get {
				if (defStyle != null && doLinePattern) {
					return defStyle.LinePattern;
				}
				return linePattern;
			}
			set {
				doLinePattern = false;
				// Arrays are compared by reference, so only assigning a different array fires the
				// event.
				if(linePattern != value){
					linePattern = value;
					fireStyleChanged();
				}
			}
		}

		/// <summary>
		/// Changing the size difference sets fontWasChanged and notifies listeners.
		/// </summary>
		public virtual float FontSizeDiffPX {
			set {
				if(fontDiff != value){
					fontDiff = value;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}
		public virtual float FontSizeDiffPT {
			set {
				// Example: with DpiY 96, -3 points become -4 pixels stored in fontDiff.
				float temp = value / 72f * DEUtil.DpiY;
				if(fontDiff != temp){
					fontDiff = temp;
					fontWasChanged = true;
					fireStyleChanged();
				}
			}
		}

		protected void fireStyleChanged() {
			// Copied to a local first so that a listener removed between the check and the call
			// cannot leave a null delegate to invoke.
			StyleChangedHandler handler = sc;
			if (handler != null) {
				handler();
			}
		}

		bool doStyle =true;

		/// <summary>
		/// Detaches from any previous default style. With subscribe false the new style is still
		/// read by the getters, but its changes are not forwarded and no event fires now.
		/// </summary>
		public virtual void setDefaultStyle(IShapeStyle style, bool subscribe) {
			if (defStyle != null)
			{
				defStyle.StyleChanged -= changeHandler;
			}
			defStyle = style;
			if(subscribe){
				defStyle.StyleChanged += changeHandler;
				// Fires once so that listeners pick up the newly inherited values.
				changed();
			}
		}

		private Color getClrWOpac(Color clr) {
			// Uses the effective Opacity, local or inherited, and truncates: alpha 200 with
			// Opacity 0.5 gives 100.
			int alpha = (int)(clr.A * Opacity);
			return Color.FromArgb(alpha, clr);
		}

		/// <summary>
		/// True by default, so the selection background follows BackgroundColor; setting a changed
		/// SelectionBackgroundColor turns it off.
		/// </summary>
		bool useSBackAsBack = true;
		public bool UseBackAsSelectionBack {
			set { useSBackAsBack = value; }
			get { return useSBackAsBack;}
		}

		bool useSForeAsFore = true;
		public bool UseForeAsSelectionFore {
			set { useSForeAsFore = value; }
			get { return useSForeAsFore; }
		}

		/// <summary>
		/// Pixel offset added to every font size read, set through FontSizeDiffPX or
		/// FontSizeDiffPT.
		/// </summary>
		float fontDiff=0;

		/// <summary>
		/// Setting a UseDefault flag switches that property back to defStyle without firing
		/// StyleChanged; the local value is kept for when the flag is cleared again.
		/// </summary>
		public bool UseDefaultFont {
			get { return doFont; }
			set { doFont = value; }
		}
		public bool UseDefaultBackColor {
			get { return doBack; }
			set { doBack = value; }
		}
		public bool UseDefaultForeColor {
			get { return doFore; }
			set { doFore = value; }
		}
		public bool UseDefaultSBackColor {
			get { return doSBack; }
			set { doSBack = value; }
		}
		public bool UseDefaultSForeColor {
			get { return doSFore; }
			set { doSFore = value; }
		}
		public bool UseDefaultNeedDrawBorder {
			get { return doBorder; }
			set { doBorder = value; }
		}
		public bool UseDefaultBorderWidth {
			get { return doBorderW; }
			set { doBorderW = value; }
		}
		public bool UseDefaultNeedDropShadow {
			get { return doShad; }
			set { doShad = value; }
		}
		public bool UseDefaultShadowDistance {
			get { return doShadDist; }
			set { doShadDist = value; }
		}
		public bool UseDefaultShadowColor {
			get { return doShadCol; }
			set { doShadCol = value; }
		}
		public bool UseDefaultOpacity {
			get { return doOpasity; }
			set { doOpasity = value; }
		}
		public bool UseDefaultLineStyle {
			get { return doLineStyle; }
			set { doLineStyle = value; }
		}
		public bool UseDefaultLinePattern {
			get { return doLinePattern; }
			set { doLinePattern = value; }
		}
	}
}
