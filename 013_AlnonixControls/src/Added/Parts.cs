// The cell parts of the control library (text, image, check box, radio button and their collection),
// which the tree control (014) puts in its cells, items and row headers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	public delegate void PartsEventCallback(object sender, PartsEventArgs e);

	/// <summary>A part was clicked or changed.</summary>
	public class PartsEventArgs : EventArgs {
		public PartsEventArgs(GenericPartClass part, Rectangle rPart, StrategyClass strat) {
			Part = part; this.rPart = rPart; this.strat = strat;
		}
		public GenericPartClass Part { get; private set; }
		public Rectangle rPart;
		public StrategyClass strat;
		public bool Handled { get; set; }
	}

	/// <summary>The base of all parts: owner, rotation, layout and strategy hooks.</summary>
	public abstract class GenericPartClass {
		[Browsable(false)] public IPartOwner PartOwner { get; internal set; }
		[DefaultValue(0f)] public float Angle { get; set; }

		protected internal abstract GenericPartClass Copy();
		protected internal abstract Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc);
		protected internal virtual bool ConsiderForOutline(PartsRenderingClass pr) { return true; }
		protected internal abstract bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea);

		protected static void CopyPart(GenericPartClass from, GenericPartClass to) {
			to.Angle = from.Angle;
		}
		protected void OnContentChanged(bool fResize) {
			if (PartOwner != null) PartOwner.PartChanged(this, fResize);
		}
		/// <summary>The bounding box of a size turned by Angle degrees.</summary>
		protected SizeF CalcRotatedSize(SizeF s) {
			double a = Angle * Math.PI / 180;
			double c = Math.Abs(Math.Cos(a)), si = Math.Abs(Math.Sin(a));
			return new SizeF((float)(s.Width * c + s.Height * si), (float)(s.Width * si + s.Height * c));
		}
		/// <summary>The part's own response to a click; true cancels the control's handling.</summary>
		public virtual bool ClickAction(AlnonixUserControl owner, StrategyReasonEnum reason) { return false; }
		protected void CallPartsEvent(PartsEventCallback handler, PartsEventArgs e) {
			if (handler != null) handler(this, e);
		}
		/// <summary>Clicks inside the part go to the rendering's part event.</summary>
		protected bool ClickRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea) {
			if (strat.IsMouseEvent && strat.reason != StrategyReasonEnum.MouseMove && rPartArea.Contains(strat.pt)) {
				PartsEventArgs e = new PartsEventArgs(this, rPartArea, strat);
				CallPartsEvent(pr.Part_OnChange, e);
				return e.Handled;
			}
			return false;
		}
	}

	public class TextPartClass : GenericPartClass {
		private string m_Text;
		public TextPartClass() : this("") { }
		public TextPartClass(string text) { m_Text = text ?? ""; }
		public string Text {
			get { return m_Text; }
			set { if (m_Text == value) return; m_Text = value ?? ""; OnContentChanged(true); }
		}
		public Font Font { get; set; }
		protected internal override GenericPartClass Copy() {
			TextPartClass p = new TextPartClass(m_Text);
			CopyPart(this, p);
			p.Font = Font;
			return p;
		}
		private TextFormatFlags Flags(PartsRenderingClass pr) {
			TextFormatFlags f = TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;
			f |= pr.MaxLines == 1 ? TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis : TextFormatFlags.WordBreak;
			return f;
		}
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc) {
			Font font = Font ?? pr.DefaultFont ?? Control.DefaultFont;
			Size proposed = calc == CalcSizeEnum.Exact ? rPartArea.Size : new Size(calc == CalcSizeEnum.BestDimensions ? rPartArea.Width : int.MaxValue, int.MaxValue);
			Size s = TextRenderer.MeasureText(g, m_Text.Length == 0 ? " " : m_Text, font, proposed, Flags(pr));
			if (m_Text.Length == 0) s.Width = 0;
			return s;
		}
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea) {
			if (strat.reason == StrategyReasonEnum.Paint) {
				Font font = Font ?? pr.DefaultFont ?? Control.DefaultFont;
				if (pr.UnderlineHot && PartOwner != null && PartOwner.GetHot() && PartOwner.GetShowUnderline())
					font = new Font(font, font.Style | FontStyle.Underline);
				TextRenderer.DrawText(strat.g, m_Text, font, rPartArea, pr.ForeColor.IsEmpty ? SystemColors.WindowText : pr.ForeColor, Flags(pr));
				return false;
			}
			return ClickRoutine(strat, pr, rPartArea);
		}
	}

	public class ImagePartClass : GenericPartClass {
		private Image m_Image;
		public ImagePartClass() { }
		public ImagePartClass(Image image) { m_Image = image; }
		public Image Image {
			get { return m_Image; }
			set { if (m_Image == value) return; m_Image = value; OnContentChanged(true); }
		}
		protected internal override GenericPartClass Copy() {
			ImagePartClass p = new ImagePartClass(m_Image);
			CopyPart(this, p);
			return p;
		}
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc) {
			return m_Image == null ? Size.Empty : m_Image.Size;
		}
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea) {
			if (strat.reason == StrategyReasonEnum.Paint) {
				if (m_Image != null) strat.g.DrawImage(m_Image, rPartArea.Location);
				return false;
			}
			return ClickRoutine(strat, pr, rPartArea);
		}
	}

	/// <summary>A check box part; a click toggles it.</summary>
	public class CheckBoxPartClass : GenericPartClass {
		private bool m_fChecked;
		public CheckBoxPartClass() { }
		public CheckBoxPartClass(bool check) { m_fChecked = check; }
		public bool Checked {
			get { return m_fChecked; }
			set { if (m_fChecked == value) return; m_fChecked = value; OnContentChanged(false); }
		}
		protected internal override GenericPartClass Copy() {
			CheckBoxPartClass p = new CheckBoxPartClass(m_fChecked);
			CopyPart(this, p);
			return p;
		}
		public override bool ClickAction(AlnonixUserControl owner, StrategyReasonEnum reason) {
			Checked = !Checked;
			return false;
		}
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc) { return new Size(13, 13); }
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea) {
			if (strat.reason == StrategyReasonEnum.Paint) {
				ControlPaint.DrawCheckBox(strat.g, new Rectangle(rPartArea.Location, new Size(13, 13)), (m_fChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				return false;
			}
			return ClickRoutine(strat, pr, rPartArea);
		}
	}

	/// <summary>A radio button part; the owning control clears the others of its cell on a click.</summary>
	public class RadioButtonPartClass : GenericPartClass {
		private bool m_fChecked;
		public RadioButtonPartClass() { }
		public RadioButtonPartClass(bool check) { m_fChecked = check; }
		public bool Checked {
			get { return m_fChecked; }
			set { if (m_fChecked == value) return; m_fChecked = value; OnContentChanged(false); }
		}
		protected internal override GenericPartClass Copy() {
			RadioButtonPartClass p = new RadioButtonPartClass(m_fChecked);
			CopyPart(this, p);
			return p;
		}
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc) { return new Size(13, 13); }
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea) {
			if (strat.reason == StrategyReasonEnum.Paint) {
				ControlPaint.DrawRadioButton(strat.g, new Rectangle(rPartArea.Location, new Size(13, 13)), (m_fChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				return false;
			}
			return ClickRoutine(strat, pr, rPartArea);
		}
	}

	/// <summary>The ordered parts of one owner; each added part is told its owner.</summary>
	public class PartsCollectionClass : CollectionBase {
		private IPartOwner m_Owner;
		public PartsCollectionClass(IPartOwner owner) { m_Owner = owner; }
		public GenericPartClass this[int index] { get { return (GenericPartClass)List[index]; } set { List[index] = value; } }
		public int Add(GenericPartClass part) { return List.Add(part); }
		public void Insert(int index, GenericPartClass part) { List.Insert(index, part); }
		protected override void OnInsertComplete(int index, object value) { Adopt(value); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { Adopt(newValue); }
		protected override void OnRemoveComplete(int index, object value) { Changed(); }
		protected override void OnClearComplete() { Changed(); }
		private void Adopt(object value) {
			((GenericPartClass)value).PartOwner = m_Owner;
			Changed();
		}
		private void Changed() { if (m_Owner != null && Count > 0) m_Owner.PartChanged(this[0], true); }
		/// <summary>A copy holding copies of every part, owned by newOwner.</summary>
		public PartsCollectionClass Copy(IPartOwner newOwner) {
			PartsCollectionClass pc = new PartsCollectionClass(newOwner);
			foreach (GenericPartClass p in List) pc.Add(p.Copy());
			return pc;
		}
	}
}
