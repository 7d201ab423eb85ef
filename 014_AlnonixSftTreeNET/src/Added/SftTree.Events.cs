// The tree's public events. The code raises them through short backing names and declares
// m_*Handler fields; each short name here reads and writes the declared field.
using System.ComponentModel;

namespace Alnonix.SftTreeNET
{
	public partial class SftTree
	{
		private ItemClickEventHandler a { get { return m_ItemClickHandler; } set { m_ItemClickHandler = value; } }
		[Description("Occurs when an item, cell or part is clicked.")] public event ItemClickEventHandler ItemClick { add { m_ItemClickHandler += value; } remove { m_ItemClickHandler -= value; } }
		private ItemDoubleClickEventHandler b { get { return m_ItemDoubleClickHandler; } set { m_ItemDoubleClickHandler = value; } }
		[Description("Occurs when an item, cell or part is double-clicked.")] public event ItemDoubleClickEventHandler ItemDoubleClick { add { m_ItemDoubleClickHandler += value; } remove { m_ItemDoubleClickHandler -= value; } }
		private ItemReleasedEventHandler d { get { return m_ItemReleasedHandler; } set { m_ItemReleasedHandler = value; } }
		[Description("Occurs when the mouse button is released over an item.")] public event ItemReleasedEventHandler ItemReleased { add { m_ItemReleasedHandler += value; } remove { m_ItemReleasedHandler -= value; } }
		private ItemExpandedEventHandler f { get { return m_ItemExpandedHandler; } set { m_ItemExpandedHandler = value; } }
		[Description("Occurs when an item is expanded.")] public event ItemExpandedEventHandler ItemExpanded { add { m_ItemExpandedHandler += value; } remove { m_ItemExpandedHandler -= value; } }
		private ItemCollapsedEventHandler h { get { return m_ItemCollapsedHandler; } set { m_ItemCollapsedHandler = value; } }
		[Description("Occurs when an item is collapsed.")] public event ItemCollapsedEventHandler ItemCollapsed { add { m_ItemCollapsedHandler += value; } remove { m_ItemCollapsedHandler -= value; } }
		private TopItemChangedEventHandler i { get { return m_TopItemChangedHandler; } set { m_TopItemChangedHandler = value; } }
		[Description("Occurs when the top item changes.")] public event TopItemChangedEventHandler TopItemChanged { add { m_TopItemChangedHandler += value; } remove { m_TopItemChangedHandler -= value; } }
		private HorizontalOffsetChangedEventHandler j { get { return m_HorizontalOffsetChangedHandler; } set { m_HorizontalOffsetChangedHandler = value; } }
		[Description("Occurs when the horizontal offset changes.")] public event HorizontalOffsetChangedEventHandler HorizontalOffsetChanged { add { m_HorizontalOffsetChangedHandler += value; } remove { m_HorizontalOffsetChangedHandler -= value; } }
		private DragDetectedEventHandler k { get { return m_DragDetectedHandler; } set { m_DragDetectedHandler = value; } }
		[Description("Occurs when a drag operation is detected.")] public event DragDetectedEventHandler DragDetected { add { m_DragDetectedHandler += value; } remove { m_DragDetectedHandler -= value; } }
		private ColumnResizedEventHandler r { get { return m_ColumnResizedHandler; } set { m_ColumnResizedHandler = value; } }
		[Description("Occurs when a column is resized.")] public event ColumnResizedEventHandler ColumnResized { add { m_ColumnResizedHandler += value; } remove { m_ColumnResizedHandler -= value; } }
		private ColumnReorderedEventHandler ae { get { return m_ColumnReorderedHandler; } set { m_ColumnReorderedHandler = value; } }
		[Description("Occurs when a column is moved to another position.")] public event ColumnReorderedEventHandler ColumnReordered { add { m_ColumnReorderedHandler += value; } remove { m_ColumnReorderedHandler -= value; } }
		private CheckBoxEventHandler v { get { return m_CheckBoxHandler; } set { m_CheckBoxHandler = value; } }
		[Description("Occurs when a check box part is clicked.")] public event CheckBoxEventHandler CheckBoxClicked { add { m_CheckBoxHandler += value; } remove { m_CheckBoxHandler -= value; } }
		private RadioButtonEventHandler w { get { return m_RadioButtonHandler; } set { m_RadioButtonHandler = value; } }
		[Description("Occurs when a radio button part is clicked.")] public event RadioButtonEventHandler RadioButtonClicked { add { m_RadioButtonHandler += value; } remove { m_RadioButtonHandler -= value; } }
		private HeaderClickedEventHandler z { get { return m_HeaderClickedHandler; } set { m_HeaderClickedHandler = value; } }
		[Description("Occurs when a column header is clicked.")] public event HeaderClickedEventHandler HeaderClicked { add { m_HeaderClickedHandler += value; } remove { m_HeaderClickedHandler -= value; } }
		private FooterClickedEventHandler aa { get { return m_FooterClickedHandler; } set { m_FooterClickedHandler = value; } }
		[Description("Occurs when a column footer is clicked.")] public event FooterClickedEventHandler FooterClicked { add { m_FooterClickedHandler += value; } remove { m_FooterClickedHandler -= value; } }
		private HeaderDoubleClickedEventHandler ab { get { return m_HeaderDoubleClickedHandler; } set { m_HeaderDoubleClickedHandler = value; } }
		[Description("Occurs when a column header is double-clicked.")] public event HeaderDoubleClickedEventHandler HeaderDoubleClicked { add { m_HeaderDoubleClickedHandler += value; } remove { m_HeaderDoubleClickedHandler -= value; } }
		private FooterDoubleClickedEventHandler ac { get { return m_FooterDoubleClickedHandler; } set { m_FooterDoubleClickedHandler = value; } }
		[Description("Occurs when a column footer is double-clicked.")] public event FooterDoubleClickedEventHandler FooterDoubleClicked { add { m_FooterDoubleClickedHandler += value; } remove { m_FooterDoubleClickedHandler -= value; } }
		private SplitterOffsetChangedEventHandler ad { get { return m_SplitterOffsetChangedHandler; } set { m_SplitterOffsetChangedHandler = value; } }
		[Description("Occurs when the splitter moves.")] public event SplitterOffsetChangedEventHandler SplitterOffsetChanged { add { m_SplitterOffsetChangedHandler += value; } remove { m_SplitterOffsetChangedHandler -= value; } }
		private ItemRemovedEventHandler af { get { return m_ItemRemovedHandler; } set { m_ItemRemovedHandler = value; } }
		[Description("Occurs when an item is removed.")] public event ItemRemovedEventHandler ItemRemoved { add { m_ItemRemovedHandler += value; } remove { m_ItemRemovedHandler -= value; } }
		private SelectionChangedEventHandler l { get { return m_SelectionChangedHandler; } set { m_SelectionChangedHandler = value; } }
		[Description("Occurs when the selection changes.")] public event SelectionChangedEventHandler SelectionChanged { add { m_SelectionChangedHandler += value; } remove { m_SelectionChangedHandler -= value; } }
		private FocusObjectChangedEventHandler n { get { return m_FocusObjectChangedHandler; } set { m_FocusObjectChangedHandler = value; } }
		[Description("Occurs when the focus object changes.")] public event FocusObjectChangedEventHandler FocusObjectChanged { add { m_FocusObjectChangedHandler += value; } remove { m_FocusObjectChangedHandler -= value; } }
		private HeaderHeightChangedEventHandler t { get { return m_HeaderHeightChangedHandler; } set { m_HeaderHeightChangedHandler = value; } }
		[Description("Occurs when the header height changes.")] public event HeaderHeightChangedEventHandler HeaderHeightChanged { add { m_HeaderHeightChangedHandler += value; } remove { m_HeaderHeightChangedHandler -= value; } }
		private FooterHeightChangedEventHandler u { get { return m_FooterHeightChangedHandler; } set { m_FooterHeightChangedHandler = value; } }
		[Description("Occurs when the footer height changes.")] public event FooterHeightChangedEventHandler FooterHeightChanged { add { m_FooterHeightChangedHandler += value; } remove { m_FooterHeightChangedHandler -= value; } }
		private ShowToolTipEventHandler p { get { return m_ShowToolTipHandler; } set { m_ShowToolTipHandler = value; } }
		[Description("Occurs when a tooltip is about to be shown.")] public event ShowToolTipEventHandler ShowToolTip { add { m_ShowToolTipHandler += value; } remove { m_ShowToolTipHandler -= value; } }
		private ShowScrollTipEventHandler q { get { return m_ShowScrollTipHandler; } set { m_ShowScrollTipHandler = value; } }
		[Description("Occurs when a scroll tip is about to be shown.")] public event ShowScrollTipEventHandler ShowScrollTip { add { m_ShowScrollTipHandler += value; } remove { m_ShowScrollTipHandler -= value; } }
		private EditAllowedEventHandler ar { get { return m_EditAllowedHandler; } set { m_EditAllowedHandler = value; } }
		private EditSetupEventHandler at { get { return m_EditSetupHandler; } set { m_EditSetupHandler = value; } }
		private EditEndedEventHandler au { get { return m_EditEndedHandler; } set { m_EditEndedHandler = value; } }
		private EditValidateEventHandler av { get { return m_EditValidateHandler; } set { m_EditValidateHandler = value; } }
		private EditClickOutsideEventHandler aw { get { return m_EditClickOutsideHandler; } set { m_EditClickOutsideHandler = value; } }
	}
}
