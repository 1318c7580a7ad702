/*
 * Lays out a rectangular plot area to the right of the point labels, then maps values to x and
 * point indices to y inside it. recalcView first lets the base measure label widths. It then sizes
 * the area from the control size and point count, turning on vertical scrolling when the area is
 * taller than the client area. Finally it positions one label rectangle per point. Stored
 * rectangles are in unscrolled coordinates, and AutoScrollPosition.Y is added when drawing.
 */
namespace Elrevia.Together.QAui.Chart.ui
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Elrevia.Together.QAui.Chart.Model;

	//
	// Класс графиков, в виде прямоугольников.
	//
	internal class RectChart:Chart
	{
		//
		// Размеры зоны графика.
		//
	    private Rectangle myChartRect;
		
		//
		// Размеры точки на графике(ее высота и ширина).
		//
		protected internal int myDotWidth;
		protected internal int myDotHeight;
		
		//
		// Прямоугольники подписей к точкам.
		//
		private System.Drawing.Rectangle[] myLabelRects;
		
		//
		// Зазор между подписями и графиком.
		//
		protected internal int myPointLabelsGap = 6;
		
		// Ширина столбика.
		protected internal int myBarWidth = 12;
		
		
		//
		// Конструкторы.
		//
		internal RectChart():base()
		{
		}
		
		internal RectChart(ChartSeries model):base(model)
		{
		}

	    //
		// Получить координату X для указанной точки на графике.
		//
		public virtual int xChartToScreen(double x)
		{
			// Maps a value across the plot width, from min(myMinValue, 0) at the left to
			// myMaxValue at the right. A range of 0 to 50 on width 200 with myDotWidth 0 puts 25
			// at myChartRect.X + 100. The fields are read directly, so the model must already be
			// validated.
			int scrX = myChartRect.X + scale(x, System.Math.Min(myMinValue, 0.0),
				myMaxValue, myChartRect.Width - myDotWidth) + myDotWidth / 2;
			
			return scrX;
		}
		
		//
		// Получить координату Y для указанной точки на графике.
		//
		public virtual int yChartToScreen(double y)
		{
			// Maps a point index across the plot height between myMinPoint and myMaxPoint, then
			// lifts it by half a dot. With 3 points, plot height 60 and myDotHeight 14, point 1
			// lands at 23 - 7 = 16 below myChartRect.Y.
			int scrY = myChartRect.Y + scale(y, myMinPoint, myMaxPoint,
				myChartRect.Height - myDotHeight) - myDotHeight / 2;
			
			return scrY;
		}
		
		//
		// Скалируем размеры графика до заданного по значениям точек.
		//
		// x - Координата X для указанной точки на графике.
		// min - Минимальное значение координаты X графика.
		// max - Максимальное значение координаты X графика.
		// axisLen - Размер для перерасчета.
		//
		private int scale(double x, double min, double max, int axisLen)
		{
			int scrX;			
			
			// Модуль от разности max и min меньше 0.01
			// -> возвращается 0.
			if (System.Math.Abs(max - min) < System.Double.NegativeInfinity || System.Math.Abs(max - min) < 0.01)
			{
				scrX = 0;
			}
			else
			{
				double scale = axisLen / (max - min);
				// Linear scaling truncated toward zero; for example, x 25, min 0, max 50 and
				// axisLen 200 give 100.
				scrX = (int)((x - min) * scale);
			}
			return scrX;
		}

        //
		// Пересчет модели графика:
		// - минимальная и максимальная высота точек - вызова базового.
		// - расчет размеров прямоугольника точки.
		//
		protected internal override void recalcModel()
		{
			base.recalcModel();
			// The label array is rebuilt to the new point count, with empty rectangles that
			// recalcView fills later.
			createLabelRects();
		}

		//
		// Создание массива прямоугольников для точек на графике.
		//
		private void createLabelRects()
		{
			int numPoints = Model.NumPoints;
			
			// Массив подписей к данным на точках.
			myLabelRects = new System.Drawing.Rectangle[numPoints];
			
		    // Формируем подписи к данным на точках.
			for (int i = 0; i < numPoints; i++)
			{
			    myLabelRects[i] = new Rectangle();
			}
		}
		
		//
		// Рассчитываем размеры зоны графика(где находятся все точки).
		//
		protected internal virtual void recalcChartRect()
		{
			// Размер объекта графика.
			System.Drawing.Size ci = Size;

			// Ширина графика(графическое представление).
			ci.Width -= 4;
			
			// The plot starts 4 pixels in from the top-left, and the label column and gap push it
			// further right; the width loses all of that. For example, width 300, labels 60 wide
			// and gap 6 give X 70 and width 226.
			System.Drawing.Point p = new System.Drawing.Point(4, 4);
			
			// Шрифт(размер шрифта определяет размер точки и вместе с этим
			// высоту зоны графика).
			Font pointFont = PointFont;
			Font f = pointFont;
			if (f != null)
			{
				// Координата X - ширина подписи к точке(PointLabel) плюс интервал.
				p.X += myMaxPointLabelWidth + myPointLabelsGap;
			}
			p.X += shiftVerticalAxis();
			ci.Width -= p.X + shiftVerticalEnd();
			
			if (PointFont != null)
			{
				// Each bar is one point-font line plus 2 pixels, and each point reserves its bar
				// plus the gap. A 12-pixel font gives a bar width of 14, and 10 points give a
				// height of 200.
				myBarWidth = (int) PointFont.GetHeight() + 2;
			}
			
			int numPoints = this.Model.NumPoints;	// Количество точек в серии.
			int modelH = (myBarWidth + myPointLabelsGap) * numPoints;
			
			ci.Height = modelH;
			
			myChartRect = new System.Drawing.Rectangle(p, ci);

			System.Drawing.Rectangle r = ClientRectangle;

		    //
            // On debug and info logger priority print log info ...
            //
		    if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.DEBUG)
		    {
			    Tracer.Trace(Tracer.DEBUG, "Chat Rect = " + myChartRect);
			    Tracer.Trace(Tracer.DEBUG, "Client Rect = " + r);
		    }

			
		    // When the plot bottom fits in the client area, scrolling is turned off. Otherwise
		    // scrolling is turned on, 20 pixels are taken from the width, and the scroll size is
		    // set to the plot's far corner so every bar can be reached.
		    if (r.Height > (myChartRect.Height + myChartRect.Y))
		    {
			    AutoScroll = false;
                VScroll  = false;
			    return ;
		    }
			
			AutoScroll  = true;
			VScroll   = true;
			
			myChartRect.Width -= 20;
			
			AutoScrollMinSize = new System.Drawing.Size(myChartRect.Width + myChartRect.X, myChartRect.Height + myChartRect.Y);
		}

		protected internal virtual int shiftVerticalAxis()
		{
			return 0;
		}

		protected internal virtual int shiftVerticalEnd()
		{
			return 0;
		}

		//
		// Перерасчет отображения графика:
		// - перерасчет зоны графика - вызов базового.
		// - подписей к данным на точках - цикл по точкам на графике.
		//
		protected internal override void recalcView()
		{
			// The base pass must run first because recalcChartRect reads the myMaxPointLabelWidth
			// that it sets.
			base.recalcView();
			
			recalcChartRect();
			
			ChartSeries m = Model;
			
			// Получаем шрифт графика.
			Font pFont = PointFont;
			Font font = pFont == null?null:pFont;
			if (font == null)
			{
				return;
			}
			
			// Устанавливаем максимальную высоту точки.
			int sh = (int) font.GetHeight();

			for (int i = 0; i < m.NumPoints; i++)
			{
				string w = m.getPointLabel(i);
			    int w1 = 0;
			    using (Graphics g = this.CreateGraphics())
			    {
			        w1 = (int)g.MeasureString(w, font).Width;
			        g.Dispose();
			    }

			    // Each label is right-aligned to end myPointLabelsGap pixels left of the plot and
			    // placed half a text line below its point's y; empty labels keep their zero-size
			    // rectangle.
			    if (w.Length > 0)
			    {
				    // Координата x на графике.
				    int x0 = myChartRect.X - myPointLabelsGap - w1;

				    // Координата y на графике.
				    int y0 = yChartToScreen(m.getAxisPoint(i)) + sh / 2;

				    // Формируем положение подписи к данным на точке графика.
				    SupportClass.RectangleSupport.ReshapeRectangle(ref myLabelRects[i], x0, y0, w1, sh);
			    }
			}
		}
		
		//
		// Рисуем оси графика(X  - вертикальная линия) и подписи к данным на точках(PointLabel).
		//
		protected internal virtual void paintAxis(System.Drawing.Graphics g2)
		{
			// Задаем стиль линий для осей графика.
			System.Drawing.Pen p = new System.Drawing.Pen(myAxisPaint, 1f);
			
			// Координата x начала оси X.
			int x = myChartRect.X;
			
			// Координата y начала оси X.
			int y = myChartRect.Y + AutoScrollPosition.Y;
			
			// Рисуем ось X.
			int x2 = x;
			int y2 = myChartRect.Y + myChartRect.Height - 1 + AutoScrollPosition.Y;
			// A vertical line runs down the plot's left edge, then a horizontal one along its
			// bottom; AutoScrollPosition.Y is zero or negative, shifting them up by the scrolled
			// distance.
			g2.DrawLine(p, x, y, x2, y2);
			
			// Координата x.
			x = x2;
			// Координата y.
			y = y2;
			
			// Ширина оси X.
			x2 = myChartRect.X + myChartRect.Width - 1;
			
			// Рисуем ось Y.
			g2.DrawLine(p, x, y, x2, y2);
			p.Dispose();
			
			// Модель графика.
			ChartSeries m = Model;
			for (int i = 0; i < m.NumPoints; i++)
			{
				string s = m.getPointLabel(i);
				// Label rectangles are stored unscrolled and shifted here by the scroll offset.
				System.Drawing.Rectangle r = new System.Drawing.Rectangle(myLabelRects[i].X, 
					myLabelRects[i].Y + AutoScrollPosition.Y, myLabelRects[i].Width, myLabelRects[i].Height);
				drawStringCV(g2, s, r, 0, PointFont, myPointLabelPaint);
			}
		}
		
		//
		// Получить зону зоны отображения графика(chart).
		//
		public Rectangle getChartRect()
		{
			return myChartRect;
		}
	}
}
