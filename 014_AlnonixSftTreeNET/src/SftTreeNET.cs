/*
 * Builds a multi-column tree control out of child controls: left and right item panes for the
 * body, headers and footers, a splitter, one vertical scroll bar and two horizontal ones. The
 * constructor runs with Initializing set to true while it creates these children, the rendering
 * settings, the hidden parent items and the timers, and it forces the window handle to exist. It
 * then names the children, hooks up their scroll bar events, adds them to Controls and fills
 * licensing state kept in static fields shared by every instance. Dispose can save settings, ends
 * any edit in progress and stops and frees the three timers. A size change holds back child
 * repositioning while the base handler runs, then repositions once.
 */
namespace Alnonix.SftTreeNET {
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Drawing.Drawing2D;
	using System.Threading;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Data;
	using System.Windows.Forms;
	using System.Collections;
	using Microsoft.Win32;
	using Alnonix.SftTreeNET.Properties;
	using Alnonix;
	using Alnonix.Controls;


	[
	ToolboxItem(true),
	DefaultProperty("ItemCollection"),
	Designer(typeof(ControlDesigner)),
	LicenseProvider(typeof(Alnonix_SftTree_LicenseProvider)),
	Description("The SftTree class represents the SftTree/NET control, " +
		"a multi-column tree control for Windows Forms.")
	]
	public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl {
		/// <summary>
		/// Created in the constructor with this control and true; the shown code only stores it
		/// here.
		/// </summary>
		IOwnerControlImplementationClass m_IOwnerCtrl;

		#region Fields

		/// <summary>
		/// The five renderers are all built with the same Gadgets object and set up in the
		/// constructor. Cells use MaxLines and underline the hot item. Headers, footers and row
		/// headers draw one line each. The icon part uses a zero gap size.
		/// </summary>
		internal PartsRenderingClass m_CellRendering;
		internal PartsRenderingClass m_IconPartRendering;
		internal PartsRenderingClass m_RowHeaderRendering;
		internal PartsRenderingClass m_HeaderRendering;
		internal PartsRenderingClass m_FooterRendering;

		/// <summary>
		/// Parent items for the body, header and footer rows; each is created with m_fExpanded set
		/// to true and never shown as a row of its own in the shown code.
		/// </summary>
		internal ItemClass m_RootLevelParent;
		internal ItemClass m_HeaderParent;
		internal ItemClass m_FooterParent;

		private Image m_ItemExpandableImage;
		private Image m_ItemExpandedImage;
		private Image m_ItemLeafImage;

		private DimensionsClass m_Dimensions;
		private ButtonsClass m_Buttons;
		private ContentsClass m_Contents;
		private RowHeadersClass m_RowHeaders;
		private SplitterClass m_Splitter;
		private ScrollStyleEnum m_ScrollbarHorizontal;
		private ScrollStyleEnum m_ScrollbarVertical;
		private ColumnsClass m_Columns;
		private HeadersClass m_Headers;
		private FootersClass m_Footers;
		private ItemClass m_TopItem;
		/// <summary>
		/// The left and right horizontal offset and extent are kept apart, one pair per pane, to go
		/// with the two horizontal scroll bars m_sbHorzL and m_sbHorzR.
		/// </summary>
		private int m_HorizontalOffset;
		private int m_HorizontalExtent;
		private int m_HorizontalOffsetRight;
		private int m_HorizontalExtentRight;
		private SelectableAreaEnum m_SelectableArea;
		private SelectionStyleEnum m_SelectionStyle;
		private object m_FlybyObject;
		private ItemClass m_SelAnchorItem;
		private CellClass m_SelAnchorCell;
		private object m_LastRangeStart;
		private object m_LastRangeEnd;
		private object m_FocusObject;
		private object m_DropTarget;
		private AutoScrollDirectionEnum m_AutoScrollDirection;
		private int m_MaxLevel;
		private ToolTipClass m_ToolTip;
		private ToolTipClass m_ScrollTip;
		private bool m_GridLinesRaw;
		private LinesPenStyleEnum m_GridLinesPen;
		private LinesPenStyleEnum m_TreeLinesPen;
		private HierarchyColorStyleEnum m_HierarchyColorStyle;

		/// <summary>
		/// Read from SystemColors once, when the type is first initialized; the per-instance button
		/// colors further down start from these values.
		/// </summary>
		private static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
		private static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
		private static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
		private static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;
		private static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;

		private LinearGradientMode m_LinearGradientMode;
		private SortIndicatorPositionEnum m_SortIndicatorPosition;
		private bool m_fAutoExpandHover;
		private bool m_fAutoExpandDragDrop;
		private int m_CharSearchDisplayColumn;
		private bool m_fResizingInEffect;
		/// <summary>
		/// A nesting counter, not a flag: OnSizeChanged raises it before calling the base handler
		/// and lowers it afterward, so nested raises and lowers stay balanced.
		/// </summary>
		private int m_fSuppressReposition;

		/// <summary>
		/// Each region has a left and a right ItemsControlClass; the constructor sets each one's
		/// Partner to the other one of its pair.
		/// </summary>
		internal ItemsControlClass m_HeaderLeft;
		internal ItemsControlClass m_HeaderRight;
		internal ItemsControlClass m_FooterLeft;
		internal ItemsControlClass m_FooterRight;
		internal ItemsControlClass m_CoreLeft;
		internal ItemsControlClass m_CoreRight;
		private SplitterControlClass m_SplitterControl;
		internal Alnonix.Controls.HScrollBar m_sbHorzL;
		internal Alnonix.Controls.HScrollBar m_sbHorzR;
		internal Alnonix.Controls.VScrollBar m_sbVert;

		internal bool m_fOlderThan_2_0_8_0;
		private Point m_DragDropPoint;

		/// <summary>
		/// Static, so all trees in the process share one message filter, which the static
		/// constructor registers once. The edit fields are static too, so only one edit control,
		/// tree and cell can be recorded at any time across all instances.
		/// </summary>
		internal static SftTreeMessageFilter m_MsgFilter = new SftTreeMessageFilter();
		internal static Control m_EditControl = null;
		internal static SftTree m_EditTree = null;
		internal static CellClass m_EditCell = null;
		internal static int m_fDontKillEditControl = 0;

		/// <summary>
		/// Licensing state is static and passed by ref to DetermineLicensingInfo in every
		/// constructor, so the last instance built sets the value all instances read.
		/// </summary>
		private static string m_strLicense = "";
		private static bool m_fValidLicense = false;
		private static bool m_fDemoVersion = false;
		private static bool m_fDemoExpired = false;
		private static DateTime m_DemoDateTime = new DateTime(1900, 1, 1);

		/// <summary>
		/// Each event's subscribers are kept in its own delegate field rather than in a shared
		/// handler list.
		/// </summary>
		private ItemClickEventHandler m_ItemClickHandler;
		private ItemDoubleClickEventHandler m_ItemDoubleClickHandler;
		private ItemReleasedEventHandler m_ItemReleasedHandler;
		private ItemExpandedEventHandler m_ItemExpandedHandler;
		private ItemCollapsedEventHandler m_ItemCollapsedHandler;
		private TopItemChangedEventHandler m_TopItemChangedHandler;
		private HorizontalOffsetChangedEventHandler m_HorizontalOffsetChangedHandler;
		private DragDetectedEventHandler m_DragDetectedHandler;
		private SelectionChangedEventHandler m_SelectionChangedHandler;
		private FocusObjectChangedEventHandler m_FocusObjectChangedHandler;
		private ShowToolTipEventHandler m_ShowToolTipHandler;
		private ShowScrollTipEventHandler m_ShowScrollTipHandler;
		private ColumnResizedEventHandler m_ColumnResizedHandler;
		private HeaderHeightChangedEventHandler m_HeaderHeightChangedHandler;
		private FooterHeightChangedEventHandler m_FooterHeightChangedHandler;
		private CheckBoxEventHandler m_CheckBoxHandler;
		private RadioButtonEventHandler m_RadioButtonHandler;
		private HeaderClickedEventHandler m_HeaderClickedHandler;
		private FooterClickedEventHandler m_FooterClickedHandler;
		private HeaderDoubleClickedEventHandler m_HeaderDoubleClickedHandler;
		private FooterDoubleClickedEventHandler m_FooterDoubleClickedHandler;
		private SplitterOffsetChangedEventHandler m_SplitterOffsetChangedHandler;
		private ColumnReorderedEventHandler m_ColumnReorderedHandler;
		private ItemRemovedEventHandler m_ItemRemovedHandler;
		private MouseEventHandler m_MouseDownHandler;
		private MouseEventHandler m_MouseUpHandler;
		private MouseEventHandler m_MouseMoveHandler;
		private EventHandler m_MouseEnterHandler;
		private EventHandler m_MouseLeaveHandler;
		private EventHandler m_MouseHoverHandler;
		private MouseEventHandler m_MouseWheelHandler;
		private EventHandler m_ClickHandler;
		private EventHandler m_DoubleClickHandler;
		private MouseEventHandler m_MouseClickHandler;
		private MouseEventHandler m_MouseDoubleClickHandler;

		/// <summary>
		/// Timing and partial-string state for character search; m_CharSearchModePartialString
		/// starts empty.
		/// </summary>
		private long m_CharSearchModeTickCount;
		/// <summary>
		/// A counter, so nested suppressions of the selection change event stay balanced.
		/// </summary>
		private int m_fSuppressSelectionChangeEvent;
		private CellBaseClass m_LastToolTipCell;
		private ItemClass m_LastScrollTipItem;

		private EditAllowedEventHandler m_EditAllowedHandler;
		private EditSetupEventHandler m_EditSetupHandler;
		private EditEndedEventHandler m_EditEndedHandler;
		private EditValidateEventHandler m_EditValidateHandler;
		private EditClickOutsideEventHandler m_EditClickOutsideHandler;

		/// <summary>
		/// Values set here are the defaults before any property is assigned; Color.Empty marks a
		/// color that has not been chosen.
		/// </summary>
		internal Size m_ItemImageArea = Size.Empty;
		private ButtonLookEnum m_ButtonLook = ButtonLookEnum.ThemedSystem;
		private bool m_AutoRespond = true;
		private bool m_SmoothScroll = true;
		private bool m_OptimizedRendering = true;
		private SelectionHighlightStyleEnum m_SelectionHighlightStyle = SelectionHighlightStyleEnum.Cells;
		private SelectionOutlineStyleEnum m_SelectionOutlineStyle = SelectionOutlineStyleEnum.UsingOutline;
		private bool m_HighlightIcon = true;
		private ArrayList m_SelectedObjects = new ArrayList();
		private bool m_fAutoScrollLeftPane = true;
		private bool m_fAutoScrollOnceUp = true;
		private int m_AutoScrollInterval = 100;
		private int m_AutoScrollStartInterval = 750;
		private DragStyleEnum m_DragStyle = DragStyleEnum.Detect;
		private int m_MaxLines = 3;
		/// <summary>
		/// Copied into the drag-drop hover timer's Interval in the constructor, so changing this
		/// field later does not affect a timer that has already been set up.
		/// </summary>
		private int m_DragDropHoverPopInterval = 1000;
		private bool m_fFlybyHighlight = true;
		private bool m_fFlybyHighlightUnderline = true;
		private Color m_EmptyAreaBackColor = SystemColors.Window;
		private Color m_BackColor = Color.Empty;
		private Color m_BackColorOdd = Color.Empty;
		private Color m_BackColorSelected = SystemColors.Highlight;
		private Color m_ForeColorSelected = SystemColors.HighlightText;
		private Color m_BackColorSelectedNoFocus = Color.Empty;
		private Color m_ForeColorSelectedNoFocus = Color.Empty;
		private Color m_ForeColor = SystemColors.WindowText;
		private Color m_ForeColorOdd = SystemColors.WindowText;
		private Color m_GrayText = SystemColors.GrayText;
		private Color m_HierarchyAreaColor = SystemColors.Window;
		private Color m_GridHorizontalColor = SystemColors.Control;
		private Color m_GridVerticalColor = SystemColors.Control;
		private GridLinesStyleEnum m_GridLines = GridLinesStyleEnum.Both;
		private Color m_TreeLineColor = SystemColors.ControlDark;
		private TreeLineStyleEnum m_TreeLineStyle = TreeLineStyleEnum.AllLevels;
		private Color m_SelectionOutlineBorder = Color.FromArgb(0, 191, 255);
		private Color m_SelectionInnerBorder = Color.FromArgb(200, 240, 242);
		private Color m_SelectionFill1 = Color.FromArgb(255, 255, 255);
		private Color m_SelectionFill2 = Color.FromArgb(173, 216, 230);
		private Color m_SelectionHoverOutlineBorder = Color.FromArgb(0, 191, 255);
		private Color m_SelectionHoverInnerBorder = Color.FromArgb(228, 243, 243);
		private Color m_SelectionHoverFill1 = Color.FromArgb(255, 255, 255);
		private Color m_SelectionHoverFill2 = Color.FromArgb(131, 197, 218);
		private Color m_HoverOutlineBorder = Color.FromArgb(187, 222, 234);
		private Color m_HoverInnerBorder = Color.FromArgb(228, 243, 243);
		private Color m_HoverFill1 = Color.FromArgb(255, 255, 255);
		private Color m_HoverFill2 = Color.FromArgb(203, 231, 239);
		private Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
		private Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
		private Color m_ButtonLightColor = ButtonLightColorDefault;
		private Color m_ButtonDarkColor = ButtonDarkColorDefault;
		private Color m_ButtonFaceColor = ButtonFaceColorDefault;
		private OrientationEnum m_Orientation = OrientationEnum.Vertical;
		private ShowExpandCollapseButtonsEnum m_ShowExpandCollapseButtons = ShowExpandCollapseButtonsEnum.AllLevels;
		private bool m_fShowFocusRectangle = true;
		private AutoExpandAreaEnum m_AutoExpandArea = AutoExpandAreaEnum.AllColumns;
		private CharSearchModeEnum m_CharSearchMode = CharSearchModeEnum.AllChars;
		private int m_MaxScan = 100;
		private bool m_fHandleReturn = true;
		private int m_PaintingCounter = 1;
		/// <summary>
		/// Each instance owns its three timers; the constructor hooks their Tick events and sets
		/// Tag to this, and Dispose stops and disposes each one.
		/// </summary>
		private Alnonix.Controls.Timer m_AutoScrollTimer = new Alnonix.Controls.Timer();
		private Alnonix.Controls.Timer m_AutoScrollOnceTimer = new Alnonix.Controls.Timer();
		internal Alnonix.Controls.Timer m_DragDropHoverTimer = new Alnonix.Controls.Timer();
		private string m_CharSearchModePartialString = "";

		#endregion

		/// <summary>
		/// Explicit interface member, hidden from the property browser; it goes through the private
		/// OwningControl, which returns this instance.
		/// </summary>
		[
		Browsable(false),
		]
		SftTree IOwningControl.OwningControl {
			get { return OwningControl; }
		}

		private SftTree OwningControl {
			get { return this; }
		}

		#region Core Control Members

		#region Constructor, Destructor

		/// <summary>
		/// Runs once per process, before the first instance is built, so the shared message filter
		/// is registered only once.
		/// </summary>
		static SftTree() {
			Application.AddMessageFilter(m_MsgFilter);
		}

		[Description("Initializes a new instance of the SftTree class.")]
		public SftTree() {
			// Marks construction as in progress until after the handle is created below.
			Initializing = true;

			// Product metadata and help location properties from the base class are set before any
			// child control is built.
			OrderLink = "http://www.vendor.example/TabId/92";

			SupportLink = "http://www.vendor.example/treenet_support.shtml";

			HelpFileName = "ms-help://SftTreeNET20Coll_Combined/SftTreeNet20/SftTreeNet20/";

			ProductIcon = Alnonix.SftTreeNET.Properties.Resources.ProductIcon;

			ProductBitmap = Alnonix.SftTreeNET.Properties.Resources.ProductBitmap;

			LargeProductBitmap = Alnonix.SftTreeNET.Properties.Resources.ProductImageLarge;

			LicensingDLL = "SftTree_NetVer_IX86_U_20.dll";

			LicensingDLL_x64 = "SftTree_NetVer_x64_U_20.dll";

			PathName = "SftTree NET 2.0";

			Name = "SftTree";

			Size = new System.Drawing.Size(300, 200);

			// Must exist before the child controls are created and added below.
			m_IOwnerCtrl = new IOwnerControlImplementationClass(this, true);

			// true builds the left pane and false the right one; the same pattern repeats for
			// headers and footers.
			m_CoreLeft = new ItemsControlClass(this, UsageLocationEnum.items, true);
			m_CoreRight = new ItemsControlClass(this, UsageLocationEnum.items, false);

			m_CoreLeft.Partner = m_CoreRight;
			m_CoreRight.Partner = m_CoreLeft;

			m_SplitterControl = new SplitterControlClass(this);

			m_HeaderLeft = new ItemsControlClass(this, UsageLocationEnum.header, true);
			m_HeaderRight = new ItemsControlClass(this, UsageLocationEnum.header, false);

			m_HeaderLeft.Partner = m_HeaderRight;
			m_HeaderRight.Partner = m_HeaderLeft;

			m_FooterLeft = new ItemsControlClass(this, UsageLocationEnum.footer, true);
			m_FooterRight = new ItemsControlClass(this, UsageLocationEnum.footer, false);

			m_FooterLeft.Partner = m_FooterRight;
			m_FooterRight.Partner = m_FooterLeft;

			m_ToolTip = new ToolTipClass(this, UsageEnum.ToolTip);
			m_ScrollTip = new ToolTipClass(this, UsageEnum.ScrollTip);

			// The scroll bars are created here but only named, hooked to events and added to
			// Controls further down.
			m_sbVert = new Alnonix.Controls.VScrollBar(this);

			m_sbHorzL = new Alnonix.Controls.HScrollBar(this);
			m_sbHorzR = new Alnonix.Controls.HScrollBar(this);

			// The control paints itself and does all of its painting during WM_PAINT, with both
			// double-buffering styles off at this level; Selectable lets it take focus.
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.DoubleBuffer, false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.UserMouse, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);

			// Every renderer gets the same Gadgets instance.
			m_CellRendering = new PartsRenderingClass(this, Gadgets);
			m_IconPartRendering = new PartsRenderingClass(this, Gadgets);
			m_RowHeaderRendering = new PartsRenderingClass(this, Gadgets);
			m_HeaderRendering = new PartsRenderingClass(this, Gadgets);
			m_FooterRendering = new PartsRenderingClass(this, Gadgets);

			m_Buttons = new ButtonsClass(this);
			m_Contents = new ContentsClass(this);
			m_Dimensions = new DimensionsClass(this);
			m_Splitter = new SplitterClass(this);
			m_Headers = new HeadersClass(this);
			m_Footers = new FootersClass(this);
			m_Columns = new ColumnsClass(this);

			m_RowHeaders = new RowHeadersClass(this);

			// The body root is created expanded, so its direct children are the top-level rows.
			m_RootLevelParent = new ItemClass(this, UsageLocationEnum.items);
			m_RootLevelParent.m_fExpanded = true;

			m_HeaderParent = new ItemClass(this, UsageLocationEnum.header);
			m_HeaderParent.m_fExpanded = true;
			// Update runs only after m_HeaderParent has been assigned on the line above; the same
			// order holds for the footers.
			m_Headers.Update();

			m_FooterParent = new ItemClass(this, UsageLocationEnum.footer);
			m_FooterParent.m_fExpanded = true;
			m_Footers.Update();

			// Every renderer takes the control's Font as it is at construction time.
			m_CellRendering.DefaultFont = Font;
			m_CellRendering.MaxLines = MaxLines;
			m_CellRendering.UnderlineHot = true;
			m_CellRendering.VAlign = VAlignmentEnum.Center;
			m_CellRendering.HAlign = HAlignmentEnum.Left;

			m_HeaderRendering.DefaultFont = Font;
			m_HeaderRendering.MaxLines = 1;
			m_HeaderRendering.UnderlineHot = false;
			m_HeaderRendering.VAlign = VAlignmentEnum.Center;
			m_HeaderRendering.HAlign = HAlignmentEnum.Left;

			m_FooterRendering.DefaultFont = Font;
			m_FooterRendering.MaxLines = 1;
			m_FooterRendering.UnderlineHot = false;
			m_FooterRendering.VAlign = VAlignmentEnum.Center;
			m_FooterRendering.HAlign = HAlignmentEnum.Left;

			m_IconPartRendering.DefaultFont = Font;
			m_IconPartRendering.DefaultGapSize = new Size(0, 0);
			m_IconPartRendering.VAlign = VAlignmentEnum.Center;
			m_IconPartRendering.HAlign = HAlignmentEnum.Left;

			m_RowHeaderRendering.DefaultFont = Font;
			m_RowHeaderRendering.MaxLines = 1;
			m_RowHeaderRendering.UnderlineHot = true;
			m_RowHeaderRendering.VAlign = VAlignmentEnum.Center;
			m_RowHeaderRendering.HAlign = HAlignmentEnum.Left;

			// Each timer handler is hooked up here, and Tag points back to this instance.
			m_AutoScrollTimer.Tick += new EventHandler(AutoScrollTimerEventProcessor);
			m_AutoScrollTimer.Tag = this;

			m_AutoScrollOnceTimer.Tick += new EventHandler(AutoScrollOnceTimerEventProcessor);
			m_AutoScrollOnceTimer.Tag = this;

			m_DragDropHoverTimer.Tick += new EventHandler(DragDropHoverTimerEventProcessor);
			m_DragDropHoverTimer.Tag = this;
			// Takes the 1000 default from m_DragDropHoverPopInterval.
			m_DragDropHoverTimer.Interval = m_DragDropHoverPopInterval;

			// The colors are passed to static methods on CellClass rather than to an instance.
			CellClass.SetGridLineColorHorizontal(m_GridHorizontalColor);
			CellClass.SetGridLineColorVertical(m_GridVerticalColor);
			CellClass.SetTreeLineColor(m_TreeLineColor);

			// Any button property change invalidates the control; the direct call with an empty
			// property name applies the same invalidation once at startup.
			m_Buttons.PropertyChanged += new PropertyChangedEventHandler(Buttons_PropertyChanged);
			Buttons_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(""));

