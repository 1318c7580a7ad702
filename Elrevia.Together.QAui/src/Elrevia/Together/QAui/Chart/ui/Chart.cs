/*
 * Base user control for the charts: it keeps a ChartSeries model, lazily derives value and axis
 * ranges from it, measures label widths and paints a plain background. Two flags track freshness.
 * Setting a different model, or calling invalidateModel, clears both flags. The range getters call
 * checkModel, which reruns recalcModel when needed. The label-width getters call checkView, which
 * validates the model first and then reruns recalcView. Derived charts override recalcModel and
 * recalcView to build their geometry, and a failure in either leaves its flag unset so the next
 * check retries.
 */
namespace Elrevia.Together.QAui.Chart.ui
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using QAui.Chart.Model;
	
	//
	// Базовый класс для графиков.
	//
	internal class Chart : System.Windows.Forms.UserControl
    {
		//
		// Данные.
		//
		protected internal double myMaxValue; // Максимальное значение на графике.
		protected internal double myMinValue; // Минимальное значение на графике.
		/// <summary>
		/// Axis positions are point indices, so after recalcModel this is 0 and myMaxPoint is the
		/// last index.
		/// </summary>
		protected internal double myMinPoint; // Самая низкая точка на графике.
		protected internal double myMaxPoint; // Самая высокая точка на графике.
		
		//
		// Поля.
		//
		protected internal int myMaxPointLabelWidth; // Максимальная ширина точки на графике.
		protected internal int myMaxSeriesLabelWidth; // Максимальная ширина серии на графике.

		//
		// Цвета отображения.
		//
		protected internal System.Drawing.Color myBackground       = System.Drawing.Color.White;
		protected internal System.Drawing.Color myAxisPaint        = System.Drawing.Color.Black;
		protected internal System.Drawing.Color myScalePaint       = System.Drawing.Color.Yellow;
		protected internal System.Drawing.Color myScaleBorderPaint = System.Drawing.Color.Black;
		protected internal System.Drawing.Color myPointLabelPaint  = System.Drawing.Color.Black;
		protected internal System.Drawing.Color mySeriesLabelPaint = System.Drawing.Color.Black;
		
		// Цвет серии на графике. При переопределении SeriesPaint не требуется.
		protected internal System.Drawing.Color mySeriesPaints     = System.Drawing.Color.Black;
		
		//
		// Модель отображаемых на графике значений.
		//
		private ChartSeries myModel;	// Модель графика.	
		private bool myIsModelValid;    // Данные в модели верны.
		
		//
		// Представление графика, отражающее данные хранимые в модели(myModel).
		//
		private bool myIsViewValid;
		/// <summary>
		/// Set while validateView runs, so any checkView reached from inside recalcView returns at
		/// once instead of recursing.
		/// </summary>
		private bool myValidatingView;

		//
		// Конструкторы.
		//
		
		internal Chart()
		{
			initChart();
			// The default model is an empty series, so the control has zero points until a real
			// model is set.
			this.Model = new ChartSeries("Undefined", new Series("Undefined", null));
		}
		
		internal Chart(ChartSeries model)
		{
			initChart();
			this.Model = model;
		}

		//
		// Шрифты, используемые при выводе на панель объектов Chart.
		//
		public virtual Font PointFont
		{
			get
			{
				return Font;
			}
		}
		
		public virtual Font SeriesFont
		{
			get
			{
				return Font;
			}
		}
		
		public virtual Font ValuesFont
		{
			get
			{
				return Font;
			}
		}
        
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}
		
		//
		// Модель - содержит массив(series), который содержит точки для отображения.
		//
		public virtual ChartSeries Model
		{
			get
			{
				return myModel;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentException("Can not set a null ChartModel");
				}
				// Only a different instance clears the flags; changes made inside the current
				// ChartSeries are not noticed until invalidateModel is called.
				if (myModel != value)
				{
					myModel = value;
					myIsModelValid = false;
					myIsViewValid = false;
				}
			}
			
		}

		// Внутренний(получение).
		//
		// - max value.
		// 
		protected internal virtual double MaxValue
		{
			get
			{
				// checkModel runs first, so a stale model is recomputed; if recalcModel fails, the
				// last stored value is returned.
				checkModel();
				return myMaxValue;
			}
		}
	
		// - min value.
		protected internal virtual double MinValue
		{
			get
			{
				checkModel();
				return myMinValue;
			}
		}
		
		
		// - min point.
		protected internal virtual double MinPoint
		{
			get
			{
				checkModel();
				return myMinPoint;
			}
		}
		
		
		//- max point.
		protected internal virtual double MaxPoint
		{
			get
			{
				checkModel();
				return myMaxPoint;
			}
		}
		
		
		// - max point label width.
		protected internal virtual int MaxPointLabelWidth
		{
			get
			{
				// checkView validates the model and then reruns recalcView if needed, so this read
				// can trigger a derived chart's full layout pass.
				checkView();
				return myMaxPointLabelWidth;
			}
		}
		
		
		// - max series label width.
		protected internal virtual int MaxSeriesLabelWidth
		{
			get
			{
				checkView();
				return myMaxSeriesLabelWidth;
			}
		}
		
