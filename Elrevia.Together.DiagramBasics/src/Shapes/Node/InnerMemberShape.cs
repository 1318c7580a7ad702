/*
 * A text shape for a member listed inside an element. It takes its style from the style factory,
 * can register an inplace editor bound to the "$name" property, and applies a few named properties
 * to its text and colours. The container, shortcut and locked members report fixed values.
 */
#region

using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Utils;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    /// <summary>
    /// Domain Shape for the Inner Symbols like Attributes, Methods and so on.
    /// </summary>
    public class InnerMemberShape : TextShape, IElementNodeShape {
        public InnerMemberShape(bool addDefaultInplace) {
            Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory
                .Instance.createInnerElementStyle();
            if (addDefaultInplace) {
                // The editor is tied to "$name", which setPropertyValue maps onto Text, so
                // in-place edits rename the member.
                IShapeInplace s = new PropertyShapeInplace(this, "TextField",
                    "$name");
                addShapeInplace(s);
            }
        }

        public IElementShapeContainer ElementShapeContainer {
            get {
                return null;
            }
        }

        /// <summary>
        /// Returns true for each of the four names it handles, even when an empty or null value
        /// leaves the style unchanged. Any other name returns false, so callers can tell whether
        /// the property was consumed.
        /// </summary>
        public virtual bool setPropertyValue(string propertyName,
            string propertyValue) {
            System.Drawing.Color color;
            switch (propertyName) {
                case "$name":
                    Text = propertyValue;
                    return true;
                case "background_color":
                    if (propertyValue != null && propertyValue.Length != 0) {
                        color = ColorUtils.getColorFromString(propertyValue);
                        Style.BackgroundColor = color;
                    }
                    return true;
                case "foreground_color":
                    if (propertyValue != null && propertyValue.Length != 0) {
                        color = ColorUtils.getColorFromString(propertyValue);
                        Style.ForegroundColor = color;
                    }
                    return true;
                case "@url":
                    // A URL that is not blank turns the text blue. Clearing it does not restore a
                    // stored colour but switches the style back to its default foreground colour.
                    if (propertyValue != null
                        && propertyValue.Trim().Length > 0) {
                        Style.ForegroundColor = System.Drawing.Color.Blue;
                    } else {
                        Style.UseDefaultForeColor = true;
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Always reports false, and the setter discards the value, so assignments have no effect.
        /// Locked below behaves the same way.
        /// </summary>
        public virtual bool Shortcut {
            get {
                return false;
            }
            set {
            }
        }

        public virtual bool Locked {
            get {
                return false;
            }
            set {
            }
        }
    }
}