			// The first column draws the hierarchy by default.
			Columns[0].ShowHierarchy = true;

			InitializeComponent();
			
			// Reading Handle forces the window handle to be created while Initializing is still
			// true; the value itself is not used.
			IntPtr h = Handle;

			Initializing = false;

			// Replaces the "SftTree" name set earlier with ProductName, now that initialization
			// has finished.
			Name = ProductName;
			Text = ProductName;

			ComponentSettings = new Settings(this);

			// Every child gets a fixed name and TabIndex 0.
			m_CoreLeft.Name = "sftTreeItemsLeft";
			m_CoreLeft.TabIndex = 0;
			m_CoreLeft.Text = "sftTreeItemsLeft";

			m_CoreRight.Name = "sftTreeItemsRight";
			m_CoreRight.TabIndex = 0;
			m_CoreRight.Text = "sftTreeItemsRight";

			m_HeaderLeft.Name = "sftTreeHeaderLeft";
			m_HeaderLeft.TabIndex = 0;
			m_HeaderLeft.Text = "sftTreeHeaderLeft";

			m_HeaderRight.Name = "sftTreeHeaderRight";
			m_HeaderRight.TabIndex = 0;
			m_HeaderRight.Text = "sftTreeHeaderRight";

			m_FooterLeft.Name = "sftTreeFooterLeft";
			m_FooterLeft.TabIndex = 0;
			m_FooterLeft.Text = "sftTreeFooterLeft";

