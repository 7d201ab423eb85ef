/*
 * Handles page-up moves and the timer-driven scrolling used while the pointer is held near the
 * tree's edges. AutoScrollStart arms a repeating timer with a start delay and a direction bit
 * mask. On each tick the handler switches to the repeat interval, moves the top item one visible
 * item up or down, and moves the chosen pane's horizontal offset by a tenth of its scrollbar
 * width. It also clears direction bits that can go no further and stops the timer once none
 * remain. AutoScrollOnceStart arms a separate timer that fires once and scrolls by a single item.
 * Both tick handlers are static, reach the tree through the timer's Tag, and replay a mouse move
 * at the cursor so the control's mouse-move handling sees the newly scrolled content.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
    {
    public partial class SftTree
        {
//****************************************************************************
        #region Update
       
        internal void PreviousPage(bool fSelect, bool fSelectCumulative)
            {
            // Nothing happens while the vertical scrollbar is disabled.
            if (!m_sbVert.Enabled)
                {
                return;
                }
            if (IsItemSelection)
                {
                ItemClass item = this.FocusObject as ItemClass;
    
                // Making the current top item the bottom one scrolls up by one page. The new
                // TopItem, a page above, then takes the focus.
                this.BottomItem = this.TopItem;
    
                ItemClass item_new = this.TopItem;
                this.FocusObject = item_new;
    
                if (fSelect)
                    {
                    // A plain move, or any move in single-selection mode, leaves only the new
                    // target selected. Otherwise the range from the previous focus to the new
                    // target is selected.
                    if (!fSelectCumulative || this.IsSingleSelection)
                        {
                        this.ClearSelections();
                        item_new.Selected = true;
                        }
                    else
                        {
                        SelectRange(item, item_new, true);
                        }
                    }
                }
            else
                {
                CellClass cell;
                CellClass cell_focus = this.FocusObject as CellClass;

                if (cell_focus == null)
                    {
                    return;
                    }

                // In cell mode the focus stays in the same column. The scroll still happens even
                // if the new top item then has no cell at that index, in which case the method
                // returns without moving the focus.
                int iColumnIndex = cell_focus.ColumnIndex;
    
                this.BottomItem = this.TopItem;
    
                ItemClass item_new = this.TopItem;
                cell = item_new.Cells[iColumnIndex];
                if (cell == null)
                    {
                    return;
                    }

                // When the cell reports a MainCell, that cell receives the focus and selection
                // instead.
                CellClass cell_main = cell.MainCell;
                if (cell_main != null)
                    {
                    cell = cell_main;
                    }
                this.FocusObject = cell;
    
                if (fSelect)
                    {
                    if (!fSelectCumulative || this.IsSingleSelection)
                        {
                        this.ClearSelections();
                        cell.Selected = true;
                        }
                    else
                        {
                        SelectRange(cell_focus, cell, true);
                        }
                    }
                }
    
            // Control.Update paints any invalidated areas immediately rather than waiting for the
            // next paint message.
            this.Update();
            }

        internal Rectangle CombinedPanes
            {
            get
                {
                // The left item pane's client bounds are translated by RectangleWW into this
                // control's coordinates. When the splitter is visible, they are merged with the
                // right pane's bounds.
                Rectangle r = m_CoreLeft.ClientRectangle;

                r = HelperFunctions.RectangleWW(m_CoreLeft, this, r);
                Rectangle r_combined = r;
    
                if (this.Splitter.Visible)
                    {
                    r = m_CoreRight.ClientRectangle;
                    r = HelperFunctions.RectangleWW(m_CoreRight, this, r);
                    r_combined = Rectangle.Union(r_combined, r);
                    }
                return r_combined;
                }
            }
        #endregion
//****************************************************************************
        #region Auto Scrolling event processors

        private static void AutoScrollTimerEventProcessor(Object myObject, EventArgs e)
            {
            Alnonix.Controls.Timer tmrThis = (Alnonix.Controls.Timer)myObject;
            SftTree tbxThis = (SftTree)tmrThis.Tag;

            // The first tick arrives after AutoScrollStartInterval. Resetting the interval here
            // makes every later tick use AutoScrollInterval.
            tbxThis.m_AutoScrollTimer.Interval = tbxThis.m_AutoScrollInterval;

            ItemClass item = tbxThis.TopItem;

            // With no top item there is nothing to scroll vertically, so the vertical bits are
            // dropped and any horizontal scrolling carries on alone.
            if (item == null)
                {
                tbxThis.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down);
                }

            if ((tbxThis.m_AutoScrollDirection & AutoScrollDirectionEnum.Up) != 0)
                {
                item = item.PreviousVisible;
                }
            else if ((tbxThis.m_AutoScrollDirection & AutoScrollDirectionEnum.Down) != 0)
                {
                item = item.NextVisible;
                }
            // Reaching the first or last visible item ends vertical scrolling only; the horizontal
            // bits are left as they are.
            if (item == null)
                {
                tbxThis.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down);
                }
            if ((tbxThis.m_AutoScrollDirection & (AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down)) != 0)
                {
                tbxThis.TopItem = item;
                }
    
            if ((tbxThis.m_AutoScrollDirection & AutoScrollDirectionEnum.Left) != 0)
                {
                int iHorizontalOffsetNew;

                // The value of the compound assignment is the computed offset, not a re-read of
                // the property, so it can reach zero or below even if the setter limits the
                // offset. Example: an offset of 30 with a scrollbar 400 wide steps by 40, giving
                // -10 and ending left scrolling.
                if (tbxThis.m_fAutoScrollLeftPane)
                    {
                    iHorizontalOffsetNew 
                        = tbxThis.HorizontalOffset -= tbxThis.m_sbHorzL.ClientRectangle.Width / 10;
                    }
                else
                    {
                    iHorizontalOffsetNew 
                        = tbxThis.HorizontalOffsetRight -= tbxThis.m_sbHorzR.ClientRectangle.Width / 10;
                    }    
                if (iHorizontalOffsetNew <= 0)
                    {
                    tbxThis.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Left | AutoScrollDirectionEnum.Right);
                    }
                }
            else if ((tbxThis.m_AutoScrollDirection & AutoScrollDirectionEnum.Right) != 0)
                {
                int iHorizontalOffsetOld, iHorizontalOffsetNew;

                if (tbxThis.m_fAutoScrollLeftPane)
                    {
                    iHorizontalOffsetOld = tbxThis.HorizontalOffset;
                    tbxThis.HorizontalOffset += tbxThis.m_sbHorzL.ClientRectangle.Width / 10;
                    iHorizontalOffsetNew = tbxThis.HorizontalOffset;
                    }
                else
                    {
                    iHorizontalOffsetOld = tbxThis.HorizontalOffsetRight;
                    tbxThis.HorizontalOffsetRight += tbxThis.m_sbHorzR.ClientRectangle.Width / 10;
                    iHorizontalOffsetNew = tbxThis.HorizontalOffsetRight;
                    }    
                // Right scrolling ends when re-reading the offset shows no change, meaning the
                // property did not move any further.
                if (iHorizontalOffsetOld == iHorizontalOffsetNew)
                    {
                    tbxThis.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Left | AutoScrollDirectionEnum.Right);
                    }
                }

            // The timer stops once no direction bits remain; m_AutoScrollDirection is left at
            // zero.
            if ((int)tbxThis.m_AutoScrollDirection == 0)
                {
                tbxThis.AutoScrollOff();
                }

            tbxThis.Update();

            // A synthetic button-less mouse move at the current cursor position lets the
            // mouse-move strategy react to whatever now lies under the pointer.
            Point pt = tbxThis.PointToClient(Cursor.Position);
            MouseEventArgs mea = new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0);

            tbxThis.InvokeMouseMoveStrategy(mea);
            }

        internal void AutoScrollStart(AutoScrollDirectionEnum direction, bool fLeftPane)
            {
            // Repeating the same direction while the timer runs is ignored, so repeated calls do
            // not restart the start delay.
            if (   (m_AutoScrollDirection == direction)
                && m_AutoScrollTimer.Enabled)
                {
                return;
                }
            // A zero direction stops the timer and resets the mask to None.
            if ((int)direction == 0)
                {
                m_AutoScrollTimer.Stop();
                m_AutoScrollDirection = AutoScrollDirectionEnum.None;
                return;
                }

            m_AutoScrollDirection = direction;
            m_fAutoScrollLeftPane = fLeftPane;
            // A new direction or pane starts over with the initial delay, not the repeat interval.
            m_AutoScrollTimer.Interval = m_AutoScrollStartInterval;
            m_AutoScrollTimer.Start();
            }

        internal void AutoScrollOff()
            {
            m_AutoScrollTimer.Stop();
            }

        private static void AutoScrollOnceTimerEventProcessor(Object myObject, EventArgs e)
            {
            Alnonix.Controls.Timer tmrThis = (Alnonix.Controls.Timer)myObject;
            SftTree tbxThis = (SftTree)tmrThis.Tag;
    
            // The one-shot timer stops itself on its first tick, so each start yields at most one
            // single-item scroll.
            tmrThis.Stop();
            
            ItemClass item = tbxThis.TopItem;
            
            if (item == null)
                {
                return;
                }
            
            if (tbxThis.m_fAutoScrollOnceUp)
                {
                item = item.PreviousVisible;
                }
            else
                {
                item = item.NextVisible;
                }
            // At the first or last visible item nothing scrolls and no mouse move is replayed.
            if (item == null)
                {
                return;
                }
            
            tbxThis.TopItem = item;
            
            Point pt = tbxThis.PointToClient(Cursor.Position);
            MouseEventArgs mea = new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0);
            
            tbxThis.InvokeMouseMoveStrategy(mea);
            }
        
        internal void AutoScrollOnceStart(bool fUp)
            {
            // A pending request in the same direction is left to fire. A different direction stops
            // the timer and restarts the wait.
            if (   (m_fAutoScrollOnceUp == fUp)
                && m_AutoScrollOnceTimer.Enabled)
                {
                return;
                }
    
            m_AutoScrollOnceTimer.Stop();
            m_fAutoScrollOnceUp           = fUp;
            // The one-shot delay is the repeat interval, not the longer start interval.
            m_AutoScrollOnceTimer.Interval = m_AutoScrollInterval;
            m_AutoScrollOnceTimer.Start();
            }
    
        internal void AutoScrollOnceOff()
            {
            m_AutoScrollOnceTimer.Stop();
            }
        #endregion
        }
    }
