/*
 * Computes the rectangles and column range of the pane right of the splitter bar. It stores no
 * column count of its own and derives everything from the splitter and the left pane: its columns
 * are display positions Left.Columns through Count-1. While the splitter is hidden, Area is empty
 * and the index properties return -1, so this pane only has content while the splitter is shown.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// An instance of the RightPane class represents the right pane in a SftTree/NET control.
	/// </summary>
	[TypeConverter(typeof(RightPaneConverter))]
	[Description("An instance of the RightPane class represents the right pane in a SftTree/NET control.")]
	[ToolboxItem(false)]
	public class RightPane
	{
		private SftTree m_OwningControl;
		private SplitterClass m_Splitter;

		internal RightPane(SftTree OwningControl, SplitterClass splitter)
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


		#region Area

		[Browsable(false)]
		[Description("The area of the right pane.")]
		public Rectangle Area
		{
			get
			{
				Rectangle r = Rectangle.Empty;

				// The pane starts just after the splitter bar; for example, offset 100, width 7
				// and client width 500 give x 107 and width 393, less the vertical scroll bar
				// width if it is shown.
				if(Splitter.Visible)
				{
					int splEnd = Splitter.Offset + Splitter.Width;
					r = new Rectangle(
					        splEnd, 
					        0, 
					        Splitter.OwningControl.ClientRectangle.Width - splEnd, 
					        Splitter.OwningControl.ClientRectangle.Height);
					// The right pane has its own horizontal scroll bar, separate from the left
					// pane's.
					if(Splitter.OwningControl.m_sbHorzR.Visible)
					{
						r.Height -= OwningControl.m_sbHorzR.Height;
					}
					if(Splitter.OwningControl.m_sbVert.Visible)
					{
						r.Width -= OwningControl.m_sbVert.Width;
					}
				}
				
				return r;
			}
		}

		#endregion
		#region ItemsArea

		[Browsable(false)]
		[Description("The area of the item area in the right pane.")]
		public Rectangle ItemsArea
		{
			get
			{
				Rectangle r = Area;
				// Same header and footer trimming as the left pane, using the right header and
				// footer.
				if(Splitter.OwningControl.m_HeaderRight.Visible)
				{
					r.Y += Splitter.OwningControl.m_HeaderRight.Height;
					r.Height -= Splitter.OwningControl.m_HeaderRight.Height;
				}
				if(Splitter.OwningControl.m_FooterRight.Visible)
				{
					r.Height -= Splitter.OwningControl.m_FooterRight.Height;
				}
				return r;
			}
		}

		#endregion
		#region Columns

		[Browsable(true)]
		[Description("The number of columns displayed in the right pane.")]
		public int Columns
		{
			get
			{
				int iCount = OwningControl.Columns.Count;
				int iLeftCols = Splitter.Left.Columns;
				// The remainder after the left pane; for example, 6 columns with 2 on the left
				// gives 4. When the splitter is hidden, Left.Columns equals the full count, so
				// this is 0.
				int iRightCols = iCount - iLeftCols;
				return iRightCols;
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
					return -1;
				
				if(this.Columns==0)
					return -1;

				// The right pane always ends at the control's last display position.
				return OwningControl.Columns.PositionToIndex(OwningControl.Columns.Count-1);
			}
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
					return -1;
			
				if(this.Columns==0)
					return -1;

				// The first position after the left pane's positions; for example, with 2 left
				// columns this is position 2.
				return OwningControl.Columns.PositionToIndex(Splitter.Left.Columns);
			}
		}
		internal int FirstDisplayedAndVisibleIndex
		{
			get
			{
				if(!Splitter.Visible)
					return -1;
				
				if(this.Columns==0)
					return -1;

				int first = Splitter.Left.Columns;
				// Scans forward from the first right-pane position and returns the first column
				// with a positive _Width, or -1 if none has one.
				for(int i=first ; i<OwningControl.Columns.Count ; i++)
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