			m_FooterRight.Name = "sftTreeFooterRight";
			m_FooterRight.TabIndex = 0;
			m_FooterRight.Text = "sftTreeFooterRight";

			SplitterControl.Name = "sftTreeSplitter";
			SplitterControl.TabIndex = 0;
			SplitterControl.Text = "sftTreeSplitter";

			m_sbVert.Name = "sftTreeVScroll";
			m_sbVert.TabIndex = 0;
			m_sbVert.Text = "sftTreeVScroll";

			m_sbHorzL.Name = "sftTreeHScrollL";
			m_sbHorzL.TabIndex = 0;
			m_sbHorzL.Text = "sftTreeHScrollL";

			m_sbHorzR.Name = "sftTreeHScrollR";
			m_sbHorzR.TabIndex = 0;
			m_sbHorzR.Text = "sftTreeHScrollR";

			// Each scroll bar forwards scroll, mouse and preview-key events to handlers of its
			// own.
			m_sbVert.Scroll += new ScrollEventHandler(sbVert_Scroll);
			m_sbVert.MouseMove += new MouseEventHandler(sbVert_MouseMove);
			m_sbVert.MouseWheel += new MouseEventHandler(sbVert_MouseWheel);
			m_sbVert.MouseEnter += new EventHandler(sbVert_MouseEnter);
			m_sbVert.MouseLeave += new EventHandler(sbVert_MouseLeave);
			m_sbVert.MouseHover += new EventHandler(sbVert_MouseHover);
			m_sbVert.PreviewKeyDown += new PreviewKeyDownEventHandler(sbVert_PreviewKeyDown);

