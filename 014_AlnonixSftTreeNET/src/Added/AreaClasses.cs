// The tree's header and footer areas, dimensions and expand/collapse buttons, written from the
// members the tree reads (their property grids and designers are absent).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>Settings shared by the header and the footer area.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class HeaderFooterClass : IOwningControl {
		private SftTree m_OwningControl;
		private UsageLocationEnum m_Usage;
		private bool m_fVisible = true;

		internal HeaderFooterClass(SftTree owningControl, UsageLocationEnum usage) {
			m_OwningControl = owningControl;
			m_Usage = usage;
		}
		[Browsable(false)] public SftTree OwningControl { get { return m_OwningControl; } }

		/// <summary>Shows the area when it has rows.</summary>
		[DefaultValue(true), SavePropsAttribute()]
		public bool Visible { get { return m_fVisible; } set { m_fVisible = value; Update(); } }
		[DefaultValue(ButtonBehaviorEnum.BounceBack), SavePropsAttribute()] public ButtonBehaviorEnum Behavior { get; set; }
		[DefaultValue(true), SavePropsAttribute()] public bool Reorderable { get; set; } = true;
		[DefaultValue(true), SavePropsAttribute()] public bool ShowToolTips { get; set; } = true;
		[DefaultValue(true), SavePropsAttribute()] public bool FlybyHighlight { get; set; } = true;
		[DefaultValue(BackgroundAppearanceEnum.ButtonRaised), SavePropsAttribute()] public BackgroundAppearanceEnum AppearanceDefault { get; set; } = BackgroundAppearanceEnum.ButtonRaised;
		[DefaultValue(OrientationEnum.LeftToRight), SavePropsAttribute()] public OrientationEnum OrientationDefault { get; set; }
		[DefaultValue(SortIndicatorPositionEnum.Default), SavePropsAttribute()] public SortIndicatorPositionEnum SortIndicatorPositionDefault { get; set; }
		[DefaultValue(false), SavePropsAttribute()] public bool MergeWithNextDefault { get; set; }
		[DefaultValue(false), SavePropsAttribute()] public bool MergeWithLowerDefault { get; set; }
		[DefaultValue(true), SavePropsAttribute()] public bool AllowMergeFromPreviousDefault { get; set; } = true;
		[DefaultValue(true), SavePropsAttribute()] public bool AllowMergeFromUpperDefault { get; set; } = true;
		[SavePropsAttribute()] public Color ForeColor { get; set; } = SystemColors.ControlText;
		[SavePropsAttribute()] public Color ForeColorSelected { get; set; } = SystemColors.ControlText;
		[SavePropsAttribute()] public Color GrayText { get; set; } = SystemColors.GrayText;

		/// <summary>Row and column of the last click in this area, and its cell.</summary>
		[Browsable(false)] public int ClickedRow { get; set; } = -1;
		[Browsable(false)] public int ClickedColumn { get; set; } = -1;
		[Browsable(false)] public CellClass LastClicked { get; set; }
		/// <summary>The cell shown pressed.</summary>
		[Browsable(false)] public CellClass Pressed { get; set; }

		public void ClearSelections() {
			if (Pressed == null) return;
			CellClass c = Pressed;
			Pressed = null;
			c.MarkInvalidInsideOut(false);
		}

		private ItemClass Parent { get { return m_Usage == UsageLocationEnum.header ? m_OwningControl.m_HeaderParent : m_OwningControl.m_FooterParent; } }

		/// <summary>Shows both panes of the area when it is visible and has rows, and lays the control out again.</summary>
		public void Update() {
			ItemClass parent = Parent;
			if (parent == null) return;
			bool show = m_fVisible && parent.HasChildren && parent.Children.Count > 0;
			ItemsControlClass left = m_Usage == UsageLocationEnum.header ? m_OwningControl.m_HeaderLeft : m_OwningControl.m_FooterLeft;
			ItemsControlClass right = m_Usage == UsageLocationEnum.header ? m_OwningControl.m_HeaderRight : m_OwningControl.m_FooterRight;
			if (left == null || right == null) return;
			left.Visible = show;
			right.Visible = show;
			if (!m_OwningControl.Initializing) {
				left.MarkInvalidOutsideIn(true);
				m_OwningControl.RepositionChildWindows();
			}
		}
		public override string ToString() { return ""; }
	}

	[Description("The settings of the header area.")]
	public class HeadersClass : HeaderFooterClass {
		internal HeadersClass(SftTree owningControl) : base(owningControl, UsageLocationEnum.header) { }
	}

	[Description("The settings of the footer area.")]
	public class FootersClass : HeaderFooterClass {
		internal FootersClass(SftTree owningControl) : base(owningControl, UsageLocationEnum.footer) { }
	}

	/// <summary>Gaps and sizes of the tree's layout, in pixels.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DimensionsClass {
		private SftTree m_OwningControl;
		internal DimensionsClass(SftTree owningControl) { m_OwningControl = owningControl; }
		[DefaultValue(2), SavePropsAttribute()] public int AboveIconPart { get; set; } = 2;
		[DefaultValue(2), SavePropsAttribute()] public int BelowIconPart { get; set; } = 2;
		[DefaultValue(2), SavePropsAttribute()] public int BeforeIconPart { get; set; } = 2;
		[DefaultValue(2), SavePropsAttribute()] public int AfterIconPart { get; set; } = 2;
		[DefaultValue(16), SavePropsAttribute()] public int AutoHScrollMargin { get; set; } = 16;
		[DefaultValue(16), SavePropsAttribute()] public int AutoVScrollMargin { get; set; } = 16;
		[DefaultValue(0), SavePropsAttribute()] public int ItemMinHeight { get; set; }
		[DefaultValue(0), SavePropsAttribute()] public int ItemMaxHeight { get; set; }
		[DefaultValue(19), SavePropsAttribute()] public int LevelIndent { get; set; } = 19;
		[DefaultValue(3), SavePropsAttribute()] public int MinimumAroundButton { get; set; } = 3;
		[DefaultValue(3), SavePropsAttribute()] public int ResizeMargin { get; set; } = 3;
		[SavePropsAttribute()] public Size TightOutlineGap { get; set; } = new Size(1, 1);
		public override string ToString() { return ""; }
	}

	/// <summary>The expand/collapse buttons: their size and optional images per state.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ButtonsClass : INotifyPropertyChanged {
		private SftTree m_OwningControl;
		private Image m_Expand, m_Collapse;
		internal ButtonsClass(SftTree owningControl) { m_OwningControl = owningControl; }
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string name) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name)); }

		/// <summary>The image shown on a collapsed item's button; none draws the standard button.</summary>
		[DefaultValue(null)] public Image ExpandImage { get { return m_Expand; } set { m_Expand = value; NotifyPropertyChanged("ExpandImage"); } }
		[DefaultValue(null)] public Image CollapseImage { get { return m_Collapse; } set { m_Collapse = value; NotifyPropertyChanged("CollapseImage"); } }

		public Size GetSize(ButtonLookEnum look) {
			Image img = m_Expand ?? m_Collapse;
			return img != null ? img.Size : new Size(9, 9);
		}
		public Image GetImage(ButtonLookEnum look, ButtonStatusEnum status, bool fCollapsed) {
			return fCollapsed ? m_Expand : m_Collapse;
		}
		public ImageAttributes GetImageAttributes(ButtonLookEnum look) {
			ImageAttributes a = new ImageAttributes();
			a.SetColorKey(Color.Magenta, Color.Magenta);
			return a;
		}
		public override string ToString() { return ""; }
	}
}
