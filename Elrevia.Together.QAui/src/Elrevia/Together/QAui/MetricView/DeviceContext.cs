/*
 * A paintable surface with a size, flags for whether its width or height can be set, and a name;
 * paint draws it with the given options.
 */
using DrawingSurface = Elrevia.Together.DrawingSurface;

using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Elrevia.Together.QAui.MetricView
{
  internal interface DeviceContext{
    Size Size { get; }
    bool CanSetWidth { get; }
    bool CanSetHeight { get; }
    void paint(Graphics g, DrawingSurface.PaintOptions dpo);

    String Name {get;}
  }
}
