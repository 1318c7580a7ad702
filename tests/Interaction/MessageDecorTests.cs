using System.Drawing;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.InternalAPI.Diagram;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>The end decorations a message's Synchronization picks, painted into a bitmap.</summary>
	public class MessageDecorTests
	{
		/// <summary>A nowait message ending at (50, 50), coming from the right: its circle lies on the line behind the arrowhead.</summary>
		[Fact]
		public void NowaitMessageDrawsItsCircleBehindTheArrowhead()
		{
			using (Bitmap png = new Bitmap(120, 100))
			{
				using (Graphics g = Graphics.FromImage(png))
				{
					g.Clear(Color.White);
					MessageSTShape.getDecoration("nowait").paint(new DiagramGraphics(g), new Point(50, 50), new Point(110, 50), Color.Black);
				}
				bool ink = false;
				for (int x = 66; x < 90; x++)
					for (int y = 40; y < 60; y++)
						ink |= png.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
				Assert.True(ink);
			}
		}
	}
}