			m_sbHorzL.Scroll += new ScrollEventHandler(sbHorzL_Scroll);
			m_sbHorzL.MouseMove += new MouseEventHandler(sbHorzL_MouseMove);
			m_sbHorzL.MouseWheel += new MouseEventHandler(sbHorzL_MouseWheel);
			m_sbHorzL.MouseEnter += new EventHandler(sbHorzL_MouseEnter);
			m_sbHorzL.MouseLeave += new EventHandler(sbHorzL_MouseLeave);
			m_sbHorzL.MouseHover += new EventHandler(sbHorzL_MouseHover);
			m_sbHorzL.PreviewKeyDown += new PreviewKeyDownEventHandler(sbHorzL_PreviewKeyDown);

			m_sbHorzR.Scroll += new ScrollEventHandler(sbHorzR_Scroll);
			m_sbHorzR.MouseMove += new MouseEventHandler(sbHorzR_MouseMove);
			m_sbHorzR.MouseWheel += new MouseEventHandler(sbHorzR_MouseWheel);
			m_sbHorzR.MouseEnter += new EventHandler(sbHorzR_MouseEnter);
			m_sbHorzR.MouseLeave += new EventHandler(sbHorzR_MouseLeave);
			m_sbHorzR.MouseHover += new EventHandler(sbHorzR_MouseHover);
			m_sbHorzR.PreviewKeyDown += new PreviewKeyDownEventHandler(sbHorzR_PreviewKeyDown);

