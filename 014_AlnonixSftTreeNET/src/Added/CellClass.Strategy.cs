// The cell's strategy routine (painting, hover, mouse and dimension passes), which the cell's
// helpers (tree lines, expand/collapse button, MouseEvent, Cell_PartsEvent, colours) serve and which
// the code calls but lacks. It lays the cell out as hierarchy area, item icon, then parts.
using System;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	public partial class CellClass
	{
		/// <summary>Runs one strategy pass over the cell in rCell; itemCount is the visible row number (its parity picks the row colour).</summary>
		internal bool StrategyRoutine(StrategyClass strat, Rectangle rCell, int itemCount, bool fMain) {
			if(strat.IsDimensionCall) {
				if(strat.objectDimensions != this) return false;
				strat.rDimensions = HelperFunctions.RectangleWW(strat.ContainingControl ?? ContainingWindow, OwningControl, rCell);
				return true;
			}
			if(strat.IsMouseEvent && !rCell.Contains(strat.pt)) return false;

			bool fItems = OwningItem.UsageLocation == UsageLocationEnum.items;
			bool fEven = itemCount % 2 == 0;
			bool fFocus = OwningControl.Focused;
			bool fSelected = ((IPartOwner)this).GetSelected();
			if(!fItems && OwningControl.Headers.Pressed == this) fSelected = true;
			bool fHot = ((IPartOwner)this).GetHot();
			Rectangle rRem = rCell;

			// Hierarchy area (tree lines and button) and item icon in the hierarchy column.
			Rectangle rTree = Rectangle.Empty, rIcon = Rectangle.Empty;
			if(fItems && !Fake && ColumnIndex < OwningControl.Columns.Count && OwningControl.Columns[ColumnIndex].ShowHierarchy) {
				int wTree = OwningControl.CalcHierarchyWidth(OwningItem.Level);
				rTree = new Rectangle(rRem.X, rRem.Y, wTree, rRem.Height);
				rRem.X += wTree; rRem.Width -= wTree;
				Size iconSize = CalcIconPartSize(strat.g);
				if(iconSize.Width > 0) {
					int w = OwningControl.Dimensions.BeforeIconPart + iconSize.Width + OwningControl.Dimensions.AfterIconPart;
					rIcon = new Rectangle(rRem.X + OwningControl.Dimensions.BeforeIconPart, rRem.Y, iconSize.Width, rRem.Height);
					rRem.X += w; rRem.Width -= w;
				}
			}

			if(strat.reason == StrategyReasonEnum.Paint) {
				if(fItems) {
					Color back = fSelected ? BackColorSelected : BackColor;
					if(back.IsEmpty) back = fSelected ? OwningItem.BackColorSelected : OwningItem.BackColor;
					if(back.IsEmpty && !Fake) back = fSelected ? OwningControl.Columns[ColumnIndex].BackColorSelected : OwningControl.Columns[ColumnIndex].BackColor;
					if(back.IsEmpty) back = fSelected ? (fFocus ? OwningControl.BackColorSelected : OwningControl.BackColorSelectedNoFocus) : (fEven ? OwningControl.BackColor : OwningControl.BackColorOdd);
					if(back.IsEmpty) back = SystemColors.Window;
					using(Brush b = new SolidBrush(back)) strat.g.FillRectangle(b, rCell);
					if(!rTree.IsEmpty) {
						using(Brush b = new SolidBrush(GetHierarchyBgColor(fSelected, fFocus, fEven))) strat.g.FillRectangle(b, rTree);
						int oneWidth = OwningControl.CalcHierarchyWidthOneLevel();
						int vCenter = Math.Min(rTree.Height, OwningItem.RealHeight) / 2;
						int level = OwningItem.Level;
						ItemClass child = OwningItem;
						for(ItemClass parent = OwningItem.Parent; parent != null && level > 0; parent = parent.Parent) {
							level--;
							if(OwningControl.TreeLineStyle != TreeLineStyleEnum.Never && !(OwningControl.TreeLineStyle == TreeLineStyleEnum.AllLevelsExcept0 && level == 0))
								RenderParentTreeLines(strat.g, rTree, parent, level, child, oneWidth, oneWidth / 2);
							child = parent;
						}
						RenderTreeLines(strat.g, rTree, OwningItem.Level, oneWidth, vCenter);
					}
				} else {
					OwningControl.Gadgets.DrawBackground(EvaluatedAppearance, SortIndicatorPosition, strat.g, rCell, GadgetUsageEnum.RowHeader,
						true, false, fSelected ? BackColorSelected : BackColor, fSelected ? BackColorSelectedEnd : BackColorEnd, GetEnabled(), fSelected, fHot, SortStatus);
					rRem = OwningControl.Gadgets.GetBackgroundContent(EvaluatedAppearance, SortIndicatorPosition, strat.g, rRem, true, false, fSelected, fHot);
				}
			}

			// The expand/collapse button.
			if(!rTree.IsEmpty) {
				int oneWidth = OwningControl.CalcHierarchyWidthOneLevel();
				if(StrategyRoutine_ExpandCollapseButton(strat, rTree, oneWidth, Math.Min(rTree.Height, OwningItem.RealHeight) / 2))
					return true;
			}
			// The item icon belongs to the item.
			if(!rIcon.IsEmpty && OwningItem.IconParts != null) {
				new StrategyEvents(OwningControl.m_IconPartRendering, OwningItem.ItemIcon_PartsEvent, null, null, null, null, null, null, null, null);
				if(OwningControl.m_IconPartRendering.StrategyRoutine(strat, rIcon, rIcon, OwningItem.IconParts, OrientationEnum.LeftToRight, Color.Empty, fSelected))
					return true;
			}

			// Column resizing from a header cell's edges.
			if(!fItems && !Fake && strat.reason == StrategyReasonEnum.MouseDown && strat.evArgs != null && strat.evArgs.Button == MouseButtons.Left) {
				ColumnClass col = null;
				if(InColumnResizingArea_ThisColumn(rCell, strat.pt)) col = OwningControl.Columns[ColumnIndex];
				else if(InColumnResizingArea_PreviousColumn(rCell, strat.pt) && PreviousDisplayed != null) col = OwningControl.Columns[PreviousDisplayed.ColumnIndex];
				if(col != null && col.Resizable) {
					m_ResizeColumn = col;
					m_ResizeColumnWidth = col.Width;
					Point p = HelperFunctions.PointWW(strat.ContainingControl, OwningControl, strat.pt);
					ItemsControlClass ucMine, ucOther;
					OwningItem.GetContainingWindows(out ucMine, out ucOther);
					p = HelperFunctions.PointWW(OwningControl, InLeftPane ? ucMine : ucOther, p);
					p.Offset(InLeftPane ? OwningControl.HorizontalOffset - OwningControl.RowHeaders.Width : OwningControl.HorizontalOffsetRight, 0);
					m_ResizePixOffset = p.X;
					OwningControl.ResizingInEffect = true;
					OwningControl.CaptureState.RegisterCaptureObject(OwningControl, this, null, strat.reason, strat.evArgs.Button, Rectangle.Empty,
						OwningControl.PointToScreen(strat.pt), null, ResizeThis_OnCaptureMouseMove, ResizeThis_OnCaptureMouseUp, ResizeThis_OnCaptureKeyDown,
						null, null, ResizeThis_OnCaptureStateChange);
					return true;
				}
			}

			// The parts.
			Rectangle rParts = rRem;
			if(fItems) rParts.Inflate(-1, 0);
			new StrategyEvents(PartsRendering, Cell_PartsEvent, null, null, null, null, null, null, null, null);
			Color fg = GetPartsFgColor(fSelected, fFocus, fEven);
			if(PartsRendering.StrategyRoutine(strat, rParts, rParts, Parts, EvaluatedOrientation, fg.IsEmpty ? OwningControl.ForeColor : fg, fSelected))
				return true;

			if(strat.reason == StrategyReasonEnum.Paint) {
				if(fItems) PaintGridLines(strat.g, rCell);
				if(fItems && OwningControl.ShowFocusRectangle && fFocus && OwningControl.FocusObject == (OwningControl.IsItemSelection ? (object)OwningItem : this)
					&& (!OwningControl.IsItemSelection || IsFirstDisplayedAndVisible))
					ControlPaint.DrawFocusRectangle(strat.g, Rectangle.Inflate(OwningControl.IsItemSelection ? rCell : rRem, -1, -1));
				return false;
			}
			if(strat.reason == StrategyReasonEnum.HoverTest) {
				OwningControl.HoverState.RegisterHoverObject(this, null, Cell_OnHoverStateChangeCallback);
				return true;
			}
			return MouseEvent(null, rRem, rCell, strat);
		}

		private void PaintGridLines(Graphics g, Rectangle rCell) {
			GridLinesOptStyleEnum gridLines = m_GridLines;
			if(gridLines == GridLinesOptStyleEnum.Default && !Fake) gridLines = OwningControl.Columns[ColumnIndex].GridLines;
			if(gridLines == GridLinesOptStyleEnum.Default) gridLines = (GridLinesOptStyleEnum)OwningControl.GridLines;
			if((gridLines == GridLinesOptStyleEnum.Horizontal || gridLines == GridLinesOptStyleEnum.Both) && m_GridLinesHorzPen != null)
				g.DrawLine(m_GridLinesHorzPen, rCell.Left, rCell.Bottom - 1, rCell.Right - 1, rCell.Bottom - 1);
			if((gridLines == GridLinesOptStyleEnum.Vertical || gridLines == GridLinesOptStyleEnum.Both) && m_GridLinesVertPen != null)
				g.DrawLine(m_GridLinesVertPen, rCell.Right - 1, rCell.Top, rCell.Right - 1, rCell.Bottom - 1);
		}

		/// <summary>Clears the cell's radio button parts.</summary>
		internal void TurnRadioButtonOff() {
			foreach(GenericPartClass p in Parts) {
				RadioButtonPartClass rb = p as RadioButtonPartClass;
				if(rb != null) rb.Checked = false;
			}
		}
	}
}
