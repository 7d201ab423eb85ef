using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	[ToolboxItem(false)]
	internal class ItemsControlClass:Control,ISubControl,IOwningControl,IOwningControlBase
	{
		/// <summary>
		/// Parent of logic in this class.
		/// </summary>
		private SftTree m_OwningControl;

		/// <summary>
		/// Static, so it is shared by every pane in the process. It stops a pane's paint from
		/// forcing its partner to update, which would then force this pane to update again without
		/// end.
		/// </summary>
		private static int m_PaintGate=0;
		private ItemsControlClass m_Partner=null;
		/// <summary>
		/// Flag whether pane represented should be front (left).
		/// </summary>
		private bool m_fLeft;

		private UsageLocationEnum m_ItemUsage;


		/// <summary>
		/// Helper object to implement aspects shared with sub-controls.
		/// </summary>
		private ISubControlImplementationClass ISubCtrl;

		/// <summary>
		/// ItemsControlStyle fixes which rows this pane shows (items, header or footer) and fLeft
		/// fixes whether it is the front pane that owns the row headers. Neither can be changed
		/// after construction.
		/// </summary>
		internal ItemsControlClass(SftTree OwningControl,UsageLocationEnum ItemsControlStyle,bool fLeft)
		{
			m_OwningControl=OwningControl;
			m_fLeft=fLeft;
			m_ItemUsage=ItemsControlStyle;
			ISubCtrl=new ISubControlImplementationClass(this,m_OwningControl);
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer,true);
			SetStyle(ControlStyles.UserMouse,true);
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.Selectable,false);
			SetStyle(ControlStyles.Opaque,true);
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			// Opaque together with the empty OnPaintBackground means OnPaint has to fill the whole
			// clip rectangle itself. Otherwise stale pixels would show through.
			SetStyle(ControlStyles.StandardClick|ControlStyles.StandardDoubleClick,true);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return(m_OwningControl);
			}
		}
		private SftTree OwningControl
		{
			get
			{
				return(m_OwningControl);
			}
		}

		[Browsable(false)]
		AlnonixUserControl IOwningControlBase.OwningControl
		{
			get
			{
				return(m_OwningControl);
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// The owner is taken again from the new parent, so this pane has to be parented by an
			// SftTree. A parent of any other type makes the cast throw.
			m_OwningControl=(SftTree)this.Parent;
			base.OnParentChanged(e);
		}

		/// <summary>
		/// Visibility of individual areas can only be changed indirectly
		/// by use of the header/footer visibility properties.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if(ItemUsage==UsageLocationEnum.header)
			{
				OwningControl.CallHeaderHeightChanged(new EventArgs());
			}
			else if(ItemUsage==UsageLocationEnum.footer)
			{
				OwningControl.CallFooterHeightChanged(new EventArgs());
			}
		}
		private void InvalidateThis(bool fResize,Rectangle rect)
		{
			// Only the left pane syncs the height, so the work is done once per pair. It is
			// skipped while resizing is in effect, because RepositionChildWindows would then
			// resize the panes in the middle of the resize.
			if(fResize && LeftPane && !OwningControl.ResizingInEffect)
			{
				// Except when resizing, ensure appropriate
				// header/footer height:
				if(m_ItemUsage==UsageLocationEnum.header)
				{
					// The measured height is copied to both the left and right header panes so
					// their rows stay level with each other.
					Rectangle r=OwningControl.GetDimensions(this);
					OwningControl.m_HeaderLeft.Height=r.Height;
					OwningControl.m_HeaderRight.Height=r.Height;
				}
				else if(m_ItemUsage==UsageLocationEnum.footer)
				{
					Rectangle r=OwningControl.GetDimensions(this);
					OwningControl.m_FooterLeft.Height=r.Height;
					OwningControl.m_FooterRight.Height=r.Height;
				}
				// Reposition/resize to accommodate any change in header/footer height:
				OwningControl.RepositionChildWindows();
			}
			// An empty rectangle means the whole pane is invalidated.
			if(rect.IsEmpty)
			{
				Invalidate();
			}
			else
			{
				Invalidate(rect);
			}
		}

		internal void MarkInvalidOutsideIn(bool fResize)
		{
			// Invalidation is ignored while the owner is initializing, so nothing is measured
			// against half-set state.
			if(OwningControl.Initializing)
			{
				return;
			}
			InvalidateThis(fResize,Rectangle.Empty);
		}

		internal void MarkInvalidInsideOut(bool fResize)
		{
			MarkInvalidInsideOut(fResize,Rectangle.Empty);
		}

		internal void MarkInvalidInsideOut(bool fResize,Rectangle rect)
		{
			if(OwningControl.Initializing)
			{
				return;
			}
			// The owner is told first, with false, so it does not start its own resize pass. The
			// resize work, if any, is done here.
			OwningControl.MarkInvalidInsideOut(false);
			InvalidateThis(fResize,rect);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// The grid and tree line colors are static on CellClass, so they are set again before
			// each pane paints.
			CellClass.SetGridLineColorHorizontal(OwningControl.GridHorizontalColor);
			CellClass.SetGridLineColorVertical(OwningControl.GridVerticalColor);
			CellClass.SetTreeLineColor(OwningControl.TreeLineColor);
			base.OnPaint(pe);
			Rectangle clipRect;
			if(pe.ClipRectangle.IsEmpty)
			{
				clipRect=ClientRectangle;
			}
			else
			{
				clipRect=pe.ClipRectangle;
			}
			if(!clipRect.IsEmpty && clipRect.Width>0 && clipRect.Height>0)
			{
			    Color backColor=OwningControl.BackColor.IsEmpty?System.Drawing.SystemColors.Window:OwningControl.BackColor;
				using(System.Drawing.SolidBrush sbrBackground=new SolidBrush(backColor))
				{
					pe.Graphics.FillRectangle(sbrBackground,clipRect);
				}
				PaintControl(pe.Graphics,clipRect);
				// The gate guard means that when this paint updates the partner, the partner's
				// paint skips updating back.
				if(OwningControl.Splitter.Visible && m_PaintGate==0)
				{
					m_PaintGate++;
					Partner.Update();
					m_PaintGate--;
				}
				// The item pane paints first, then flushes the header and footer panes so all
				// areas show the same state.
				if(ItemUsage==UsageLocationEnum.items)
				{
					OwningControl.m_HeaderLeft.Update();
					OwningControl.m_HeaderRight.Update();
					OwningControl.m_FooterLeft.Update();
					OwningControl.m_FooterRight.Update();
				}
			}
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Overriding this method and doing nothing prevents the
			// background from being erased by Windows, which, because we then fill in
			// the background as appropriate ourselves, reduces flickering.
		}

		private System.Drawing.Rectangle m_LastClientRectangle=System.Drawing.Rectangle.Empty;
		protected override void OnSizeChanged(EventArgs e)
		{
			// The old rectangle is saved before it is overwritten, so a change in height can be
			// found below.
			Rectangle lastSize=m_LastClientRectangle;
			OwningControl.MarkInvalidInsideOut(true);
			if(OwningControl.BackgroundImage!=null
				&& (OwningControl.BackgroundImageLayout==ImageLayout.Center
				||OwningControl.BackgroundImageLayout==ImageLayout.None
				||OwningControl.BackgroundImageLayout==ImageLayout.Stretch
				||OwningControl.BackgroundImageLayout==ImageLayout.Zoom))
			{
				Invalidate();
			}
			else
			{
				Invalidate();
			}
			m_LastClientRectangle=this.ClientRectangle;
			base.OnSizeChanged(e);
			// The height events are raised only when the height really changed. Width-only changes
			// do not fire them.
			if(ItemUsage==UsageLocationEnum.header && lastSize.Height!=m_LastClientRectangle.Height)
			{
				OwningControl.CallHeaderHeightChanged(new EventArgs());
			}
			else if(ItemUsage==UsageLocationEnum.footer && lastSize.Height!=m_LastClientRectangle.Height)
			{
				OwningControl.CallFooterHeightChanged(new EventArgs());
			}
		}

		/// <summary>
		/// One routine serves paint, mouse hit testing and dimension measurement. It returns true
		/// when some row, cell or row header handled the request, which stops the walk.
		/// </summary>
		internal bool StrategyRoutine(StrategyClass strat)
		{
			// Painting, mouse handling and dimension calculation share this routine...
			if(strat.reason==StrategyReasonEnum.Paint)
			{
				// It's a paint event...
				if(ItemUsage==UsageLocationEnum.items)
				{
					// On item area only...
					// Perform usual painting...
					System.Drawing.Image imgBackground=OwningControl.BackgroundImage;
					if(imgBackground!=null)
					{
						switch(OwningControl.BackgroundImageLayout)
						{
							case ImageLayout.None:
								if(!BackColor.IsEmpty)
								{
									using(System.Drawing.SolidBrush sbrBackground=new SolidBrush(BackColor))
									{
										strat.g.FillRectangle(sbrBackground,ClientRectangle);
									}
								}
								strat.g.DrawImageUnscaled(imgBackground,ClientRectangle.Location);
								break;
							case ImageLayout.Tile:
								HelperFunctions.TileImage(strat.g,imgBackground,ClientRectangle);
								break;
							case ImageLayout.Stretch:
							case ImageLayout.Zoom:
								strat.g.DrawImage(imgBackground,ClientRectangle);
								break;
							case ImageLayout.Center:
								if(!BackColor.IsEmpty)
								{
									using(System.Drawing.SolidBrush sbrBackground=new SolidBrush(BackColor))
									{
										strat.g.FillRectangle(sbrBackground,ClientRectangle);
									}
								}
								// If the image is larger than the pane, this offset is negative
								// and the image is clipped. For example, a 100-wide pane and a
								// 140-wide image give x = -20.
								Point imgLoc=new Point((ClientRectangle.Width-imgBackground.Width)/2,(ClientRectangle.Height-imgBackground.Height)/2);
								strat.g.DrawImageUnscaled(imgBackground,imgLoc);
								break;
						}
					}
					else
					{
						using(System.Drawing.SolidBrush sbrBackground=new SolidBrush(OwningControl.EmptyAreaBackColor))
						{
							strat.g.FillRectangle(sbrBackground,ClientRectangle);
						}
					}
				}
			}
			else if(strat.IsMouseEvent)
			{
				// Mouse points outside the pane are dropped before any rows are walked.
				if(!ClientRectangle.Contains(strat.pt))
				{
					// On the item or header area, for mouse event reason, pay attention
					// to mouse coordinates to decide whether to continue or not:
					return(false);
				}
			}
			Point pLocation=this.ClientRectangle.Location;
			ItemClass topItm=SftTree.GetTopItem(OwningControl,ItemUsage);
			ItemClass currentItem=topItm;
			int nCurrentVisibleIndex=0;
			while(currentItem!=null)
			{
				// A header or footer being measured is walked in full, past the visible height, so
				// its natural height can be found.
				if(ItemUsage==UsageLocationEnum.items || !strat.IsDimensionCall)
				{
					// Don't bother checking this if calculating entire dimensions
					if(pLocation.Y>=ClientRectangle.Height)
					{
						break;
					}
				}
				// LastY records each row's top position for later use. For example, rows of
				// heights 18 and 20 get LastY values 0, 18 and then 38.
				currentItem.LastY=pLocation.Y;
				int nHeight=currentItem.GetHeight(strat.g);
				pLocation.X=(this.ClientRectangle.Location.X);
				Rectangle rCurrentItemClipRectangle=new Rectangle(pLocation.X,pLocation.Y,
					this.ClientRectangle.Width,nHeight);
				if(LeftPane)
				{
					// RowHeader Left Things:
					int rowSelectorWidth=OwningControl.RowHeaders.Width;
					if(rowSelectorWidth>0)
					{
						RowHeaderClass rh=currentItem.RowHeader;
						RowHeaderClass rhFinal=rh;
						Point pRowHeader=pLocation;
						// On the top row, the row header may be part of a merged cell. In that
						// case the main cell is hit-tested and painted instead, moved by the
						// offset GetMainCell returns.
						if(rh.OwningItem==topItm)
						{
							Point pRowHeaderSubtraction=new Point(0,0);
							CellBaseClass cell;
							rh.GetMainCell(ref pRowHeaderSubtraction,out cell);
							if(cell!=null)
							{
								pRowHeader.Offset(pRowHeaderSubtraction.X,pRowHeaderSubtraction.Y);
								rhFinal=(RowHeaderClass)cell;
							}
						}
						Size szRowHeader=rhFinal.Dimensions;
						if(szRowHeader.Width>0)
						{
							Rectangle rRowHeader=new Rectangle(pRowHeader.X,pRowHeader.Y,szRowHeader.Width,szRowHeader.Height);
							if(!strat.IsMouseEvent || rRowHeader.Contains(strat.pt))
							{
								Region curClip=strat.g.Clip;
								strat.g.SetClip(rRowHeader,System.Drawing.Drawing2D.CombineMode.Intersect);
								bool fHandled=rhFinal.StrategyRoutine(strat,rRowHeader);
								// The clip is restored whether or not the row header handled the
								// request, so later rows are not clipped wrongly.
								strat.g.Clip=curClip;
								if(fHandled)
								{
									return(true);
								}
							}
						}
					}
					// In the left pane, cells start to the right of the row header column.
					rCurrentItemClipRectangle.X+=rowSelectorWidth;
					rCurrentItemClipRectangle.Width-=rowSelectorWidth;
				}
				// ColumnHeader/Cells Left and Right
				Region sysStackSaveClip=strat.g.Clip;
				if(LeftPane)
				{
					strat.g.SetClip(new Rectangle(OwningControl.RowHeaders.Width,0,ClientRectangle.Width-OwningControl.RowHeaders.Width,ClientRectangle.Height),
						System.Drawing.Drawing2D.CombineMode.Intersect);
				}
				bool fWasHandled=(currentItem.StrategyRoutine(strat,rCurrentItemClipRectangle,nCurrentVisibleIndex));
				if(LeftPane)
				{
					strat.g.Clip=sysStackSaveClip;
				}
				if(fWasHandled)
				{
					return(true);
				}
				if(OwningControl.GridLinesRaw)
				{
					// The two pens are drawn over each other: a solid white line under a
					// dash-dot-dot highlight line.
					System.Drawing.Pen penPaleBorder=new Pen(Color.White);
					System.Drawing.Pen penXORDottedBorder=new Pen(System.Drawing.SystemColors.Highlight);
					penXORDottedBorder.DashStyle=System.Drawing.Drawing2D.DashStyle.DashDotDot;
					Point pFrom=new Point(pLocation.X,pLocation.Y+nHeight-1);
					Point pTo=new Point(ClientRectangle.Right,pFrom.Y);
					strat.g.DrawLine(penPaleBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
					strat.g.DrawLine(penXORDottedBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
					int x=ClientRectangle.Left;
					if(LeftPane)
					{
						int rowHeaderWidth=OwningControl.RowHeaders.Width;
						if(rowHeaderWidth>0)
						{
							x+=rowHeaderWidth;
							pFrom=new Point(pLocation.X+rowHeaderWidth-1,pLocation.Y);
							pTo=new Point(pFrom.X,ClientRectangle.Bottom);
							strat.g.DrawLine(penPaleBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
							strat.g.DrawLine(penXORDottedBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
						}
						// Columns are placed from the scroll offset, so columns scrolled off to
						// the left are skipped below.
						x-=OwningControl.HorizontalOffset;
						// Vertical lines last because they look better...
						for(ColumnClass c=OwningControl.Splitter.Left.FirstDisplayed;c!=null && c!=OwningControl.Splitter.Left.LastDisplayed;c=c.NextDisplayed)
						{
							pFrom=new Point(x+c.Width-1,ClientRectangle.Y);
							pTo=new Point(pFrom.X,ClientRectangle.Bottom);
							if(x>=ClientRectangle.Left+rowHeaderWidth) // Don't draw gridlines that are off-screen to the left
							{
								strat.g.DrawLine(penPaleBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
								strat.g.DrawLine(penXORDottedBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
							}
							x+=c.Width;
						}
					}
					else
					{
						x-=OwningControl.HorizontalOffsetRight;
						// Vertical lines last because they look better...
						for(ColumnClass c=OwningControl.Splitter.Right.FirstDisplayed;c!=null && c!=OwningControl.Splitter.Right.LastDisplayed;c=c.NextDisplayed)
						{
							pFrom=new Point(x+c.Width-1,ClientRectangle.Y);
							pTo=new Point(pFrom.X,ClientRectangle.Bottom);
							if(x>=ClientRectangle.Left) // Don't draw gridlines that are off-screen to the left
							{
								strat.g.DrawLine(penPaleBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
								strat.g.DrawLine(penXORDottedBorder,pFrom.X,pFrom.Y,pTo.X,pTo.Y);
							}
							x+=c.Width;
						}
					}
				}
				pLocation.Y+=(nHeight);
				currentItem=currentItem.NextVisible;
				nCurrentVisibleIndex++;
			}
			// When measuring, the height is the sum of the row heights walked. With no rows it is
			// 0.
			if(strat.IsDimensionCall && strat.objectDimensions==this)
			{
				strat.rDimensions=this.ClientRectangle;
				strat.rDimensions.Height=pLocation.Y-ClientRectangle.Y;
				return(true);
			}
			else if(strat.reason==StrategyReasonEnum.MouseDown||strat.reason==StrategyReasonEnum.MouseDoubleClick)
			{
				// The empty-area click is raised at most once for each strategy pass.
				if(!strat.MouseEventHandled) // Event might occur several times along the way if mouse buttons are held down - don't want to get overloaded
				{
					strat.MouseEventHandled=true;
					ItemClickEventArgs evArgs=new ItemClickEventArgs(m_ItemUsage,ItemClickAreaEnum.EmptyArea,null,null,null,strat.evArgs);
					OwningControl.CallItemClick(strat.reason,evArgs);
					if(evArgs.Handled)
					{
						return(true);
					}
				}
			}
			else if(strat.reason==StrategyReasonEnum.MouseUp)
			{
				if(!strat.MouseEventHandled) // Event might occur several times along the way if mouse buttons are held down - don't want to get overloaded
				{
					strat.MouseEventHandled=true;
					ItemClickEventArgs evArgs=new ItemClickEventArgs(m_ItemUsage,ItemClickAreaEnum.EmptyArea,null,null,null,strat.evArgs);
					OwningControl.CallItemReleased(strat.reason,evArgs);
					if(evArgs.Handled)
					{
						return(true);
					}
				}
			}
			else if(strat.reason==StrategyReasonEnum.MouseMove)
			{
				// Remove old hover stuff - if there were any item objects, they'd have snagged any
				// item remaining to the Handled clause earlier - So if we get here, it means that
				// nothing Was hovering on anything hoverable...
				OwningControl.FlybyObject=null;
				OwningControl.HoverState.RegisterHoverObject(this,null);
				return(true);
			}
			return(false);
		}
		protected void PaintControl(System.Drawing.Graphics g,Rectangle clipRect)
		{
			StrategyClass s=StrategyClass.StrategyPaint(g,OwningControl,this,clipRect);
			StrategyRoutine(s);
		}

		// Used in search from mouse click
		public ItemClass ItemFromPoint(Point searchPoint)
		{
			if(ItemUsage!=UsageLocationEnum.items) return(null);
			return(ItemFromPoint(searchPoint,false));
		}
		public ItemClass ItemFromPoint(Point searchPoint,bool fIgnoreX)
		{
			if(ItemUsage!=UsageLocationEnum.items) return(null);
			ItemClass item=OwningControl.TopItem;
			if(item==null) return(null);

			Point pLocation=new Point(0,0);
			Size szDisplay=new Size(ClientRectangle.Width,ClientRectangle.Height);
			if(searchPoint.X<pLocation.X)
			{
				// When fIgnoreX is set, an x outside the pane is clamped to the nearest edge, so
				// only the row matters. Otherwise such an x gives null.
				if(!fIgnoreX) return(null); // This is to search
				searchPoint.X=pLocation.X;
			}
			if(searchPoint.X>=pLocation.X+szDisplay.Width)
			{
				if(!fIgnoreX) return(null); // This is to search
				searchPoint.X=pLocation.X+szDisplay.Width-1;
			}

			CellClass c=CellFromPoint(searchPoint,false);
			if(c==null) return(null);
			return(c.OwningItem);
		}
		internal CellClass CellFromPoint(Point searchPoint,bool fReal)
		{
			ItemClass item=SftTree.GetTopItem(OwningControl,ItemUsage);
			if(item==null) return(null);

			Point pLocation=new Point(0,0);
			Size szDisplay=new Size(ClientRectangle.Width,ClientRectangle.Height);
			// searchPoint is in pane client coordinates starting at (0,0). Points outside the pane
			// give null.
			if(searchPoint.X<pLocation.X || searchPoint.X>=pLocation.X+szDisplay.Width) return(null);
			if(searchPoint.Y<pLocation.Y || searchPoint.Y>=pLocation.Y+szDisplay.Height) return(null);

			while(pLocation.Y<szDisplay.Height)
			{
				// count across up to our scroll position to locate first cell in question
				// Loop through each column not yet painted in this row...
				pLocation.X=(LeftPane?OwningControl.RowHeaders.Width:0);
				// The start x takes away the horizontal scroll offset. In the left pane it also
				// starts after the row header width.
				pLocation.X-=(LeftPane?OwningControl.HorizontalOffset:OwningControl.HorizontalOffsetRight);
				item.LastY=pLocation.Y;
				int nHeight=item.RealHeight;
				if(searchPoint.Y<pLocation.Y+nHeight)
				{
					// The left pane covers display positions 0 up to Left.Columns. The right pane
					// covers positions from Left.Columns onward, Right.Columns of them.
					int nCellIdx=LeftPane?0:OwningControl.Splitter.Left.Columns;
					int nLCols=OwningControl.Splitter.Left.Columns;
					int nRCols=OwningControl.Splitter.Right.Columns;
					int nCellCnt=LeftPane?
						OwningControl.Splitter.Left.Columns
						:
						OwningControl.Splitter.Right.Columns;
					int nCols=OwningControl.Columns.Count;
					int x;
					for(x=nCellIdx;x<nCellIdx+nCellCnt;x++)
					{
						int nIndex=OwningControl.Columns.PositionToIndex(x);
						// A point left of the current start, such as over the row header, matches
						// no cell.
						if(searchPoint.X<pLocation.X)
						{
							return(null);
						}
						CellClass r=item.Cells[nIndex];
						// The test uses <=, so a point exactly on a cell's right edge belongs to
						// that cell.
						if(searchPoint.X<=pLocation.X+r.RealWidth)
						{
							// Located item of clicking/hovering
							if(!fReal)
							{
								// Unless fReal is set, a cell inside a merged span resolves to the
								// span's main cell.
								CellClass cellMain=r.MainCell;
								if(cellMain!=null)
								{
									r=cellMain;
								}
							}
							return(r);
						}
						pLocation.X+=(r.RealWidth);
					}
				}
				pLocation.Y+=nHeight;
				item=item.NextVisible;
				if(item==null) break;
			}
			return(null);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			ISubCtrl.OnMouseMove(e);
			base.OnMouseMove(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			ISubCtrl.OnMouseWheel(e);
			base.OnMouseWheel(e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			ISubCtrl.OnMouseEnter(e);
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			// Clear hover stuff when mouse leaves control:
			ISubCtrl.OnMouseLeave(e);
			base.OnMouseLeave(e);
		}
		protected override void OnMouseHover(EventArgs e)
		{
			ISubCtrl.OnMouseHover(e);
			base.OnMouseHover(e);
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			ISubCtrl.OnMouseClick(e);
			base.OnMouseClick(e);
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			ISubCtrl.OnMouseDoubleClick(e);
			base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ISubCtrl.OnMouseDown(e);
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// We get this event for every item and column which is not
			// where the mouse was clicked, so we have to make sure we tell
			// ItemsControl whether the "gate" is in effect or not so
			// as not to propagate unrelated events to child items (a click on
			// any item/column object triggers one of these for e/v/e/r/y object in
			// the entire control):
			ISubCtrl.OnMouseUp(e);
			base.OnMouseUp(e);
		}

		internal bool LeftPane
		{
			get
			{
				return(m_fLeft);
			}
		}
		internal ItemsControlClass Partner
		{
			get
			{ 
				return(m_Partner);
			}
			set
			{
				// Null is accepted, and it leaves the pane with no partner to update.
				if(m_Partner==value) return;
				// Allow null as well as e/v/e/r/y non-null value
				m_Partner=value;
			}
		}
		internal UsageLocationEnum ItemUsage
		{
			get
			{
				return(m_ItemUsage);
			}
		}
		private bool m_fVisible=true;
		internal bool Visible
		{
			get
			{
				return(m_fVisible);
			}
			set
			{
				m_fVisible=value;
				// The flag is kept alongside base.Visible, so the getter returns the value set
				// here and not the effective visibility.
				base.Visible=m_fVisible;
			}
		}
	}
}
