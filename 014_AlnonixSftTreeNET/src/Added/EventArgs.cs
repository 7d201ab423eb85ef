// The argument classes of the tree's events and the tree's own small types (IOwningControl,
// UsageLocationEnum, ItemClickAreaEnum), written from the code that creates and reads them.
using System;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>An object that belongs to a tree control.</summary>
	public interface IOwningControl {
		SftTree OwningControl { get; }
	}

	/// <summary>Where an item is used: the item area, the header or the footer (data is the item area).</summary>
	public enum UsageLocationEnum { items, header, footer, data = items }

	public enum ItemClickAreaEnum { EmptyArea, Item, ItemImage, Cell, CellSel, Hierarchy, ExpandCollapseButton, ExpandCollapseButtonAll, RowHeader }

	public enum PersistContentsEnum { ItemsOnly = 1, HeadersOnly = 2, FootersOnly = 4, Contents = ItemsOnly | HeadersOnly | FootersOnly, Props = 8 }

	public enum GridLinesOptStyleEnum { Default = -1, None, Horizontal, Vertical, Both }
	public enum GridLinesStyleEnum { None = GridLinesOptStyleEnum.None, Horizontal = GridLinesOptStyleEnum.Horizontal, Vertical = GridLinesOptStyleEnum.Vertical, Both = GridLinesOptStyleEnum.Both }

	public class ItemClickEventArgs : EventArgs {
		public ItemClickEventArgs(UsageLocationEnum usage, ItemClickAreaEnum area, ItemClass item, CellBaseClass cell, GenericPartClass part, MouseEventArgs me) {
			Usage = usage; Area = area; Item = item; Cell = cell; Part = part; MouseEv = me;
		}
		public UsageLocationEnum Usage { get; private set; }
		public ItemClickAreaEnum Area { get; private set; }
		public ItemClass Item { get; private set; }
		public CellBaseClass Cell { get; private set; }
		public GenericPartClass Part { get; private set; }
		public MouseEventArgs MouseEv { get; private set; }
		public bool Handled { get; set; }
	}

	public class DragDetectedEventArgs : EventArgs {
		public DragDetectedEventArgs(ItemClickAreaEnum area, ItemClass item, RowHeaderClass rowHeader, CellClass cell, GenericPartClass part, MouseEventArgs me) {
			Area = area; Item = item; RowHeader = rowHeader; Cell = cell; Part = part; MouseEv = me;
		}
		public ItemClickAreaEnum Area { get; private set; }
		public ItemClass Item { get; private set; }
		public RowHeaderClass RowHeader { get; private set; }
		public CellClass Cell { get; private set; }
		public GenericPartClass Part { get; private set; }
		public MouseEventArgs MouseEv { get; private set; }
		public bool Handled { get; set; }
	}

	public class PartEventArgs : EventArgs {
		public PartEventArgs(ItemClass item, CellClass cell, RowHeaderClass rowHeader, GenericPartClass part) {
			Item = item; Cell = cell; RowHeader = rowHeader; Part = part;
		}
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public RowHeaderClass RowHeader { get; private set; }
		public GenericPartClass Part { get; private set; }
	}

	public class ItemExpandedEventArgs : EventArgs {
		public ItemExpandedEventArgs(ItemClass item) { Item = item; }
		public ItemClass Item { get; private set; }
	}
	public class ItemCollapsedEventArgs : EventArgs {
		public ItemCollapsedEventArgs(ItemClass item) { Item = item; }
		public ItemClass Item { get; private set; }
	}
	public class ItemRemovedEventArgs : EventArgs {
		public ItemRemovedEventArgs(ItemClass item) { Item = item; }
		public ItemClass Item { get; private set; }
	}
	public class HeaderClickedEventArgs : EventArgs {
		public HeaderClickedEventArgs(CellBaseClass cell) { Cell = cell; }
		public CellBaseClass Cell { get; private set; }
	}
	public class FooterClickedEventArgs : EventArgs {
		public FooterClickedEventArgs(CellBaseClass cell) { Cell = cell; }
		public CellBaseClass Cell { get; private set; }
	}
	public class HorizontalOffsetChangedEventArgs : EventArgs {
		public HorizontalOffsetChangedEventArgs(bool fLeftPane) { LeftPane = fLeftPane; }
		public bool LeftPane { get; private set; }
	}
	public class ColumnResizedEventArgs : EventArgs {
		public ColumnResizedEventArgs(int index, bool fFinal) { ColumnIndex = index; Final = fFinal; }
		public int ColumnIndex { get; private set; }
		public bool Final { get; private set; }
	}
	public class ColumnReorderedEventArgs : EventArgs {
		public ColumnReorderedEventArgs(int index) { ColumnIndex = index; }
		public int ColumnIndex { get; private set; }
	}
	public class ToolTipEventArgs : EventArgs {
		public ToolTipEventArgs(CellClass cell, RowHeaderClass rowHeader, UsageLocationEnum usage, ToolTipAppearanceEnum style, string title, ToolTipIcon icon, string text) {
			Cell = cell; RowHeader = rowHeader; Usage = usage; ToolTipStyle = style; ToolTipTitle = title; ToolTipIcon = icon; ToolTipText = text;
		}
		public CellClass Cell { get; private set; }
		public RowHeaderClass RowHeader { get; private set; }
		public UsageLocationEnum Usage { get; private set; }
		public ToolTipAppearanceEnum ToolTipStyle { get; set; }
		public string ToolTipTitle { get; set; }
		public ToolTipIcon ToolTipIcon { get; set; }
		public string ToolTipText { get; set; }
	}
	public class EditAllowedEventArgs : EventArgs {
		public EditAllowedEventArgs(ItemClass item, CellClass cell) { Item = item; Cell = cell; Allowed = true; }
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public bool Allowed { get; set; }
	}
	public class EditSetupEventArgs : EventArgs {
		public EditSetupEventArgs(ItemClass item, CellClass cell, Rectangle r) { Item = item; Cell = cell; CellRectangle = r; }
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public Rectangle CellRectangle { get; private set; }
		/// <summary>The control the handler places over the cell; none means no editing.</summary>
		public Control EditControl { get; set; }
	}
	public class EditValidateEventArgs : EventArgs {
		public EditValidateEventArgs(ItemClass item, CellClass cell, Control editControl) { Item = item; Cell = cell; EditControl = editControl; Valid = true; }
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public Control EditControl { get; private set; }
		public bool Valid { get; set; }
	}
	public class EditEndedEventArgs : EventArgs {
		public EditEndedEventArgs(ItemClass item, CellClass cell, Control editControl, bool fAccept) { Item = item; Cell = cell; EditControl = editControl; Accept = fAccept; }
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public Control EditControl { get; private set; }
		public bool Accept { get; private set; }
	}
	public class EditClickOutsideEventArgs : EventArgs {
		public EditClickOutsideEventArgs(ItemClass item, CellClass cell, Control editControl, string windowClass, Message m) {
			Item = item; Cell = cell; EditControl = editControl; WindowClass = windowClass; Message = m; EndEditing = true;
		}
		public ItemClass Item { get; private set; }
		public CellClass Cell { get; private set; }
		public Control EditControl { get; private set; }
		public string WindowClass { get; private set; }
		public Message Message { get; private set; }
		public bool EndEditing { get; set; }
	}
}
