/*
 * Holds a progress bar's range, position, minimum box size, appearance and colours, and paints it
 * through the renderer's gadget drawer. Each property setter calls OnContentChanged. The flag is
 * true for Appearance and MinHeight and false for the rest. CalcSize reports the MinWidth by
 * MinHeight box, grown to the rotated bounding size when Angle is non-zero. StrategyRoutine draws
 * the bar on Paint. On a mouse down or up inside the part area, it raises Part_OnChange and
 * returns true only when a handler marks the event handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnonix.Controls
{
	/// <summary>
	/// An instance of the ProgressBarPartClass class represents a progressbar part.
	/// </summary>
	[Description("An instance of the ProgressBarPartClass class represents a progressbar part.")]
	public class ProgressBarPartClass : GenericPartClass
	{
		// ProgressBar constructors
		/// <summary>
		/// Initializes a new instance of the ProgressBarPartClass class.
		/// </summary>
		[Description("Initializes a new instance of the ProgressBarPartClass class.")]
		public ProgressBarPartClass()
		{
		}

		/// <summary>
		/// Initializes a new instance of the ProgressBarPartClass class.
		/// </summary>
		[Description("Initializes a new instance of the ProgressBarPartClass class.")]
		public ProgressBarPartClass(int Min, int Max, int Pos, int MinWidth, int MinHeight, GadgetAppearanceEnum Style, System.Drawing.Color ProgressColor, System.Drawing.Color ProgressColorEnd, System.Drawing.Drawing2D.LinearGradientMode GradientMode)
		{
			// Fields are assigned directly, so Pos is not checked against Min and Max here and no
			// OnContentChanged is raised.
			m_Min = Min;
			m_Max = Max;
			m_Pos = Pos;
			m_Appearance = Style;
			m_ProgressColor = ProgressColor;
			m_ProgressColorEnd = ProgressColorEnd;
			m_GradientMode = GradientMode;
			m_MinWidth = MinWidth;
			m_MinHeight = MinHeight;
		}

		// ProgressBar interface
		[Description("Creates an identical copy of the part.")]
		protected internal override GenericPartClass Copy()
		{
			// Every one of the nine progress bar fields is copied by hand after the base copy, so
			// a field added to this class must also be added to this list or copies will carry its
			// default.
			ProgressBarPartClass np = new ProgressBarPartClass();
			GenericPartClass.CopyPart(this, np);
			np.m_Min = this.m_Min;
			np.m_Max = this.m_Max;
			np.m_Pos = this.m_Pos;
			np.m_MinWidth = this.m_MinWidth;
			np.m_MinHeight = this.m_MinHeight;
			np.m_Appearance = this.m_Appearance;
			np.m_GradientMode = this.m_GradientMode;
			np.m_ProgressColor = this.m_ProgressColor;
			np.m_ProgressColorEnd = this.m_ProgressColorEnd;
			return np;
		}

		// ProgressBar publics
		[DefaultValue(0)]
		[Category("Misc"), Description("The progressbar's minimum position value.")]
		public int Min
		{
			get { return this.m_Min; }
			set
			{
				if (this.m_Min == value)
					return;
				this.m_Min = value;
				OnContentChanged(false);
			}
		}

		[DefaultValue(100)]
		[Category("Misc"), Description("The progressbar's maximum position value.")]
		public int Max
		{
			get { return this.m_Max; }
			set
			{
				if (this.m_Max == value)
					return;
				this.m_Max = value;
				OnContentChanged(false);
			}
		}

		[DefaultValue(50)]
		[Category("Misc"), Description("The progressbar's current position.")]
		public int Value
		{
			get { return this.m_Pos; }
			set
			{
				// The check uses the current Min and Max, so set the range first. For example,
				// with Min 0 and Max 100, setting Value to 150 throws. Setting Max to 200 first
				// lets it through. The Min and Max setters do not look at the position.
				if (value < Min || value > Max)
					throw new ArgumentOutOfRangeException();
				if (this.m_Pos == value)
					return;
				this.m_Pos = value;
				OnContentChanged(false);
			}
		}

		[DefaultValue(GadgetAppearanceEnum.Default)]
		[Category("Appearance"), Description("The progressbar appearance.")]
		public GadgetAppearanceEnum Appearance
		{
			get { return this.m_Appearance; }
			set
			{
				if (m_Appearance == value)
					return;
				m_Appearance = value;
				this.OnContentChanged(true);
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "Blue")]
		[Category("Appearance"), Description("The progressbar's color.")]
		public System.Drawing.Color ProgressColor
		{
			get { return m_ProgressColor; }
			// Unlike the other setters, this raises OnContentChanged even when the colour is
			// unchanged.
			set { m_ProgressColor = value; OnContentChanged(false); }
		}
		/// <summary>
		/// The Windows Forms designer calls ShouldSerializeProgressColor to decide whether to
		/// persist the colour, so only a non-blue colour is written out.
		/// </summary>
		private bool ShouldSerializeProgressColor()
		{
			return ProgressColor != m_ProgressColorDefault;
		}
		private static readonly Color m_ProgressColorDefault = Color.Blue;

		[DefaultValue(typeof(System.Drawing.Color), "")]
		[Category("Appearance"), Description("The progressbar's ending color.")]
		public System.Drawing.Color ProgressColorEnd
		{
			get { return m_ProgressColorEnd; }
			set { m_ProgressColorEnd = value; OnContentChanged(false); }
		}
		/// <summary>
		/// Color.Empty stands for no end colour, and only another value is persisted.
		/// </summary>
		private bool ShouldSerializeProgressColorEnd()
		{
			return ProgressColorEnd != System.Drawing.Color.Empty;
		}

		[DefaultValue(System.Drawing.Drawing2D.LinearGradientMode.Vertical)]
		[Category("Appearance"), Description("The progressbar's gradient fill. ")]
		public System.Drawing.Drawing2D.LinearGradientMode GradientMode
		{
			get { return this.m_GradientMode; }
			set
			{
				if ((this.m_GradientMode) == value)
					return;
				this.m_GradientMode = value;
				this.OnContentChanged(false);
			}
		}

		/// <summary>
		/// ProgressBarのサイズ。
		/// </summary>
		private Size MeasureProgressBarBox(System.Drawing.Graphics g, PartsRenderingClass pr)
		{
			return new Size(m_MinWidth, m_MinHeight);
		}

		/// <summary>
		/// 回転させたProgressBarが入るサイズ。
		/// </summary>
		private Size MeasureProgressBarBoxWithAngle(System.Drawing.Graphics g, PartsRenderingClass pr)
		{
			// Progressbarのサイズ。
			Size ProgressSize = MeasureProgressBarBox(g, pr);

			// 回転させた場合。
			if (this.Angle != 0)
			{
	    		// Size.Ceiling rounds each side up, so a rotated bound of 20.4 by 100.2 becomes 21
	    		// by 101 and the layout box never clips the bar.
	    		SizeF RotSize = CalcRotatedSize(new SizeF(ProgressSize.Width, ProgressSize.Height));
				ProgressSize = Size.Ceiling(RotSize);
			}
			return ProgressSize;
		}

		/// <summary>
		/// 回転してProgressBarを描く。
		/// </summary>
		private void DrawRotatedProgressBar(System.Drawing.Graphics g, PartsRenderingClass pr, Rectangle rPart)
		{
			// 回転ありのとき。
			if (this.Angle != 0)
			{
		        // Progressbarのサイズ。
	    		Size ProgressSize = MeasureProgressBarBox(g, pr);

				// 回転中心。
				Point ptCenter = new Point(rPart.X + rPart.Width / 2, rPart.Y + rPart.Height / 2);

				// 変換行列を退避。
				Matrix Trans = g.Transform;

				// Moving the origin to the part centre before rotating makes the bar turn about
				// its own middle. For a 100 by 20 bar, rotRect is (-50, -10, 100, 20). The saved
				// matrix is restored afterwards so later drawing on g is not rotated.
				g.TranslateTransform(ptCenter.X, ptCenter.Y);

				// 指定された角度で回転。
				g.RotateTransform(this.Angle);

				// 回転して描く。
				Rectangle rotRect = new Rectangle(-ProgressSize.Width / 2, -ProgressSize.Height / 2,
					ProgressSize.Width, ProgressSize.Height);
	            pr.m_Gadgets.DrawProgressBar(Appearance, g, rotRect, Min, Max, Value, ProgressColor, ProgressColorEnd, GradientMode);

				// 変換行列を元に戻す。
				g.Transform = Trans;
			}
			else
			{
				// Without rotation the bar fills the whole part rectangle rather than the MinWidth
				// by MinHeight box.
				pr.m_Gadgets.DrawProgressBar(Appearance, g, rPart, Min, Max, Value, ProgressColor, ProgressColorEnd, GradientMode);
			}
		}

		[DefaultValue(0)]
		[Category("Layout"), Description("The progressbar's minimum width in pixels.")]
		public int MinWidth
		{
			get { return this.m_MinWidth; }
			set
			{
				if (m_MinWidth == value)
					return;
				m_MinWidth = value;
				OnContentChanged(false);
			}
		}

		[DefaultValue(0)]
		[Category("Layout"), Description("The progressbar's minimum height in pixels.")]
		public int MinHeight
		{
			get { return this.m_MinHeight; }
			set
			{
				if (m_MinHeight == value)
					return;
				m_MinHeight = value;
				// MinHeight passes true to OnContentChanged, while MinWidth passes false.
				OnContentChanged(true);
			}
		}

		[Description("Calculates the size of the part.")]
		protected internal override Size CalcSize(PartsRenderingClass pr, System.Drawing.Graphics g, Rectangle rPartArea, CalcSizeEnum calc)
		{
			// The MinWidth/MinHeight box is reported, enlarged to hold the bar when rotated.
			// rPartArea plays no part in the size here.
			return MeasureProgressBarBoxWithAngle(g, pr);
		}

		[Description("Indicates whether the part is considered when calculating the outline rectangle of a cell.")]
		protected internal override bool ConsiderForOutline(PartsRenderingClass pr)
		{
			// Returning false leaves this part out of the cell's outline rectangle.
			return false;
		}

		[Description("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea)
        {
			// The returned size is discarded, and rPartArea alone decides where the bar is drawn
			// and hit-tested.
			CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);

			if (strat.reason == StrategyReasonEnum.Paint)
			{
		        // The bar is drawn first so that HighlightPart paints over it.
		        DrawRotatedProgressBar(strat.g, pr, rPartArea);
                pr.HighlightPart(strat, this, rPartArea);
			}
		    else if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDown2 || strat.reason == StrategyReasonEnum.MouseUp)
		    {
			    // 領域内か調べる。
			    if (rPartArea.Contains(strat.pt))
			    {
				    PartsEventArgs e = new PartsEventArgs(
					    this,
					    rPartArea,
					    strat
					    );
				    
				    // The part does not change Value on a click. Any position change is left to
				    // Part_OnChange handlers, and the same event fires for MouseDown, MouseDown2
				    // and MouseUp.
				    CallPartsEvent(pr.Part_OnChange, e);
				    
				    if (e.Handled)
					    return true;
			    }
			}
			// False is returned on every path where no handler set Handled, including clicks
			// outside rPartArea and other strategy reasons.
			return false;
		}

		// ProgressBar privates
		private int m_Min = 0;
		/// <summary>
		/// The defaults of 0, 100 and 50 here match the DefaultValue attributes on Min, Max and
		/// Value, so the designer treats them as unchanged.
		/// </summary>
		private int m_Max = 100;
		private int m_Pos = 50;
		/// <summary>
		/// With both sizes at 0, CalcSize reports an empty size until MinWidth and MinHeight are
		/// set.
		/// </summary>
		private int m_MinWidth = 0, m_MinHeight = 0;
		private GadgetAppearanceEnum m_Appearance = GadgetAppearanceEnum.Default;
		private System.Drawing.Drawing2D.LinearGradientMode m_GradientMode = LinearGradientMode.Vertical;
		/// <summary>
		/// The static m_ProgressColorDefault is initialised before any instance exists, so this
		/// initialiser always sees Blue.
		/// </summary>
		private System.Drawing.Color m_ProgressColor = ProgressBarPartClass.m_ProgressColorDefault;
		private System.Drawing.Color m_ProgressColorEnd = Color.Empty;
	}
}
