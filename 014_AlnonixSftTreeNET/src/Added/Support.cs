// The tree's splitter window, design-time helpers (type converters, property editor), resources,
// settings and licence provider, written from the code that names them.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>The bar between the left and the right pane; dragging it moves Splitter.Offset.</summary>
	[ToolboxItem(false)]
	internal class SplitterControlClass : Control {
		private SftTree m_OwningControl;
		private int m_DragStart = -1, m_OffsetStart;
		internal SplitterControlClass(SftTree owningControl) {
			m_OwningControl = owningControl;
			SetStyle(ControlStyles.Selectable, false);
			Cursor = Cursors.VSplit;
		}
		protected override void OnPaint(PaintEventArgs e) {
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Raised);
		}
		/// <summary>The splitter takes mouse events that fall on it.</summary>
		internal bool StrategyRoutine(StrategyClass strat) {
			return strat.IsMouseEvent && Visible && ClientRectangle.Contains(strat.pt);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			if (e.Button != MouseButtons.Left) return;
			m_DragStart = PointToScreen(e.Location).X;
			m_OffsetStart = m_OwningControl.Splitter.Offset;
			Capture = true;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			if (m_DragStart < 0) return;
			m_OwningControl.Splitter.Offset = Math.Max(0, m_OffsetStart + PointToScreen(e.Location).X - m_DragStart);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			m_DragStart = -1;
			Capture = false;
		}
	}

	internal class ColumnsClassConverter : ExpandableObjectConverter { }
	internal class LeftPaneConverter : ExpandableObjectConverter { }
	internal class RightPaneConverter : ExpandableObjectConverter { }
	internal class SplitterClassConverter : ExpandableObjectConverter { }

	/// <summary>Edits an object's properties in a property grid in a modal window.</summary>
	internal class PropertyEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			using (Form f = new Form { Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.Name : "", Size = new Size(400, 500) }) {
				f.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = value });
				f.ShowDialog();
			}
			return value;
		}
	}

	/// <summary>
	/// The tree's licence provider. The licensing library it reads is absent, so it grants no licence:
	/// LicenseManager.Validate then refuses every SftTree.
	/// </summary>
	internal class Alnonix_SftTree_LicenseProvider : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			return null;
		}
	}
}

namespace Alnonix.SftTreeNET.Properties
{
	/// <summary>The product images: blank placeholders of the usual sizes.</summary>
	internal static class Resources {
		internal static Icon ProductIcon { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }
		internal static Bitmap ProductBitmap { get { return new Bitmap(16, 16); } }
		internal static Bitmap ProductImageLarge { get { return new Bitmap(32, 32); } }
	}

	/// <summary>The tree's per-component user settings.</summary>
	internal sealed class Settings : ApplicationSettingsBase {
		/// <summary>Keyed by the component's site name, so each sited tree keeps its own settings.</summary>
		public Settings(IComponent owner) : base(owner == null || owner.Site == null ? "" : owner.Site.Name) { }
	}
}
