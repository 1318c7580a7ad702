/*
 * Colour constants for the Sugiyama debug painting code: a few named colours, including the
 * DARK_GRAY that PaintableEdge uses for edge bodies, and four pale background tints given as red,
 * green and blue components.
 */
using java.awt;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
public class Const {
    public static readonly Color ORANGE = new Color(255, 200, 0);
    public static readonly Color DARK_GRAY = new Color(35, 35, 35);
    public static readonly Color LIGHT_GREEN = new Color(100, 255, 100);
    public static readonly Color PURPLE = new Color(153, 150, 255);

    //debug background colors
    public static readonly Color BACKGROUND_1 = new Color(243, 243, 255);
    public static readonly Color BACKGROUND_2 = new Color(243, 255, 243);
    public static readonly Color BACKGROUND_3 = new Color(255, 255, 243);
    public static readonly Color BACKGROUND_4 = new Color(255, 243, 255);
}
}
