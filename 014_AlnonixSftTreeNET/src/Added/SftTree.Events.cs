// The tree's public events, kept in the m_*Handler fields the control declares and raises.
using System.ComponentModel;

namespace Alnonix.SftTreeNET
{
	public partial class SftTree
	{
		[Description("Occurs when an item, cell or part is clicked.")] public event ItemClickEventHandler ItemClick { add { m_ItemClickHandler += value; } remove { m_ItemClickHandler -= value; } }
		[Description("Occurs when an item, cell or part is double-clicked.")] public event ItemDoubleClickEventHandler ItemDoubleClick { add { m_ItemDoubleClickHandler += value; } remove { m_ItemDoubleClickHandler -= value; } }
		[Description("Occurs when the mouse button is released over an item.")] public event ItemReleasedEventHandler ItemReleased { add { m_ItemReleasedHandler += value; } remove { m_ItemReleasedHandler -= value; } }
		[Description("Occurs when an item is expanded.")] public event ItemExpandedEventHandler ItemExpanded { add { m_ItemExpandedHandler += value; } remove { m_ItemExpandedHandler -= value; } }
		[Description("Occurs when an item is collapsed.")] public event ItemCollapsedEventHandler ItemCollapsed { add { m_ItemCollapsedHandler += value; } remove { m_ItemCollapsedHandler -= value; } }
		[Description("Occurs when the top item changes.")] public event TopItemChangedEventHandler TopItemChanged { add { m_TopItemChangedHandler += value; } remove { m_TopItemChangedHandler -= value; } }
		[Description("Occurs when the horizontal offset changes.")] public event HorizontalOffsetChangedEventHandler HorizontalOffsetChanged { add { m_HorizontalOffsetChangedHandler += value; } remove { m_HorizontalOffsetChangedHandler -= value; } }
		[Description("Occurs when a drag operation is detected.")] public event DragDetectedEventHandler DragDetected { add { m_DragDetectedHandler += value; } remove { m_DragDetectedHandler -= value; } }
		[Description("Occurs when a column is resized.")] public event ColumnResizedEventHandler ColumnResized { add { m_ColumnResizedHandler += value; } remove { m_ColumnResizedHandler -= value; } }
		[Description("Occurs when a column is moved to another position.")] public event ColumnReorderedEventHandler ColumnReordered { add { m_ColumnReorderedHandler += value; } remove { m_ColumnReorderedHandler -= value; } }
		[Description("Occurs when a check box part is clicked.")] public event CheckBoxEventHandler CheckBoxClicked { add { m_CheckBoxHandler += value; } remove { m_CheckBoxHandler -= value; } }
		[Description("Occurs when a radio button part is clicked.")] public event RadioButtonEventHandler RadioButtonClicked { add { m_RadioButtonHandler += value; } remove { m_RadioButtonHandler -= value; } }
		[Description("Occurs when a column header is clicked.")] public event HeaderClickedEventHandler HeaderClicked { add { m_HeaderClickedHandler += value; } remove { m_HeaderClickedHandler -= value; } }
		[Description("Occurs when a column footer is clicked.")] public event FooterClickedEventHandler FooterClicked { add { m_FooterClickedHandler += value; } remove { m_FooterClickedHandler -= value; } }
		[Description("Occurs when a column header is double-clicked.")] public event HeaderDoubleClickedEventHandler HeaderDoubleClicked { add { m_HeaderDoubleClickedHandler += value; } remove { m_HeaderDoubleClickedHandler -= value; } }
		[Description("Occurs when a column footer is double-clicked.")] public event FooterDoubleClickedEventHandler FooterDoubleClicked { add { m_FooterDoubleClickedHandler += value; } remove { m_FooterDoubleClickedHandler -= value; } }
		[Description("Occurs when the splitter moves.")] public event SplitterOffsetChangedEventHandler SplitterOffsetChanged { add { m_SplitterOffsetChangedHandler += value; } remove { m_SplitterOffsetChangedHandler -= value; } }
		[Description("Occurs when an item is removed.")] public event ItemRemovedEventHandler ItemRemoved { add { m_ItemRemovedHandler += value; } remove { m_ItemRemovedHandler -= value; } }
		[Description("Occurs when the selection changes.")] public event SelectionChangedEventHandler SelectionChanged { add { m_SelectionChangedHandler += value; } remove { m_SelectionChangedHandler -= value; } }
		[Description("Occurs when the focus object changes.")] public event FocusObjectChangedEventHandler FocusObjectChanged { add { m_FocusObjectChangedHandler += value; } remove { m_FocusObjectChangedHandler -= value; } }
		[Description("Occurs when the header height changes.")] public event HeaderHeightChangedEventHandler HeaderHeightChanged { add { m_HeaderHeightChangedHandler += value; } remove { m_HeaderHeightChangedHandler -= value; } }
		[Description("Occurs when the footer height changes.")] public event FooterHeightChangedEventHandler FooterHeightChanged { add { m_FooterHeightChangedHandler += value; } remove { m_FooterHeightChangedHandler -= value; } }
		[Description("Occurs when a tooltip is about to be shown.")] public event ShowToolTipEventHandler ShowToolTip { add { m_ShowToolTipHandler += value; } remove { m_ShowToolTipHandler -= value; } }
		[Description("Occurs when a scroll tip is about to be shown.")] public event ShowScrollTipEventHandler ShowScrollTip { add { m_ShowScrollTipHandler += value; } remove { m_ShowScrollTipHandler -= value; } }
	}
}
