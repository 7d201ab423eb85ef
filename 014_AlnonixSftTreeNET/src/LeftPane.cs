/*
 * Computes the rectangles and column range of the pane left of the splitter bar. Area starts from
 * the client rectangle, or from the strip left of the splitter offset, and subtracts the scroll
 * bars that apply. ItemsArea then removes the left header and footer. Columns caps a stored count
 * by the control's column count, and the displayed-index properties map display positions 0
 * through Columns-1 to column indexes through PositionToIndex. While the splitter is hidden, the
 * left pane takes the whole client area and every column, and the index properties defer to the
 * column collection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Alnonix.Controls;


namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// An instance of the LeftPane class represents the left pane in a SftTree/NET control.
	/// </summary>
	[TypeConverter(typeof(LeftPaneConverter))]
	[Description("An instance of the LeftPane class represents the left pane in a SftTree/NET control.")]
	[ToolboxItem(false)]
	public class LeftPane
	{
		private SftTree m_OwningControl;
		private SplitterClass m_Splitter;
		/// <summary>
		/// Requested column count for the left pane. It only takes effect while the splitter is
		/// visible, and the Columns getter caps it by the real column count.
		/// </summary>
		private int m_Columns;

		internal LeftPane(SftTree OwningControl, SplitterClass splitter)
		{
			m_OwningControl = OwningControl;
			m_Splitter = splitter;
		}


		internal SplitterClass Splitter
		{
			get
			{
				return m_Splitter;
			}
		}

		
		internal SftTree OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}


		#region PropertyChanged

		[Browsable(false)]
		[Description("Occurs when a property of a LeftPane instance is modified.")]
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string property)
		{
			if(PropertyChanged!=null)
			{
				PropertyChanged(this,new PropertyChangedEventArgs(property));
			}
		}


		#endregion PropertyChanged
		#region Area

		[Browsable(false)]
		[Description("The area of the left pane.")]
		public Rectangle Area
		{
			get
			{
				Rectangle r;

				// With the splitter shown, the pane runs from x 0 to the splitter offset; for
				// example, offset 100 in a client 300 high gives 100 by 300. In that case the
				// vertical scroll bar is subtracted only from the right pane.
				if(Splitter.Visible)
				{
					r = new Rectangle(0, 0, Splitter.Offset, Splitter.OwningControl.ClientRectangle.Height);
				}
				else
				{
					r = Splitter.OwningControl.ClientRectangle;
					if(Splitter.OwningControl.m_sbVert.Visible)
					{
						r.Width -= OwningControl.m_sbVert.Width;
					}
				}
				// The left horizontal scroll bar shortens the pane whether or not the splitter is
				// shown.
				if(Splitter.OwningControl.m_sbHorzL.Visible)
				{
					r.Height -= OwningControl.m_sbHorzL.Height;
				}
				
				return r;
			}
		}

		#endregion
		#region ItemsArea

		[Browsable(false)]
		[Description("The area of the item area in the left pane.")]
		public Rectangle ItemsArea
		{
			get
			{
				Rectangle r = Area;
				// A header moves the top down and shortens the rectangle, while a footer only
				// shortens it from the bottom; for example, Area height 300 with header 20 and
				// footer 18 gives Y 20 and height 262.
				if(Splitter.OwningControl.m_HeaderLeft.Visible)
				{
					r.Y += Splitter.OwningControl.m_HeaderLeft.Height;
					r.Height -= Splitter.OwningControl.m_HeaderLeft.Height;
				}
				if(Splitter.OwningControl.m_FooterLeft.Visible)
				{
					r.Height -= Splitter.OwningControl.m_FooterLeft.Height;
				}
				return r;
			}
		}

		#endregion
		#region Columns

		[SavePropsAttribute()]
		[Category("Layout")]
		[Description("The number of columns displayed in the left pane.")]
		public int Columns
		{
			get
			{
				int iCount = OwningControl.Columns.Count;
				// Without a splitter every column belongs to this pane and the stored value is
				// ignored.
				if(!Splitter.Visible)
					return iCount;

				// A stored count larger than the column list is capped; for example, m_Columns 5
				// with 3 columns yields 3.
				return Math.Min(m_Columns, iCount);
			}
			set
			{
				// Assigning the current value returns early, with no invalidation and no
				// PropertyChanged.
				if(m_Columns==value)
					return;

				if(value<0)
					throw new ArgumentOutOfRangeException();

				m_Columns = value;

				// The column split changes which pane draws each column, so the whole control is
				// invalidated.
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("Columns");
			}
		}

		private bool ShouldSerializeColumns()
		{
			// The count is persisted only while a splitter exists and the count is nonzero.
			return (Splitter.Visible && m_Columns!=0);
		}


		internal ColumnClass FirstDisplayed
		{
			get
			{
				int iIndex = FirstDisplayedIndex;
				if(iIndex<0)
					return null;
			
				return OwningControl.Columns[iIndex];
			}
		}
		internal int FirstDisplayedIndex
		{
			get
			{
				if(!Splitter.Visible)
					return OwningControl.Columns.FirstDisplayedIndex;
			
				// -1 means the pane shows no column; FirstDisplayed turns it into null.
				if(this.Columns==0)
					return -1;

				return OwningControl.Columns.PositionToIndex(0);
			}
		}
		internal ColumnClass LastDisplayed
		{
			get
			{
				int iIndex = LastDisplayedIndex;
				if(iIndex<0)
					return null;
			
				return OwningControl.Columns[iIndex];
			}
		}
		internal int LastDisplayedIndex
		{
			get
			{
				if(!Splitter.Visible)
					return OwningControl.Columns.LastDisplayedIndex;
				
				if(this.Columns==0)
					return -1;

				// The last display position is Columns-1; for example, with 3 left columns this is
				// position 2.
				return OwningControl.Columns.PositionToIndex(this.Columns-1);
			}
		}
		internal int LastDisplayedAndVisibleIndex
		{
			get
			{
				if(!Splitter.Visible)
					return OwningControl.Columns.LastDisplayedAndVisibleIndex;
				
				if(this.Columns==0)
					return -1;

				// Walks back from the last position, skipping columns whose _Width is 0, and
				// returns the first one with a positive width, or -1 if all have zero width.
				for(int i=this.Columns-1 ; i>=0 ; i--)
				{
					int iColumn = OwningControl.Columns.PositionToIndex(i);
					if(OwningControl.Columns[iColumn]._Width>0)
						return iColumn;
				}
				return -1;
			}
		}


		#endregion
	}
}