/*	-------------------------------------------------------------------------------------
	METHODS
	-------------------------------------------------------------------------------------*/
		//
		// Инициализация цветов отображения объектов на панели.
		//
		private void initChart()
		{
			this.BackColor = System.Drawing.Color.White;
			// The virtual hook replaces the black field default; in this class it sets red.
			initSeriesPaints();
		}

		//
		// При переопределении необходимо установить цвет(методом setSeriesPaint) отображения
		// серии на панелт.
		//
		protected internal virtual void  initSeriesPaints()
		{
			setSeriesPaint(System.Drawing.Color.Red);
		}
		
		//
		// Установить цвет серии на графике.
		//
		protected internal virtual void  setSeriesPaint(System.Drawing.Color paint)
		{
			mySeriesPaints = paint;
		}
		
		//
		// Получить цвет серии на графике.
		//
		protected internal virtual System.Drawing.Color getSeriesPaint()
		{
			return mySeriesPaints;
		}
		
		//
		// Обработка модели - Расчет минимальной и максимальной высоты для каждой точки.
		//
		protected internal virtual void recalcModel()
		{
			// Scans every point twice: once for the smallest and largest axis position and once
			// for the smallest and largest value. For example, values 5, -3, 12 give myMinValue -3
			// and myMaxValue 12.
			ChartSeries model = Model;
			
			if (model == null)
			{
				return ;
			}
			
			int numPoints = model.NumPoints;
			
			// With no points, all four bounds become zero instead of staying at the sentinel
			// extremes.
			if (numPoints == 0)
			{
				myMinPoint = 0;
				myMaxPoint = 0;
			}
			else
			{
				// Starting from the opposite extremes makes the first point replace both bounds.
				myMinPoint = System.Double.MaxValue;
				myMaxPoint = System.Double.MinValue;
				for (int point = 0; point < numPoints; point++)
				{
					double val = model.getAxisPoint(point);
					if (val > myMaxPoint)
					{
						myMaxPoint = val;
					}
					if (val < myMinPoint)
					{
						myMinPoint = val;
					}
				}
			}
			
			if (numPoints == 0)
			{
				myMaxValue = 0;
				myMinValue = 0;
				return ;
			}
			else
			{
				myMinValue = System.Double.MaxValue;
				myMaxValue = System.Double.MinValue;
				for (int point = 0; point < numPoints; point++)
				{
					double val = model.getValue(point);
					if (val > myMaxValue)
					{
						myMaxValue = val;
					}
					if (val < myMinValue)
					{
						myMinValue = val;
					}
				}
			}
		}
		
		//
		// Корректировка отображения(параметров дисплея - размеров дочерних окон).
		//
		protected internal virtual void recalcView()
		{
			// Получаем шрифты отображения серии и точек.
			Font sFont = SeriesFont;
			Font pFont = PointFont;
			
			// Only a missing pair of fonts is fatal; a missing point font alone just leaves both
			// widths at zero.
			if (sFont == null && pFont == null)
			{
				throw new ChartRecalcException("can't determine font");
			}
			
			// Получаем модель графика.
			ChartSeries series = Model;
			
			// Количество точек на графике.
			int numPoints = series.NumPoints;
			
			// Инициализируем максимальные ширины серии и точек.
			myMaxPointLabelWidth = 0;
			// Both widths are reset first, so a model with fewer or shorter labels can shrink
			// them.
			myMaxSeriesLabelWidth = 0;
			
			// Widths are measured on a graphics context for this control and truncated to whole
			// pixels; the widest point label and the series label are kept separately.
			using (Graphics g = this.CreateGraphics())
			{

			    //---------------------------------------------------------------------
			    // Определяем максимальную ширину серии и точек.
			    //---------------------------------------------------------------------
			    if (numPoints >= 0 && pFont != null)
			    {
				    // Проходим по каждой точке серии.
				    for (int i = 0; i < numPoints; i++)
				    {
					    // Ширина подписи точки графика.
					    int w = (int) g.MeasureString(series.getPointLabel(i), pFont).Width;
					
					    // Если ширина текущей точки больше максимальной.
					    if (w > myMaxPointLabelWidth)
					    {
						    // Устанавливаем максимальную ширину точки.
						    myMaxPointLabelWidth = w;
					    }
				    }
				
				    // Ширина названия серии на графике.
				    int seriesLabelWidth = (int) g.MeasureString(series.getSeriesLabel(), sFont).Width;
				    
				    // Если максимальная ширина серии меньше текущей...
				    if (seriesLabelWidth > myMaxSeriesLabelWidth)
				    {
					    // устанавливаем максимальную ширину серии на графике.
					    myMaxSeriesLabelWidth = seriesLabelWidth;
				    }
			    }

				// Освобождаем графический контекст.
				g.Dispose();
			}

			// Перерисовываем график.
			Invalidate();
		}
		
		//
		// Сделать представление графика неверным.
		//
		protected internal virtual void  invalidateView()
		{
			// Only the view flag is cleared; the model ranges stay valid.
			myIsViewValid = false;
		}
		
		//
		// Проверка измененных данные на верность и перерисовка графика.
		//
		protected internal virtual bool checkView()
		{
			// The model is checked first because derived recalcView passes scale with its ranges;
			// the result is true only when both passes have succeeded.
			checkModel();
			if (!myIsViewValid)
			{
				validateView();
			}
			return myIsViewValid && myIsModelValid;
		}
		
		//
		// Сделать данные верными и перерисовать график.
		//
		protected internal virtual void  validateView()
		{			
			// A call made while a validation is already running returns without work.
			if (myValidatingView)
			{
				return ;
			}
			
			myValidatingView = true;
			
			try
			{
				checkModel();
				recalcView();
				// Reached only if recalcView completed; any exception skips it, leaving the view
				// invalid so the next checkView tries again.
				myIsViewValid = true;
			}
			catch (ChartRecalcException)
			{
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Cleared in finally so a failed pass does not block later validations.
				myValidatingView = false;
			}
		}
		
		//
		// Пометить модель как "не верную" и "не верное" представление графика.
		//
		protected internal virtual void  invalidateModel()
		{
			// The view depends on the model's ranges, so it is invalidated too.
			myIsModelValid = false;
			invalidateView();
		}
		
		//
		// Корректировка модели.
		//
		protected internal virtual bool checkModel()
		{
			if (!myIsModelValid)
			{
				validateModel();
			}
			return myIsModelValid;
		}
		
		//
		// Пересчет данных модели.
		//
		protected internal virtual void  validateModel()
		{
			try
			{
				recalcModel();
				// The flag is set only after recalcModel returns; an exception is swallowed and
				// the next checkModel reruns it.
				myIsModelValid = true;
			}
			catch (System.Exception)
			{
			}
		}
