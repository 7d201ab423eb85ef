/*
 * Holds the splitter bar's state: visibility, offset, width, drag limits and lock. It creates the
 * LeftPane and RightPane, which keep a reference back to this instance and read Visible and Offset
 * each time they compute a layout. Setters validate and store the value, then ask the owning
 * control to invalidate or reposition its child windows, and raise PropertyChanged. Visible and
 * Locked skip all of this when the value is unchanged, but Width and Offset do not. MakeOptimal
 * derives Offset from the left pane's column range plus the row header width.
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
	/// An instance of the SplitterClass class represents the splitter bar in a SftTree/NET control 
	/// and its attributes.
	/// </summary>
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
	[Description("An instance of the SplitterClass class represents the splitter bar in a SftTree/NET control and its attributes.")]
	[ToolboxItem(false)]
	[TypeConverter(typeof(SplitterClassConverter))]
	public class SplitterClass : INotifyPropertyChanged, IOwningControl
	{
		private bool m_fVisible;
		private int m_SplitterOffset = 100;
		private int m_Width = 7;
		private int m_Min;
		/// <summary>
		/// Zero means no explicit maximum; the MaxOffset getter then uses only the limit derived
		/// from the client area.
		/// </summary>
		private int m_Max;
		private LeftPane m_Left;
		private RightPane m_Right;
		private bool m_fLocked;
		private SftTree m_OwningControl;

		/// <summary>
		/// Both panes are created once here and never replaced, since Left and Right have no
		/// setters.
		/// </summary>
		internal SplitterClass(SftTree owningControl)
		{
			m_OwningControl = owningControl;
			m_Left = new LeftPane(m_OwningControl, this);
			m_Right = new RightPane(m_OwningControl, this);
		}
		

		/// <summary>
		/// Explicit interface implementation, so the owner is reachable through IOwningControl
		/// without a public member.
		/// </summary>
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return m_OwningControl;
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
		[Description("Occurs when a property of a SplitterClass instance is modified.")]
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string property)
		{
			if(PropertyChanged!=null)
			{
				PropertyChanged(this,new PropertyChangedEventArgs(property));
			}
		}

		#endregion PropertyChanged
		#region Visible

		[Category("Appearance")]
		[SavePropsAttribute()]
		[DefaultValue(false)]
		[Description("Indicates whether the splitter bar is visible.")]
		public bool Visible
		{
			get
			{
				return m_fVisible;
			}
			set
			{
				if(m_fVisible==value)
					return;

				m_fVisible=value;
				// Showing or hiding the bar moves columns between the panes, so the whole control
				// is invalidated.
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("Visible");
			}
		}


		#endregion
		#region Left

		[SavePropsAttribute()]
		[Category("Misc")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Describes the attributes of the left pane in a split tree control.")]
		public LeftPane Left
		{
			get
			{
				return m_Left;
			}
		}


		#endregion
		#region Right

		[SavePropsAttribute()]
		[Category("Misc")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Describes the attributes of the right pane in a split tree control.")]
		public RightPane Right
		{
			get
			{
				return m_Right;
			}
		}


		#endregion
		#region Area

		[Description("The area of the splitter bar.")]
		[Browsable(false)]
		public Rectangle Area
		{
			get
			{
				Rectangle r = Rectangle.Empty;
				if(Visible)
				{
					// Clamps the drawn x into 0 through client width minus Width without changing
					// Offset; for example, client 300, width 7 and offset 400 give 293. If the
					// client is narrower than the bar, the inner result is negative and Max makes
					// it 0.
					int splX = Math.Max(0, Math.Min(OwningControl.ClientRectangle.Width - Width, Offset));
					r = new Rectangle(splX, 0, Width, OwningControl.ClientRectangle.Height);
				}

				return r;
			}
		}

		#endregion
		#region Width

		[SavePropsAttribute()]
		[Category("Layout")]
		[DefaultValue(7)]
		[Description("The width of the splitter bar.")]
		public int Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				// Only widths 3 through 7 inclusive are accepted.
				if(value<3 || value>7)
					throw new ArgumentOutOfRangeException();

				m_Width = value;
				// Child windows are repositioned only while the bar is shown. PropertyChanged
				// fires even when the value did not change.
				if(Visible)
					OwningControl.RepositionChildWindows();
				NotifyPropertyChanged("Width");
			}
		}


		#endregion
		#region Offset

		[SavePropsAttribute()]
		[Category("Layout")]
		[DefaultValue(100)]
		[Description("The horizontal offset of the splitter bar. ")]
		public int Offset
		{
			get
			{
				return m_SplitterOffset;
			}
			
			set
			{
				// Only negative values are rejected; larger values are stored as given, and Area
				// clamps the drawn bar instead.
				if(value<0)
					throw new ArgumentOutOfRangeException();

				m_SplitterOffset = value;
				if(Visible)
					OwningControl.RepositionChildWindows();
				NotifyPropertyChanged("Offset");
			}
		}


		#endregion
		#region MinOffset

		[SavePropsAttribute()]
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("The minimum offset of the splitter bar while the user moves the splitter bar.")]
		public int MinOffset
		{
			get
			{
				return Math.Max(m_Min,0);
			}
			
			set
			{
				if(value<0)
					throw new ArgumentOutOfRangeException();

				m_Min=value;
				NotifyPropertyChanged("MinOffset");
			}
		}

		#endregion
		#region MaxOffset

		[SavePropsAttribute()]
		[Category("Layout")]
		[Description("The maximum offset of the splitter bar while the user moves the splitter bar.")]
		public int MaxOffset
		{
			get
			{
				// The limit leaves room for the bar and a visible vertical scroll bar; for
				// example, client 500, width 7 and scroll bar 17 give 476. An explicit m_Max of
				// 300 then yields 300, while 600 still yields 476.
				int iMax = OwningControl.ClientRectangle.Width - Width;
				if(OwningControl.m_sbVert.Visible)
					iMax -= OwningControl.m_sbVert.Width;

				if(m_Max!=0)
					return Math.Min(iMax, m_Max);

				return iMax;
			}
			set
			{
				if(value<0)
					throw new ArgumentOutOfRangeException();

				m_Max=value;
				NotifyPropertyChanged("MaxOffset");
			}
		}

		private bool ShouldSerializeMaxOffset()
		{
			// Only an explicit maximum is persisted; ResetMaxOffset returns to 0, the derived
			// limit.
			return (m_Max!=0);
		}
		private void ResetMaxOffset()
		{
			m_Max = 0;
		}


		#endregion
		#region MakeOptimal
		
		[Description("Positions the splitter bar optimally, so the left pane can display as much data as possible " 
		             + "without a horizontal scroll bar. ")]
		public void MakeOptimal()
		{
			// Does nothing while the splitter is hidden.
			if(!Visible)
				return;

			int iOffset = 0;
			int iFirst = OwningControl.Columns.FirstDisplayedIndex;
			int iLast = Left.LastDisplayedIndex;
			// Offset becomes CalcColumnWidth over the range from the collection's first displayed
			// column to the left pane's last one, plus RowHeaders.Width. Assigning it through the
			// property repositions child windows and raises PropertyChanged.
			iOffset = OwningControl.Columns.CalcColumnWidth(iFirst, iLast);
			iOffset += OwningControl.RowHeaders.Width;
			Offset = iOffset;
		}


		#endregion
		#region Locked

		[SavePropsAttribute()]
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Indicates whether the splitter bar is locked and cannot be moved.")]
		public bool Locked
		{
			get
			{
				return m_fLocked;
			}
			set
			{
				// Locked is only stored and announced here; no redraw is requested.
				if(m_fLocked==value)
					return;

				m_fLocked=value;
				NotifyPropertyChanged("Locked");
			}
		}

		#endregion
	}
}
