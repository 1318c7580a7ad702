/*
 * Turns each point into a horizontal bar with its value written inside, on top of the layout from
 * RectChart. recalcModel adds a bar-rectangle array sized to the point count, and recalcView fills
 * it after the base layout. OnPaint calls update, which validates the view, draws the bars and
 * then draws the axis and labels over them. DefaultSize derives a preferred size from label widths
 * and point count.
 */
namespace Elrevia.Together.QAui.Chart.ui
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using QAui.Chart.Model;

	//
	// Класс графиков, имеющих форму столбиков.
	//
	internal class BarChart:RectChart
	{
		//
		// Массив прямоугольников для столбиков и значений на графики.
		//
		private System.Drawing.Rectangle[] myBarRects;
		
		//
		// Шрифт, используемый для отображения значений в столбиках на графике.
		//
		private System.Drawing.Font myValuesFont;
		
		/// <summary>
		/// When set, recalcView first resets the control height to the DefaultSize height.
		/// </summary>
		private bool myAutoSizeValuesAxis;

		//
		// Конструкторы.
		//
		internal BarChart():base()
		{
			initBarChart();
		}
		
		internal BarChart(ChartSeries model):base(model)
		{
			initBarChart();
		}

		//
		// Получить размер по умолчанию.
		//
		public System.Drawing.Size getDefaultSize()
		{
			return DefaultSize;
		}
		
		//
		// Получить размер по умолчанию.
		//
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				// Model is null until a Chart constructor has assigned it, so the base size is
				// returned then.
				if (Model == null)
				{
					return base.DefaultSize;
				}
				
				// Reading MaxPointLabelWidth below calls checkView, so this getter can run the
				// whole view recalculation, and it also updates myBarWidth.
				checkModel();
				
				// Шрифт точки на графике.
				Font pFont = PointFont;
				// A 12-pixel font gives myBarWidth 14; 10 points then give a height of (14 + 6) *
				// 10 = 200, and labels 80 wide give a width of 280.
				if (pFont != null)
				{
					myBarWidth = (int) pFont.GetHeight() + 2;
				}
				
				// Количество точек в серии.
				int points = this.Model.NumPoints;
				
				// Высота модели - высота точки(myBarWidth) и зазор(myPointLabelsGap) умножить на количество точек
				// серии.
				int modelH = (myBarWidth + myPointLabelsGap) * points;
				
				// Максимальная ширина точки на графике + 200.
				int defW = MaxPointLabelWidth + 200;
				
				// Вычислить размер по умолчанию - ширина графика = ширина точки на графике + 200,
				// высота графика = высота точки и зазор умножить на количество точек серии.
				Size d = new System.Drawing.Size(defW, modelH);
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
				{
					Tracer.Trace(Tracer.INFO, "Default size = " + d);
				}
				return d;
			}
		}
		

	    //
		// Перерасчет зоны отображения графика.
		//
		protected internal override void recalcChartRect()
		{
			base.recalcChartRect();
		}
		
		
		//
		// Вернуть шрифт, используемый при отображении значений в столбиках на графике.
		//
		public override Font ValuesFont
		{
            get
            {
                // Falls back to the control font until initBarChart has made the bold copy.
                if (myValuesFont == null)
                {
                    return Font;
                }
                return myValuesFont;
            }
		}

	    //
		// Инициализация типа и шрифта для отображения значений в столбиках графика.
		//
		private void initBarChart()
		{
			Font f = Font;
			// The bold copy drops any fractional size; for example, 8.25 becomes 8.
			if (f != null)
			{
				// Создаем новый шрифт с твердым стилем и размером шрифта панели.
				myValuesFont = new System.Drawing.Font(f.Name, (float) ((int) f.Size), FontStyle.Bold);
			}
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pea)
		{
			// Метод OnPaint в классе UserControl перерисовывает поверхность контрола.
			base.OnPaint(pea);

			// Перерисовываем график.
			update(pea.Graphics);
		}

		//
		// Перерисовать график.
		//
		public void update(Graphics g)
		{
			// Makes the rectangles match the current model and size before anything is drawn.
			checkView();
			
			// Устанавливаем сглаживание линий и текста.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			// Рисуем все столбики серии на графике. 
			paintSeries(g);
			
			// Рисуем оси графика(X  - вертикальная линия) и подписи к данным на точках(PointLabel).
			paintAxis(g);
		}
		
		private void  autoSizeValuesAxis()
		{
			if (myAutoSizeValuesAxis)
			{
				// Keeps the current width and takes only the height from DefaultSize.
				Size newSize = Size;
				newSize.Height = DefaultSize.Height;
				Size = newSize;
			}
		}
		
		//
		// Пересчет модели графика:
		// - минимальная и максимальная высота точек.
		// - массив прямоугольников столбиков.
		//
		protected internal override void recalcModel()
		{
			base.recalcModel();
			// Rebuilds the bar array to the new point count; the rectangles get their positions in
			// recalcView.
			createBarRects();
		}
		
		//
		// Формируем массив прямоугольников(для столбиков серии на графике).
		//
		private void createBarRects()
		{
			int numPoints = Model.NumPoints;
			
			// Массив прямоугольников для столбиков серии на графике.
			myBarRects = new System.Drawing.Rectangle[numPoints];
			
			// Добавляем(формируем) новые прямоугольники.
			for (int i = 0; i < numPoints; i++)
			{
				myBarRects[i] = new Rectangle();
			}
		}
		
		//
		// Получить цвет точки графика.
		//
		protected internal virtual Color getBarPaint(int point, double val)
		{
			return getSeriesPaint();
		}

		//
		// Перерасчет отображения графика(базовый).
		// - расчет размеров прямоугольника точки.
		//
		protected internal override void recalcView()
		{
			// Перерасчет, при необходимости.
			autoSizeValuesAxis();
			
			// The model is validated before the point count is read and before the base layout,
			// since both the rectangles and the scaling use the fresh ranges.
			checkModel();
			
			ChartSeries m = Model;
			
			// Формируем размеры дочерних панелей отображения объекта каждой точки графика.
			int numPoints = m.NumPoints;
			
			// A dot width of 0 gives bars the full plot width, and the dot height follows the bar
			// width.
			myDotWidth = 0;
			myDotHeight = myBarWidth;
			
			// Перерасчет отображения графика(базовый).
			base.recalcView();
			
			// Цикл по точкам.
			for (int i = 0; i < numPoints; i++)
			{
				// Рассчитываем размеры прямоугольника, отражающего высоту графика.
				int baz = myBarWidth;
				double argp = m.getAxisPoint(i);
				double valp = m.getValue(i);
				// The bar top sits half a bar below the point's y; for example, yChartToScreen 116
				// and myBarWidth 14 give 116 - 7 + 14 = 123.
				int py = yChartToScreen(argp) - (myBarWidth / 2) + baz;
				int px1;
				int px2;
				// Non-negative values start at the plot's left edge, and a negative one starts at
				// its own x. The width is the distance from the value's x to the left edge: with
				// left edge 70, range 0 to 50 over 226 pixels and value 25, the bar starts at 70
				// and is 113 wide.
				if (!(valp < 0))
				{
					Rectangle t0 = getChartRect();
					px1 = t0.X;
				}
				else
				{
					px1 = xChartToScreen(valp);
				}
				px2 = System.Math.Abs(xChartToScreen(valp) - getChartRect().X);
				int width = myBarWidth;
				
				// Формируем прямоугольник, масштабируя предыдущий.
				SupportClass.RectangleSupport.ReshapeRectangle(ref myBarRects[i], px1, py, px2, width);
			}
		}

		//
		// Рисуем значения в столбиках графика.
		//
		protected internal virtual void  paintValue(System.Drawing.Graphics g2, int point)
		{
			// The value text starts 6 pixels inside the bar's left end, at its top, in the control
			// font.
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(myBarRects[point].X,
				myBarRects[point].Y + AutoScrollPosition.Y, myBarRects[point].Width, myBarRects[point].Height);
			drawStringCV(g2, formatValue(point), r, 6, Font, System.Drawing.Color.Black);
		}
		
		//
		// Рисуем столбики серии графика.
		//
		protected internal virtual void paintBar(System.Drawing.Graphics g2, int point, double val)
		{			
			// The fill colour comes from getBarPaint, which subclasses override to colour by
			// value; the rectangle is shifted by the scroll offset.
			using (System.Drawing.SolidBrush barBrush = new System.Drawing.SolidBrush(getBarPaint(point, val)))
			g2.FillRectangle(barBrush,
			    new Rectangle(myBarRects[point].X, myBarRects[point].Y + AutoScrollPosition.Y,
				            myBarRects[point].Width, myBarRects[point].Height));
		}
		
		//
		// Текст значения точки графика.
		//
		protected internal virtual string formatValue(int point)
		{
			ChartSeries series = Model;
			double val = series.getValue(point);
			// The cast truncates toward zero, so 12.9 shows as 12 and -3.7 as -3.
			return "" + (int) val;
		}

		//
		// Рисуем столбик на графике.
		//
		// - val - высота на графике в точке.
		//
		// Вызываем методы:
		// - paintBar()        - рисуем столбики серии графика.
		// - paintValue()      - рисуем значения в столбиках графика.
		//
		protected internal virtual void paintSeries(System.Drawing.Graphics g2)
		{
			ChartSeries m = Model;

			for (int i = 0, n = m.NumPoints; i < n; i++)
			{
				double val = m.getValue(i);

				// Рисуем столбики серии графика.
				paintBar(g2, i, val);

				// Рисуем значения в столбиках графика.
				paintValue(g2, i);
			}
		}
	}
}
