/*
 * Writes a pie chart as SVG to a PrintWriter, with one slice and one percentage label for each
 * count, plus a legend of coloured squares and names to the right. printChart writes the opening
 * svg element, then the slices and legend, then the closing tag. Colours come from a fixed list of
 * 14 that is reused when there are more slices.
 */
namespace com.elrevia.velbero.@internal.core.plugin.report {
    public class PieChart {
        private const int X_CENTER = 300;
        private const int Y_CENTER = 320;
        private const int RADIUS = 250;
        private const int LINE_SIZE = 26;
        private string[] fillers;

        public virtual void printChart(java.io.PrintWriter @out, int[] count, string[] name) {
            this.printHeader(@out);
            this.printBody(@out, count, name);
            this.printFooter(@out);
        }

        private void printHeader(java.io.PrintWriter @out) {
            @out.println("<svg id=\"body\" width=\"16cm\" height=\"6cm\" viewBox=\"0 0 1200 640\">");
            @out.println("<title></title>");
            @out.println("<desc></desc>");
        }

        private void printFooter(java.io.PrintWriter @out) {
            @out.println("</svg>");
        }

        /// <summary>
        /// count and name are read side by side, so name needs at least as many entries as count.
        /// When the counts add up to 0, nothing is drawn and the output is an empty svg element.
        /// </summary>
        private void printBody(java.io.PrintWriter @out, int[] count, string[] name) {
            int total = 0;
            for (int i = 0; i < count.Length; i++) {
                total += count[i];
            }
            if (total == 0) {
                return;
            }
            int filler = 0;
            int sum = 0;
            int percentSum = 0;
            for (int i = 0; i < count.Length; i++) {
                // Each angle is the running share of the total times a full turn, moved back a
                // quarter turn so the first slice starts at the top. Because y grows downward in
                // SVG, the slices run clockwise.
                double startAngle = (double)sum / (double)total * 2 * System.Math.PI - System.Math.PI / 2;
                sum += count[i];
                double endAngle = (double)sum / (double)total * 2 * System.Math.PI - System.Math.PI / 2;
                // SVG needs the large-arc flag set when a slice spans more than half the circle.
                int largeArc = (endAngle - startAngle > System.Math.PI) ? 1 : 0;
                // Each percentage is the rounded running total minus what was already shown, so
                // the labels always add up to 100. For example, counts 1, 1, 1 give 33, then 67 -
                // 33 = 34, then 100 - 67 = 33.
                int percent = com.ms.vjsharp.util.Utilities.doubleToInt(100d * sum / total + 0.5) - percentSum;
                percentSum += percent;
                double x1 = 250 * System.Math.Cos(startAngle) + 300;
                double y1 = 250 * System.Math.Sin(startAngle) + 320;
                double x2 = 250 * System.Math.Cos(endAngle) + 300;
                double y2 = 250 * System.Math.Sin(endAngle) + 320;
                // Labels sit on a radius of 300, outside the slice radius of 250, at the middle
                // angle of each slice.
                double labelX = 300 * System.Math.Cos((startAngle + endAngle) / 2) + 300;
                double labelY = 300 * System.Math.Sin((startAngle + endAngle) / 2) + 320;
                @out.println(
                      "<path d=\"M " + PieChart.X_CENTER + " " + PieChart.Y_CENTER + " L " + java.lang.Double.toString(x1) + " " + java.lang.Double.toString(y1)
                      + " A " + PieChart.RADIUS + " " + PieChart.RADIUS + " " + 0 + " " + largeArc
                      + " " + 1 + " " + java.lang.Double.toString(x2) + " " + java.lang.Double.toString(y2) + " Z\" "
                      + "fill=\"" + this.fillers[filler] + "\" stroke=\"black\" />"
                );
                @out.println(
                    "<text x=\"" + java.lang.Double.toString(labelX) + "\" y = \"" + java.lang.Double.toString(labelY) + "\" font-family=\"Verdana\" font-size=\"" + "20.8" + "\">"
                    + percent + "% </text>"
                );

                @out.println(
                     "<rect x=\"" + "650.0" + "\" y=\"" + (100 + i * PieChart.LINE_SIZE) + "\" width=\""
                     + "15.6" + "\" height = \"" + "15.6" + "\" fill=\"" + this.fillers[filler] + "\" stroke=\"black\" />"
                );
                @out.println(
                      "<text x=\"" + "676.0" + "\" y=\"" + java.lang.Double.toString(102 + (i + 0.5) * 26) + "\" font-family=\"Verdana\" font-size=\"" + "20.8" + "\">"
                );
                @out.println(name[i]);
                @out.println("</text>");
                filler++;
                // After the last colour, the cycle restarts at 0, except when the next slice is
                // the last one. That slice would touch the first slice, so it gets colour 1
                // instead; with 15 counts, slice 14 gets mediumvioletred rather than skyblue.
                if (filler >= this.fillers.Length) {
                    filler = (i < count.Length - 2) ? 0 : 1;
                }
            }
        }

        public PieChart() {
            string[] colors = new string[14];
            colors[0] = "skyblue";
            colors[1] = "mediumvioletred";
            colors[2] = "lightyellow";
            colors[3] = "lightcyan";
            colors[4] = "purple";
            colors[5] = "salmon";
            colors[6] = "steelblue";
            colors[7] = "navy";
            colors[8] = "magenta";
            colors[9] = "yellow";
            colors[10] = "cyan";
            colors[11] = "maroon";
            colors[12] = "cadetblue";
            colors[13] = "blue";
            this.fillers = colors;
        }
    }
}
