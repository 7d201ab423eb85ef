/*
 * Holds the tree control's designer-visible appearance and behavior properties, along with helpers
 * that measure cells, panes and horizontal scroll extents. Most setters store a backing field,
 * call MarkInvalidOutsideIn so the control is redrawn with the new value, and then raise
 * NotifyPropertyChanged with the property name. Some setters skip all of that when the value is
 * unchanged, while others run it on every assignment. A few setters also copy the value into
 * rendering state, either m_CellRendering or static CellClass methods. GetDimensions sends a
 * measuring strategy to whichever header, item or footer pane owns an object, and
 * RecalcHorizontalExtent divides the displayed column widths between the left and right extents
 * depending on whether the splitter is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
    {
    public partial class SftTree
        {
//****************************************************************************
        #region Properties

        [Category("Behavior")]
        [DefaultValue(100)]
        [Description("The interval for horizontal and vertical scrolling.")]
        public int AutoScrollInterval
            {
            // Repeat period of auto-scrolling; the auto-scroll timer handler reloads it on every
            // tick, and AutoScrollOnceStart uses it as the one-shot delay.
            get
                {
                return m_AutoScrollInterval;
                }
            set
                {
                // The range check sits inside the change test, so assigning the value already
                // stored never throws. A different value below 50 throws
                // ArgumentOutOfRangeException and leaves the old interval in place: 49 is rejected
                // while 50 is accepted.
                if (m_AutoScrollInterval != value)
                    {
                    if (value < 50)
                        {
                        throw new ArgumentOutOfRangeException();
                        }
                    m_AutoScrollInterval = value;
                    NotifyPropertyChanged("AutoScrollInterval");
                    }
                }
            }
        
        /// <summary>
        /// Initial delay that AutoScrollStart loads into the auto-scroll timer. After the first
        /// tick the handler switches the timer to AutoScrollInterval. It has the same minimum of 50
        /// and the same rule that assigning the current value never throws.
        /// </summary>
        [Category("Behavior")]
        [SavePropsAttribute]
        [DefaultValue(750)]
        [Description("The initial delay before horizontal and vertical scrolling starts.")]
        public int AutoScrollStartInterval
            {
            get
                {
                return m_AutoScrollStartInterval;
                }
            set
                {
                if (m_AutoScrollStartInterval != value)
                    {
                    if (value < 50)
                        {
                        throw new ArgumentOutOfRangeException();
                        }
                    m_AutoScrollStartInterval = value;
                    NotifyPropertyChanged("AutoScrollStartInterval");
                    }
                }
            }

        [Category("Behavior")]
        [SavePropsAttribute]
        [DefaultValue(DragStyleEnum.Detect)]
        [Description(
            "Indicates how drag &amp; drop operations are detected.")]
        public DragStyleEnum DragStyle
            {
            get
                { 
                return m_DragStyle; 
                }
            set
                {
                if (m_DragStyle != value)
                    {
                    m_DragStyle = value;
                    NotifyPropertyChanged("DragStyle");
                    }
                }
            }

        /// <summary>
        /// Computed on each read and never stored. It is the hierarchy indent for the deepest level
        /// recorded so far (MaxLevel), plus the ItemImageArea width padded by
        /// Dimensions.BeforeIconPart and Dimensions.AfterIconPart. The image part is added only
        /// when that width is positive, so with no item images only the indent counts.
        /// </summary>
        [Browsable(false)]
        [Description(
            "The width of the area added to the hierarchy column " +
            "for hierarchical components. ")
        ]
        public int OverheadWidth
            {
            get
                {
                int ic = this.CalcHierarchyWidth(MaxLevel);
                
                Size sz = this.ItemImageArea;
                if (sz.Width > 0)
                    {
                    ic += Dimensions.BeforeIconPart 
                        + this.ItemImageArea.Width 
                        + Dimensions.AfterIconPart;
                    }
                return ic;
                }
            }

        /// <summary>
        /// Only raises the recorded deepest level; an equal or smaller level is ignored. It can
        /// therefore be called for each item as it is placed without ever lowering the maximum. An
        /// increase marks the control invalid, because OverheadWidth is derived from this level.
        /// </summary>
        internal void UpdateMaxLevel(int level)
            {
            if (level > m_MaxLevel)
                {
                m_MaxLevel = level;
                MarkInvalidOutsideIn();
                }
            }

        /// <summary>
        /// Unlike UpdateMaxLevel, this sets the level exactly and so can also lower it. It still
        /// invalidates only when the stored level actually changes.
        /// </summary>
        internal void SetMaxLevel(int level)
            {
            if (level != m_MaxLevel)
                {
                m_MaxLevel = level;
                MarkInvalidOutsideIn();
                }
            }

        internal int MaxLevel
            {
            get
                {
                return m_MaxLevel;
                }
            }
    
        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(3)]
        [Description("The maximum number of text lines " +
                     "to be displayed by cells in the item area.")]
        public int MaxLines
            {
            get
                {
                return m_MaxLines;
                }
            set
                {
                // Negative counts are clamped to 0 before the change test, so assigning -5 while
                // MaxLines is already 0 does nothing: no invalidation and no notification.
                if (value < 0)
                    {
                    value = 0;
                    }
                if (m_MaxLines != value)
                    {
                    m_MaxLines = value;
                    // The line limit is also copied into the shared m_CellRendering object, so the
                    // value is held both here and in the object that renders cells.
                    m_CellRendering.MaxLines = value;
                    // Passes true, unlike the other setters in this file, which all call the
                    // parameterless form.
                    MarkInvalidOutsideIn(true);
                    NotifyPropertyChanged("MaxLines");
                    }
                }
            }

        /// <summary>
        /// The tooltip object is exposed read-only. DesignerSerializationVisibility.Content makes
        /// the designer serialize the properties of this instance instead of assigning a new one.
        /// </summary>
        [SavePropsAttribute]
        [Category("Misc")]
        [Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The control's ToolTipClass instance defining tooltips.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipClass ToolTip
            {
            get
                { 
                return m_ToolTip; 
                }
            }

        [SavePropsAttribute]
        [Category("Misc")]
        [Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The control's ToolTipClass instance defining scrolltips.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipClass ScrollTip
            {
            get
                { 
                return m_ScrollTip; 
                }
            }

        /// <summary>
        /// Public entry point limited to cells; it delegates to GetDimensions, which also accepts
        /// pane controls and row headers.
        /// </summary>
        public Rectangle GetDimension(CellBaseClass Cell)
            {
            return GetDimensions(Cell);
            }

        /// <summary>
        /// Builds a dimensions strategy for the object and runs it through the routine of the one
        /// pane that owns the object. The rectangle the strategy ends up holding is returned.
        /// </summary>
        internal Rectangle GetDimensions(Object o)
            {
            // The strategy needs a Graphics for the control's window. Reading Handle creates the
            // window handle if none exists yet. The Graphics is disposed on both return paths
            // below.
            Graphics            gGraphics = Graphics.FromHwnd(this.Handle);
            StrategyClass       strategy  = StrategyClass.StrategyDimensions(gGraphics, this, o);
            // Pane controls are matched to panes by reference identity; any other object is
            // treated as a row header or cell.
            bool                fItems    = (o is ItemsControlClass);
    
            if (fItems)
                {
                if (o == m_CoreLeft)
                    {
                    strategy.ContainingControl = m_CoreLeft;
                    m_CoreLeft.StrategyRoutine(strategy);
                    }
                else if (   Splitter.Visible
                            && (o == m_CoreRight))
                    {
                    strategy.ContainingControl = m_CoreRight;
                    m_CoreRight.StrategyRoutine(strategy);
                    }
                else if (o == m_HeaderLeft)
                    {
                    strategy.ContainingControl = m_HeaderLeft;
                    m_HeaderLeft.StrategyRoutine(strategy);
                    }
                else if (   Splitter.Visible
                            && (o == m_HeaderRight))
                    {
                    strategy.ContainingControl = m_HeaderRight;
                    m_HeaderRight.StrategyRoutine(strategy);
                    }
                else if (o == m_FooterLeft)
                    {
                    strategy.ContainingControl = m_FooterLeft;
                    m_FooterLeft.StrategyRoutine(strategy);
                    }
                else if (   Splitter.Visible
                            && (o == m_FooterRight))
                    {
                    strategy.ContainingControl = m_FooterRight;
                    m_FooterRight.StrategyRoutine(strategy);
                    }
                }
            else
                {
                UsageLocationEnum               eUsageLocation;
                bool                            fLeft;
                RowHeaderClass                  RowHeader;
                CellClass                       Cell;
                
                // A row header is always routed to a left pane, while a cell uses its InLeftPane
                // flag. The owning item's UsageLocation picks header, footer or items. Example: a
                // footer cell whose InLeftPane is false is measured by m_FooterRight.
                if (o is RowHeaderClass)
                    {
                    RowHeader       = (RowHeaderClass)o;
                    eUsageLocation  = RowHeader.OwningItem.UsageLocation;
                    fLeft           = true;
                    }
                else if (o is CellClass)
                    {
                    Cell            = (CellClass)o;
                    eUsageLocation  = Cell.OwningItem.UsageLocation;
                    fLeft           = Cell.InLeftPane;
                    }
                else
                    {
                    // Objects of any other type are not measured. The Graphics is released first,
                    // and the strategy's unmodified rectangle is returned.
                    gGraphics.Dispose();
                    return strategy.rDimensions;
                    }
    
                // If the usage location has no case below, no pane routine runs and the initial
                // rectangle is returned.
                switch (eUsageLocation)
                    {
                    case UsageLocationEnum.header:
                        if (fLeft)
                            {
                            strategy.ContainingControl = m_HeaderLeft;
                            m_HeaderLeft.StrategyRoutine(strategy);
                            }
                        else
                            {
                            strategy.ContainingControl = m_HeaderRight;
                            m_HeaderRight.StrategyRoutine(strategy);
                            }
                        break;
    
                    case UsageLocationEnum.footer:
                        if (fLeft)
                            {
                            strategy.ContainingControl = m_FooterLeft;
                            m_FooterLeft.StrategyRoutine(strategy);
                            }
                        else
                            {
                            strategy.ContainingControl = m_FooterRight;
                            m_FooterRight.StrategyRoutine(strategy);
                            }
                        break;
    
                    case UsageLocationEnum.items:
                        if (fLeft)
                            {
                            strategy.ContainingControl = m_CoreLeft;
                            m_CoreLeft.StrategyRoutine(strategy);
                            }
                        else
                            {
                            strategy.ContainingControl = m_CoreRight;
                            m_CoreRight.StrategyRoutine(strategy);
                            }
                        break;
                    }
                }
    
            gGraphics.Dispose();
            return strategy.rDimensions;
            }

        [Description("Recalculates the optimal horizontal scrolling extent.")]
        public void RecalcHorizontalExtent()
            {
            int iHorizontalExtent;
            int iFirst;
            int iLast;

            // With the splitter shown, the left extent covers the columns from the first displayed
            // one through the left side's last displayed index. The right extent covers the right
            // side's first displayed index through the last displayed column. Example: displayed
            // columns 0–4, with the left side ending at 1 and the right starting at 2, give the
            // widths of columns 0–1 and 2–4.
            if (Splitter.Visible)
                {
                iHorizontalExtent = 0;

                iFirst = Columns.FirstDisplayedIndex;
                iLast  = Splitter.Left.LastDisplayedIndex;
    
                iHorizontalExtent = Columns.CalcColumnWidth(iFirst, iLast);
                
                HorizontalExtent = iHorizontalExtent + 0;

                iFirst = Splitter.Right.FirstDisplayedIndex;
                iLast  = Columns.LastDisplayedIndex;
    
                iHorizontalExtent = Columns.CalcColumnWidth(iFirst, iLast);
    
                HorizontalExtentRight = iHorizontalExtent + 0;
                }
            else
                {
                // Without a splitter, every displayed column counts toward the single left extent,
                // and the right extent is reset to zero.
                int iHorizontalExtent1 = 0;

                iFirst = Columns.FirstDisplayedIndex;
                iLast  = Columns.LastDisplayedIndex;
            
                iHorizontalExtent1 = Columns.CalcColumnWidth(iFirst, iLast);

                HorizontalExtent      = iHorizontalExtent1 + 0;
                HorizontalExtentRight = + 0;
                }
            }

        [Category("Behavior")]
        [SavePropsAttribute]
        [DefaultValue(true)]
        [Description("Indicates whether items in the item area " +
                     "are highlighted as the mouse cursor moves over cells.")]
        public bool FlybyHighlight
            {
            get {return m_fFlybyHighlight;}
            set
                {
                if (m_fFlybyHighlight != value)
                    {
                    m_fFlybyHighlight = value;

                    // When the flag tested here is set, the underline setting is assigned through
                    // its own property. Both options then change together, and the renderer's
                    // UnderlineHot follows along.
                    if (m_fOlderThan_2_0_8_0)
                        {
                        FlybyHighlightUnderline = value;
                        }
    
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("FlybyHighlight");
                    }
                }
            }
          
        [Category("Behavior")]
        [SavePropsAttribute]
        [DefaultValue(true)]
        [Description("whether items in the item area are underlined " +
                     "as the mouse cursor moves over cells.")]
        public bool FlybyHighlightUnderline
            {
            get {return m_fFlybyHighlightUnderline;}
            set
                {
                if (m_fFlybyHighlightUnderline != value)
                    {
                    m_fFlybyHighlightUnderline = value;
                    // The flag is mirrored into the shared cell renderer as UnderlineHot, as well
                    // as being stored on the control.
                    m_CellRendering.UnderlineHot = value;

                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("FlybyHighlightUnderline");
                    }
                }
            }
          
        [Description("Displays the product's About box.")]
        public void AboutBox()
            {
            // At design time the form returned by PropertyForm.AboutBox is shown; at run time
            // AboutForm is shown with false. Either dialog is modal and is disposed as soon as it
            // closes.
            if (DesignMode)
                {
                PropertyForm pf = PropertyForm.AboutBox(this);

                pf.ShowDialog();
                pf.Dispose();
                }
            else
                {
                AboutForm form = new AboutForm(this, false);

                form.ShowDialog();
                form.Dispose();
                }
            }

        internal void AboutBox(bool fDesignerInfo)
            {
            // Shows AboutForm modally with true as its second argument and disposes it after it
            // closes.
            AboutForm form = new AboutForm(this, true);
            
            form.ShowDialog();
            form.Dispose();
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "Window")]
        [Description(
            "The background color of the empty area in the item area.")]
        public Color EmptyAreaBackColor
            {
            get
                {
                return m_EmptyAreaBackColor;
                }
            set
                {
                // This setter and BackColor compare before storing, so assigning the current color
                // triggers neither a redraw nor a notification.
                if (m_EmptyAreaBackColor != value)
                    {
                    m_EmptyAreaBackColor = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("EmptyAreaBackColor");
                    }
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "")]
        [Description(
            "The default background color for items in the item area.")]
        public override Color BackColor
            {
            get
                { 
                // Overrides Control.BackColor with its own field. Both get and set use m_BackColor
                // and never touch the base property. The designer default is the empty color.
                return m_BackColor; 
                }
            set
                {
                if (m_BackColor != value)
                    {
                    m_BackColor = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("BackColor");
                    }
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "WindowText")]
        [Description(
            "The default foreground color for items in the item area.")]
        public override Color ForeColor
            {
            get
                {
                return m_ForeColor;
                }
            set
                {
                // Unlike BackColor, this setter and each setter after it through TreeLineStyle
                // store without comparing. Assigning the same value again still invalidates the
                // control and raises NotifyPropertyChanged.
                m_ForeColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColor");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "Highlight")]
        [Description("The default background color for items in " +
                     "the item area that are selected.")]
        public Color BackColorSelected
            {
            get
                { 
                return m_BackColorSelected; 
                }
            set
                {
                m_BackColorSelected = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorSelected");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "HighlightText")]
        [Description("The default foreground color for items in " +
                     "the item area that are selected.")]
        public Color ForeColorSelected
            {
            get
                {
                return m_ForeColorSelected;
                }
            set
                {
                m_ForeColorSelected = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorSelected");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "")]
        [Description("The default background color for items in " +
                     "the item area that are selected, when the " +
                     "control does not have the input focus.")]
        public Color BackColorSelectedNoFocus
            {
            get
                { 
                return m_BackColorSelectedNoFocus; 
                }
            set
                {
                m_BackColorSelectedNoFocus = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorSelectedNoFocus");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "")]
        [Description("The default foreground color for items in " +
                     "the item area that are selected, when the " +
                     "control does not have the input focus.")]
        public Color ForeColorSelectedNoFocus
            {
            get
                {
                return m_ForeColorSelectedNoFocus;
                }
            set
                {
                m_ForeColorSelectedNoFocus = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorSelectedNoFocus");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "")]
        [Description("The default background color for items in " +
                     "the item area (odd numbered items).")]
        public Color BackColorOdd
            {
            get
                { 
                return m_BackColorOdd; 
                }
            set
                {
                m_BackColorOdd = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorOdd");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "WindowText")]
        [Description("The default foreground color for items in " +
                     "the item area (odd numbered items).")]
        public Color ForeColorOdd
            {
            get
                {
                return m_ForeColorOdd;
                }
            set
                {
                m_ForeColorOdd = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorOdd");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "GrayText")]
        [Description(
            "The default foreground color for items in the item area " +
            "that are disabled.")]
        public Color GrayText
            {
            get
                {
                return m_GrayText;
                }
            set
                {
                m_GrayText = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GrayText");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "Control")]
        [Description("The color used for horizontal grid lines.")]
        public Color GridHorizontalColor
            {
            get
                { 
                return m_GridHorizontalColor; 
                }
            set
                {
                m_GridHorizontalColor = value;
                // The color is also passed to a static CellClass method, so it is set at class
                // level as well as stored on this control. It is pushed again on every assignment,
                // even when unchanged.
                CellClass.SetGridLineColorHorizontal(m_GridHorizontalColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridHorizontalColor");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "Control")]
        [Description("The color used for vertical grid lines.")]
        public Color GridVerticalColor
            {
            get
                {
                return m_GridVerticalColor;
                }
            set
                {
                m_GridVerticalColor = value;
                // Same as the horizontal grid color: the value also goes to a static CellClass
                // method on each assignment.
                CellClass.SetGridLineColorVertical(m_GridVerticalColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridVerticalColor");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "Window")]
        [Description(
            "The background color of the hierarchy area.")]
        public Color HierarchyAreaColor
            {
            get
                {
                return m_HierarchyAreaColor;
                }
            set
                {
                m_HierarchyAreaColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HierarchyAreaColor");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(GridLinesStyleEnum.Both)]
        [Description("The grid lines style for all cells in the tree control.")]
        public GridLinesStyleEnum GridLines
            {
            get
                {
                return m_GridLines;
                }
            set
                {
                m_GridLines = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridLines");
                }
            }
        
        /// <summary>
        /// Internal flag that invalidates the control when set but, unlike the public properties,
        /// raises no change notification.
        /// </summary>
        internal bool GridLinesRaw
            {
            get
                {
                return m_GridLinesRaw;
                }
            set
                {
                m_GridLinesRaw = value;
                MarkInvalidOutsideIn();
                }
            }
        
        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(LinesPenStyleEnum.Solid)]
        [Description("The pen style used to draw grid lines.")]
        public LinesPenStyleEnum GridLinesPen
            {
            get
                {
                return m_GridLinesPen;
                }
            set
                {
                m_GridLinesPen = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridLinesPen");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(LinesPenStyleEnum.Solid)]
        [Description("The pen style used to draw tree lines.")]
        public LinesPenStyleEnum TreeLinesPen
            {
            get
                {
                return m_TreeLinesPen;
                }
            set
                {
                m_TreeLinesPen = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLinesPen");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "ControlDark")]
        [Description("The color used for tree lines. ")]
        public Color TreeLineColor
            {
            get
                {
                return m_TreeLineColor;
                }
            set
                {
                m_TreeLineColor = value;
                // Tree line color is likewise handed to a static CellClass method on each
                // assignment, in addition to the field.
                CellClass.SetTreeLineColor(m_TreeLineColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLineColor");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(TreeLineStyleEnum.AllLevels)]
        [Description(
            "Indicates how tree lines are displayed.")]
        public TreeLineStyleEnum TreeLineStyle
            {
            get
                {
                return m_TreeLineStyle;
                }
            set
                {
                m_TreeLineStyle = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLineStyle");
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(HierarchyColorStyleEnum.Inherit)]
        [Description(
            "Indicates whether the hierarchy area, in the hierarchy column, " +
            "inherits the cell's background color.")]
        public HierarchyColorStyleEnum HierarchyColorStyle
            {
            get
                {
                return m_HierarchyColorStyle;
                }
            set
                {
                // From here to the end of the file the setters compare first again, so only real
                // changes redraw and notify.
                if (m_HierarchyColorStyle != value)
                    {
                    m_HierarchyColorStyle = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("HierarchyColorStyle");
                    }
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "DeepSkyBlue")]
        [Description("The outer border of the selection outline.")]
        public Color SelectionOutlineBorder
            {
            get
                {
                return m_SelectionOutlineBorder;
                }
            set
                {
                if (m_SelectionOutlineBorder != value)
                    {
                    m_SelectionOutlineBorder = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("SelectionOutlineBorder");
                    }
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "LightBlue")]
        [Description("The inner border of the selection outline.")]
        public Color SelectionInnerBorder
            {
            get
                {
                return m_SelectionInnerBorder;
                }
            set
                {
                if (m_SelectionInnerBorder != value)
                    {
                    m_SelectionInnerBorder = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("SelectionInnerBorder");
                    }
                }
            }

        /// <summary>
        /// SelectionFill1 and SelectionFill2 are the two ends of the vertical gradient that fills
        /// the selection outline. Each is checked for change on its own.
        /// </summary>
        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "LightBlue")]
        [Description("The starting color of the vertical gradient fill used for the selection outline.")]
        public Color SelectionFill1
            {
            get
                {
                return m_SelectionFill1;
                }
            set
                {
                if (m_SelectionFill1 != value)
                    {
                    m_SelectionFill1 = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("SelectionFill1");
                    }
                }
            }

        [Category("Appearance")]
        [SavePropsAttribute]
        [DefaultValue(typeof(Color), "White")]
        [Description("The ending color of the vertical gradient fill used for the selection outline.")]
        public Color SelectionFill2
            {
            get
                {
                return m_SelectionFill2;
                }
            set
                {
                if (m_SelectionFill2 != value)
                    {
                    m_SelectionFill2 = value;
                    MarkInvalidOutsideIn();
                    NotifyPropertyChanged("SelectionFill2");
                    }
                }
            }
   
        #endregion
       }
    }