/*	-------------------------------------------------------------------------------------
	END METHODS
	-------------------------------------------------------------------------------------*/
		
/*	-------------------------------------------------------------------------------------
	PAINTING METHODS
	-------------------------------------------------------------------------------------*/
		//
		// При изменении размера пересчитываем представление графика.
		//
		protected override void OnResize(System.EventArgs e)
		{
			// An empty chart skips the work. Otherwise the model flag is cleared so the next
			// checkModel recomputes the ranges, and the layout is recomputed now for the new size,
			// ignoring any failure.
			base.OnResize(e);
			if (Model.NumPoints > 0)
			{
				myIsModelValid = false;
				try
				{
					recalcView();
				}
				catch (ChartRecalcException)
				{
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pea)
		{
			// Fills the control with the background colour; derived charts draw bars and axes over
			// it after calling this.
			System.Drawing.Size d = Size;
			System.Drawing.Graphics g = pea.Graphics;
			
			// Отображение объекта Chart.
			using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(myBackground))
			{
				g.FillRectangle(brush, 0, 0, d.Width, d.Height);
			}
		}
/*	-------------------------------------------------------------------------------------
	END PAINTING METHODS
	-------------------------------------------------------------------------------------*/
		
/*	-------------------------------------------------------------------------------------
	UTILITY METHODS
	-------------------------------------------------------------------------------------*/
		//
		// g - графический контекст.
		// s - значение выводимого текста.
		// r - прямоугольник.
		// dx - смещение по горизонтали.
		// f - шрифт.
		// c - цвет.
		//
		public void drawStringCV(System.Drawing.Graphics g, string s, System.Drawing.Rectangle r,
			int dx, System.Drawing.Font f, System.Drawing.Color c)
		{
			// Ширина выводимого значения.
			int w = (int) g.MeasureString(s, f).Width;
			
			// A non-negative dx offsets the text from the left edge. A negative dx right-aligns it
			// to end |dx| pixels before the right edge: r.X 10, width 100, text 30 wide and dx -5
			// give x = 75.
			int x = dx >= 0 ? r.X + dx : r.X + r.Width - w + dx;

		    // The text is drawn with its top at r.Y, not vertically centred.
		    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(c))
		    {
			    g.DrawString(s, f, brush, x, r.Y);
		    }
		}

		public void drawStringCH(System.Drawing.Graphics g, string s, System.Drawing.Rectangle r, int dy)
		{
			Font f = Font;
			int w = (int) g.MeasureString(s, f).Width;
			// Centres the text horizontally; for example, width 100 and text 40 wide give an
			// offset of 30.
			int x = r.X + (r.Width - w) / 2;
			
			// A non-negative dy places the text dy pixels plus one line height below the top; a
			// negative dy measures up from the bottom edge.
			int y = dy >= 0 ? r.Y + dy + (int)f.GetHeight() : r.Y + r.Height + dy;

			// The brush comes from SupportClass.GraphicsManager for this graphics context rather
			// than from a colour parameter.
			g.DrawString(s, f, SupportClass.GraphicsManager.manager.GetBrush(g), x, y);
		}
/*	-------------------------------------------------------------------------------------
	END UTILITY METHODS
	-------------------------------------------------------------------------------------*/
	}
}