			// Layout is suspended while the ten children are added; ResumeLayout(false) resumes it
			// without forcing an immediate layout pass.
			SuspendLayout();
			Controls.Add(SplitterControl);
			Controls.Add(m_CoreLeft);
			Controls.Add(m_CoreRight);
			Controls.Add(m_HeaderLeft);
			Controls.Add(m_HeaderRight);
			Controls.Add(m_FooterLeft);
			Controls.Add(m_FooterRight);
			Controls.Add(m_sbHorzL);
			Controls.Add(m_sbHorzR);
			Controls.Add(m_sbVert);
			ResumeLayout(false);

			// Writes the shared static licensing fields through ref parameters.
			DetermineLicensingInfo(ref m_strLicense,
				ref m_fValidLicense,
				ref m_fDemoVersion,
				ref m_fDemoExpired,
				ref m_DemoDateTime);

#pragma warning disable CS0612
			m_License = (AlnonixLicense)LicenseManager.Validate(typeof(SftTree), this);
#pragma warning restore CS0612
		}

		/// <summary>
		/// The finalizer has an empty body.
		/// </summary>
		[Description("Releases unmanaged resources and performs other cleanup operations before the SftTree instance is reclaimed by garbage collection.")]
		~SftTree() {
		}

		[Description("Cleans up any resources being used.")]
		protected override void Dispose(bool disposing) {
			// Settings are saved before any cleanup, and only on an explicit dispose with
			// SaveSettings true.
			if (disposing && SaveSettings) {
				SaveComponentSettings();
			}

			if (disposing) {
				// Any edit in progress is ended before the timers are stopped.
				EndEdit(false, false);
				m_AutoScrollTimer.Stop();
				m_AutoScrollTimer.Dispose();
				m_AutoScrollOnceTimer.Stop();
				m_AutoScrollOnceTimer.Dispose();
				m_DragDropHoverTimer.Stop();
				m_DragDropHoverTimer.Dispose();
			}

			// The base class disposes the child controls and the handle.
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Ignores which property changed and always invalidates.
		/// </summary>
		private void Buttons_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			MarkInvalidOutsideIn();
		}

		#region Inherited Properties, Methods

		/// <summary>
		/// Empty; the constructor still calls it, between the setup work and the handle creation.
		/// </summary>
		private void InitializeComponent() {}

		#region License Number

		[
		Category("Product"),
		Description("The product's license number.")
		]
		public override string License {
			// Read-only; returns the static string, which is empty until a constructor has run
			// DetermineLicensingInfo.
			get { return m_strLicense; }
		}

		#endregion

		#region Demo Version

		internal override bool DemoVersion {
			get { return m_fDemoVersion; }
		}

		#endregion

		#region Expired Demo

		internal override bool DemoExpired {
			get { return m_fDemoExpired; }
		}

		#endregion

		#region Build Date

		internal override DateTime DemoDateTime {
			get { return m_DemoDateTime; }
		}

		#endregion

		#region Run Mode

		/// <summary>
		/// Static, so one run mode is shared by every instance.
		/// </summary>
		private static ControlRunModeEnum m_fRunMode = ControlRunModeEnum.Unknown;

		internal override ControlRunModeEnum RunMode {
			get { return m_fRunMode; }
			// Can be set only once: while the value is Unknown the first assignment is stored, and
			// every later assignment is ignored.
			set { if (m_fRunMode == ControlRunModeEnum.Unknown) m_fRunMode = value; }
		}

		#endregion

		#region OnSizeChanged

		/// <summary>
		/// The counter is raised during the base handler so that repositioning asked for while it
		/// runs is held back; RepositionChildWindows is then called once after the counter is
		/// lowered. The null check covers calls made before the columns object exists. When the
		/// last column is open-ended, the layout is invalidated with true, since that column's
		/// width depends on the control's size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			m_fSuppressReposition++;
			if (Columns != null && Columns.LastOpenended)
				MarkInvalidOutsideIn(true);
			base.OnSizeChanged(e);
			m_fSuppressReposition--;

			RepositionChildWindows();
		}

		#endregion

		#endregion

		#endregion
	}
}
