using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnonix.Controls;
using Xunit;

namespace Tests.AlnonixControls
{
	[Collection("Alnonix")]
	public class PartsTests
	{
		private static PartsCollectionClass Parts(params GenericPartClass[] parts)
		{
			var pc = new PartsCollectionClass(null);
			foreach (GenericPartClass p in parts) pc.Add(p);
			return pc;
		}

		private static ProgressBarPartClass Bar(int min, int max, int pos)
		{
			return new ProgressBarPartClass(min, max, pos, 40, 10, GadgetAppearanceEnum.Default, Color.Blue, Color.Empty, LinearGradientMode.Vertical);
		}

		[Fact]
		public void PartsAreLaidOutWithEdgesAndGaps()
		{
			var pr = new PartsRenderingClass(new AlnonixUserControl(), new Gadgets()) { DefaultGapSize = new Size(3, 4) };
			pr.SetEdges(1, 2, 5, 6);
			var parts = Parts(new ImagePartClass(new Bitmap(16, 16)), Bar(0, 100, 50));
			using (var bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp)) {
				var r = new Rectangle(0, 0, 200, 100);
				Assert.Equal(new Size(1 + 16 + 3 + 40 + 5, 2 + 16 + 6), pr.CalcSize(g, r, parts, OrientationEnum.LeftToRight, CalcSizeEnum.Extent));
				Assert.Equal(new Size(1 + 40 + 5, 2 + 16 + 4 + 10 + 6), pr.CalcSize(g, r, parts, OrientationEnum.TopToBottom, CalcSizeEnum.Extent));

				pr.HAlign = HAlignmentEnum.Right;
				pr.VAlign = VAlignmentEnum.Center;
				Rectangle[] rects = pr.Layout(g, r, parts, OrientationEnum.LeftToRight);
				Assert.Equal(new Rectangle(200 - 5 - 40 - 3 - 16, 2 + (92 - 16) / 2, 16, 16), rects[0]);
				Assert.Equal(new Rectangle(200 - 5 - 40, 2 + (92 - 10) / 2, 40, 10), rects[1]);
			}
		}

		[Fact]
		public void TurnedProgressBarIsLaidOutInTheBoxItIsDrawnIn()
		{
			var pr = new PartsRenderingClass(new AlnonixUserControl(), new Gadgets());
			pr.SetEdges(0, 0, 0, 0);
			ProgressBarPartClass bar = Bar(0, 100, 50);
			bar.Angle = 90;
			using (var bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp)) {
				Assert.Equal(new Size(10, 40), pr.CalcSize(g, new Rectangle(0, 0, 200, 100), Parts(bar), OrientationEnum.LeftToRight, CalcSizeEnum.Extent));
			}
		}

		[Fact]
		public void TextPartSizeGrowsWithItsText()
		{
			var pr = new PartsRenderingClass(new AlnonixUserControl(), new Gadgets()) { DefaultFont = SystemFonts.DefaultFont };
			pr.SetEdges(0, 0, 0, 0);
			using (var bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp)) {
				var r = new Rectangle(0, 0, 500, 100);
				Size one = pr.CalcSize(g, r, Parts(new TextPartClass("ab")), OrientationEnum.LeftToRight, CalcSizeEnum.Extent);
				Size two = pr.CalcSize(g, r, Parts(new TextPartClass("abab")), OrientationEnum.LeftToRight, CalcSizeEnum.Extent);
				Assert.True(one.Width > 0 && two.Width > one.Width);
				Assert.Equal(one.Height, two.Height);
				Assert.Equal(0, pr.CalcSize(g, r, Parts(new TextPartClass("")), OrientationEnum.LeftToRight, CalcSizeEnum.Extent).Width);
			}
		}

		[Fact]
		public void ProgressBarChecksOnlyValueAgainstItsRange()
		{
			ProgressBarPartClass bar = Bar(0, 10, 50);
			Assert.Equal(50, bar.Value);
			Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = 11);
			bar.Max = 100;
			bar.Value = 60;
			bar.Min = 70;
			Assert.Equal(60, bar.Value);
		}

		[Fact]
		public void ProgressBarClickReachesThePartEventOnlyInsideIt()
		{
			var owner = new AlnonixUserControl();
			var pr = new PartsRenderingClass(owner, new Gadgets());
			var parts = Parts(Bar(0, 100, 50));
			PartsEventArgs seen = null;
			new StrategyEvents(pr, (s, e) => { seen = e; e.Handled = true; }, null, null, null, null, null, null, null, null);
			using (var bmp = new Bitmap(100, 40))
			using (Graphics g = Graphics.FromImage(bmp)) {
				var r = new Rectangle(0, 0, 100, 40);
				var me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
				Assert.False(pr.StrategyRoutine(StrategyClass.StrategyMouse(StrategyReasonEnum.MouseDown, g, owner, new Point(95, 35), me), r, r, parts, OrientationEnum.LeftToRight, Color.Black, false));
				Assert.Null(seen);
				Assert.True(pr.StrategyRoutine(StrategyClass.StrategyMouse(StrategyReasonEnum.MouseUp, g, owner, new Point(10, 5), me), r, r, parts, OrientationEnum.LeftToRight, Color.Black, false));
				Assert.Same(parts[0], seen.Part);
			}
		}
	}
}
