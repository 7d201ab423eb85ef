/*
 * Holds the settings shared by every row header of one SftTree control and passes changes on to
 * the owner's rendering and gadget objects. Most setters return early when the value is unchanged.
 * Otherwise they store the value and copy it where needed into the owner's m_RowHeaderRendering or
 * Gadgets fields. They then ask the owner to invalidate, passing a resize flag for changes that
 * can alter measured sizes, and finally raise PropertyChanged. The font is not stored here; it is
 * read from and written to m_RowHeaderRendering.DefaultFont. GetOptimalWidth and CalcWidth measure
 * header, body and footer rows to find a width, which MakeOptimal then assigns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {

    /// <summary>
    /// An instance of the RowHeadersClass class defines attributes for all row headers in a SftTree/NET control.
    /// </summary>
    [TypeConverter(typeof(RowHeadersClassConverter))]
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
    [Description("An instance of the RowHeadersClass class defines attributes for all row headers in a SftTree/NET control.")]
    [ToolboxItem(false)]
    public class RowHeadersClass: INotifyPropertyChanged, IOwningControl, IOwningControlBase {

        // Defaults
        internal static readonly Color BackColorDefault = SystemColors.Control;
        /// <summary>
        /// Like BackColorDefault above, these defaults are read from SystemColors once, when the
        /// type initializes. The ShouldSerialize methods compare against these values, so a color
        /// equal to its default is left out of serialization.
        /// </summary>
        internal static readonly Color ForeColorDefault = SystemColors.ControlText;
        internal static readonly Color BackColorSelectedDefault = SystemColors.ButtonFace;
        private static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;
        internal static readonly Color ForeColorSelectedDefault = SystemColors.ControlText;
        internal static readonly Color GrayTextDefault = SystemColors.GrayText;
        private static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
        private static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
        private static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
        private static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;

        // Storage for properties
        internal SftTree m_OwningControl;
        /// <summary>
        /// Each color field starts at its matching default, so a new instance reports nothing to
        /// serialize until a color is changed.
        /// </summary>
        private Color m_BackColor = BackColorDefault;
        private Color m_ForeColor = ForeColorDefault;
        private Color m_BackColorSelected = BackColorSelectedDefault;
        private Color m_ForeColorSelected = ForeColorSelectedDefault;
        private Color m_GrayText = GrayTextDefault;
        private Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
        private Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
        private Color m_ButtonLightColor = ButtonLightColorDefault;
        private Color m_ButtonDarkColor = ButtonDarkColorDefault;
        private Color m_ButtonFaceColor = ButtonFaceColorDefault;
        private bool m_SelectOnClick;
        private bool m_ShowSelection = true;
        private bool m_fEnabled = true;
        /// <summary>
        /// These starting values match the DefaultValue attributes on the matching properties:
        /// Width 50, MaxLines 1, left and right edges 2, top and bottom edges 1, gap 2 by 2, plus
        /// the enum and bool defaults. Because of this, the designer treats untouched values as
        /// defaults.
        /// </summary>
        private int m_Width = 50;
        private LinearGradientMode m_LinearGradientMode = LinearGradientMode.Horizontal;
        private BackgroundAppearanceEnum m_AppearanceDefault = BackgroundAppearanceEnum.ButtonRaised;
        private SortIndicatorPositionEnum m_SortIndicatorPosition = SortIndicatorPositionEnum.Default;
        private bool m_fFlybyHighlight = true;
        private bool m_fFlybyHighlightUnderline = true;
        private int m_MaxLines = 1;
        private bool m_fShowToolTips = true;
        private bool m_MergeWithLowerDefault;
        private bool m_AllowMergeFromUpperDefault;
        private int m_PartsLeftEdge = 2;
        private int m_PartsRightEdge = 2;
        private int m_PartsTopEdge = 1;
        private int m_PartsBottomEdge = 1;
        private Size m_GapBetweenParts = new Size(2, 2);

        /// <summary>
        /// The owner is stored without a null check. Nearly every getter and setter below
        /// dereferences it, so a null owner would make them throw NullReferenceException.
        /// </summary>
        internal RowHeadersClass(SftTree owningControl) {
            this.m_OwningControl = owningControl;
        }
        /// <summary>
        /// Explicit interface implementation that exposes the owner to code holding an
        /// IOwningControl. Browsable(false) keeps it out of the property grid.
        /// </summary>
        [Browsable(false)]
        SftTree IOwningControl.OwningControl {
            get {
                return this.m_OwningControl;
            }
        }

        /// <summary>
        /// Private shorthand that the members of this class use to reach the owner's renderer,
        /// gadgets and invalidation method.
        /// </summary>
        private SftTree OwningControl {
            get {
                return this.m_OwningControl;
            }
        }
        /// <summary>
        /// Returns the same owner typed as AlnonixUserControl for IOwningControlBase callers.
        /// SftTree is returned directly as that type.
        /// </summary>
        [Browsable(false)]
        AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl {
            get {
                return this.m_OwningControl;
            }
        }

        [Browsable(false)]
        [Description("Occurs when a property of a RowHeadersClass instance is modified.")]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raising the event only when a handler is attached skips the allocation when nobody
        /// listens. Each setter passes its own public property name, which is not always the
        /// backing field's name.
        /// </summary>
        private void NotifyPropertyChanged(string property) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Forwards the flag unchanged to the owner's MarkInvalidOutsideIn. Setters pass true when
        /// the change can affect measured sizes (font, MaxLines, edges, gaps, merge defaults,
        /// appearance) and false when only colors or drawing state change.
        /// </summary>
        internal void MarkInvalidInsideOut(bool fResize) {
            OwningControl.MarkInvalidOutsideIn(fResize);
        }

        [Description("The default background color for all row headers that are not selected.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Control")]
        [SavePropsAttribute]
        public Color BackColor {
            get {
                return this.m_BackColor;
            }
            // Returning on an equal value avoids a redundant repaint and notification. The order
            // is store, invalidate, then notify, so PropertyChanged handlers read the new value.
            // Most setters below follow this pattern.
            set {
                if (this.m_BackColor == value) {
                    return;
                }
                this.m_BackColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("BackColor");
            }
        }
        /// <summary>
        /// Used by the designer's ShouldSerialize naming convention. It returns true only when the
        /// color differs from the default read at type initialization.
        /// </summary>
        private bool ShouldSerializeBackColor() {
            return this.BackColor != BackColorDefault;
        }

        [Description("The default foreground color for all row headers that are not selected.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlText")]
        [SavePropsAttribute]
        public Color ForeColor {
            get {
                return this.m_ForeColor;
            }
            set {
                if (this.m_ForeColor == value) {
                    return;
                }
                this.m_ForeColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ForeColor");
            }
        }
        private bool ShouldSerializeForeColor() {
            return this.ForeColor != ForeColorDefault;
        }

        [Description("The default background color for all row headers that are selected.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ButtonFace")]
        [SavePropsAttribute]
        public Color BackColorSelected {
            get {
                return this.m_BackColorSelected;
            }
            set {
                if (this.m_BackColorSelected == value) {
                    return;
                }
                this.m_BackColorSelected = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("BackColorSelected");
            }
        }
        private bool ShouldSerializeBackColorSelected() {
            return this.BackColorSelected != BackColorSelectedDefault;
        }

        [Description("The default foreground color for all row headers that are selected.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlText")]
        [SavePropsAttribute]
        public Color ForeColorSelected {
            get {
                return this.m_ForeColorSelected;
            }
            set {
                if (this.m_ForeColorSelected == value) {
                    return;
                }
                this.m_ForeColorSelected = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ForeColorSelected");
            }
        }
        private bool ShouldSerializeForeColorSelected() {
            return this.ForeColorSelected != ForeColorSelectedDefault;
        }

        [Description("The foreground color for all row headers that are disabled.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "GrayText")]
        [SavePropsAttribute]
        public Color GrayText {
            get {
                return this.m_GrayText;
            }
            set {
                if (this.m_GrayText == value) {
                    return;
                }
                this.m_GrayText = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("GrayText");
            }
        }
        private bool ShouldSerializeGrayText() {
            return this.GrayText != GrayTextDefault;
        }

        [Description("Indicates whether row headers are enabled.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        [SavePropsAttribute]
        public bool Enabled {
            get {
                return this.m_fEnabled;
            }
            // Changing Enabled only repaints, with no resize.
            set {
                if (this.m_fEnabled == value) {
                    return;
                }
                this.m_fEnabled = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("Enabled");
            }
        }

        [Description("The default font for all row headers.")]
        [Category("Appearance")]
        [SavePropsAttribute]
        public Font Font {
            // No backing field exists in this class; the font lives on the owner's row header
            // renderer.
            get {
                return OwningControl.m_RowHeaderRendering.DefaultFont;
            }
            set {
                // The comparison runs before null is mapped. Assigning null when the renderer
                // holds some other font therefore replaces it with the owner's Font, invalidates
                // with resize and notifies, even if that font is already in use.
                if (OwningControl.m_RowHeaderRendering.DefaultFont == value) {
                    return;
                }
                if (value == null) {
                    OwningControl.m_RowHeaderRendering.DefaultFont = OwningControl.Font;
                } else {
                    OwningControl.m_RowHeaderRendering.DefaultFont = value;
                }
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("Font");
            }
        }
        /// <summary>
        /// Internal, unlike the other ShouldSerialize methods. The font is serialized only when it
        /// differs from the owner's Font. ResetFont reverts by going through the setter, so
        /// invalidation and notification still happen.
        /// </summary>
        internal bool ShouldSerializeFont() {
            return (this.Font != OwningControl.Font);
        }
        private void ResetFont() {
            Font = OwningControl.Font;
        }

		[Description("Sets the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally. ")]
        public void MakeOptimal(int MaxScan, bool VisibleOnly) {
            int RealWidth = GetOptimalWidth(MaxScan, VisibleOnly);
            Width = RealWidth;
        }
		
		[Description("Calculates the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally.")]
        public int GetOptimalWidth(int MaxScan, bool VisibleOnly) {

            // Negative counts are rejected. A count of 0 means no limit, as CalcWidth treats it.
            if (MaxScan < 0) {
                throw new ArgumentOutOfRangeException("MaxScan");
            }

            // The owner is marked for re-layout before measuring, even when the computed width
            // turns out unchanged.
            MarkInvalidInsideOut(true);

            // Measuring uses a Graphics created for the desktop window, so the control needs no
            // handle of its own. The Graphics is disposed after all three passes.
            Graphics graphics = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());

            int RealWidth = 0;
            ItemClass item = OwningControl.TopItem;

            // Header and footer rows are measured with MaxScan 0 (no limit) and VisibleOnly true,
            // starting at the first child and following NextVisible. The caller's limits apply
            // only to the body rows.
            if (OwningControl.m_HeaderParent.HasChildren) {
                RealWidth = Math.Max(CalcWidth(graphics, OwningControl.m_HeaderParent.Children.First, 0, true), RealWidth);
            }

            // Body rows start at the owner's TopItem and use the caller's MaxScan and VisibleOnly.
            // A null TopItem makes this pass return 0.
            RealWidth = Math.Max(CalcWidth(graphics, item, MaxScan, VisibleOnly), RealWidth);

            if (OwningControl.m_FooterParent.HasChildren) {
                RealWidth = Math.Max(CalcWidth(graphics, OwningControl.m_FooterParent.Children.First, 0, true), RealWidth);
            }

            graphics.Dispose();

            // One pixel is added to the largest of the three passes. For example, widest header
            // 40, body 63 and footer 0 give 64. When every pass returns 0, the result is 1.
            ++RealWidth;

            return RealWidth;
        }
        /// <summary>
        /// Walks the sibling chain from item and returns the widest BestDimensions width found. A
        /// null starting item returns 0.
        /// </summary>
        internal int CalcWidth(Graphics g, ItemClass item, int MaxScan, bool VisibleOnly) {

            int width0 = 0;
            // Any nonzero MaxScan limits the walk. MaxScan is decremented once per row visited.
            // With MaxScan 3, rows one to three see 3, 2 and 1 and are processed; the fourth sees
            // 0 and stops the loop.
            bool fLimited = MaxScan != 0;
            while (item != null) {

                // Only check the first MaxScan rows
                if (fLimited) {
                    if (MaxScan-- <= 0) {
                        break;
                    }
                }

                // Rows flagged WidthIgnore or IsSubordinate add nothing to the width. They still
                // use up MaxScan, because the count is taken before this test. Int32.MaxValue is
                // passed as the second argument so that the whole cell, not one part, is measured.
                if (!item.RowHeader.WidthIgnore && !item.RowHeader.IsSubordinate) {

                    // Dimensions of the entire cell, not just the one part
                    Size partbounds = item.RowHeader.BestDimensions(g, Int32.MaxValue);
                    if (width0 < partbounds.Width) {
                        width0 = partbounds.Width;
                    }
                }

                // VisibleOnly chooses NextVisible instead of Next, so rows that are not visible
                // are stepped over without being counted against MaxScan.
                if (VisibleOnly) {
                    item = item.NextVisible;
                } else {
                    item = item.Next;
                }
            }

            return width0;
        }

        [SavePropsAttribute]
        [Description("The width of the row header area.")]
        [Category("Layout")]
        [DefaultValue(50)]
        public int Width {
            get {
                return this.m_Width;
            }
            set {
                // The equality test runs before the range test. A negative value throws
                // ArgumentOutOfRangeException with no parameter name, and zero is accepted.
                if (this.Width == value) {
                    return;
                }
                if (value < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_Width = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("Width");
            }
        }

        [SavePropsAttribute]
        [Description("Indicates whether clicking on a row header selects the item.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool SelectOnClick {
            get {
                return this.m_SelectOnClick;
            }
            // Only notifies. The setter itself neither invalidates nor forwards the value to the
            // owner.
            set {
                if (this.m_SelectOnClick == value) {
                    return;
                }
                this.m_SelectOnClick = value;
                NotifyPropertyChanged("SelectOnClick");
            }
        }

        [SavePropsAttribute]
        [Description("Indicates whether row headers reflect the item selection (ItemClass.Selected).")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ShowSelection {
            get {
                return this.m_ShowSelection;
            }
            set {
                if (this.m_ShowSelection == value) {
                    return;
                }
                // Repaints without resize because showing selection changes drawing only.
                this.m_ShowSelection = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ShowSelection");
            }
        }

        [SavePropsAttribute]
        [Description("The default background appearance of row headers.")]
        [Category("Appearance")]
        [DefaultValue(BackgroundAppearanceEnum.ButtonRaised)]
        public BackgroundAppearanceEnum AppearanceDefault {
            get {
                return this.m_AppearanceDefault;
            }
            set {
                if (this.m_AppearanceDefault == value) {
                    return;
                }
                // Invalidates with resize because the background appearance can change how cells
                // are measured.
                this.m_AppearanceDefault = value;
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("AppearanceDefault");
            }
        }

        [SavePropsAttribute]
        [Description("The color used to draw the lighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlLight")]
        public Color ButtonLightColor {
            get {
                return this.m_ButtonLightColor;
            }
            set {
                if (this.m_ButtonLightColor == value) {
                    return;
                }
                // The chained assignment writes this field and the owner's Gadgets copy in one
                // expression, keeping them equal. Writing m_ButtonLightColor alone elsewhere would
                // leave Gadgets stale. The other button colors, the gradient mode and the sort
                // indicator position are mirrored the same way.
                OwningControl.Gadgets.m_RowHeaderButtonLightColor = this.m_ButtonLightColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ButtonLightColor");
            }
        }
        /// <summary>
        /// Serialized only when the color differs from the default read at type initialization. The
        /// other button color checks below work the same way.
        /// </summary>
        private bool ShouldSerializeButtonLightColor() {
            return this.ButtonLightColor != ButtonLightColorDefault;
        }

        [SavePropsAttribute]
        [Description("The color used to draw the highlighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlLightLight")]
        public Color ButtonLightLightColor {
            get {
                return this.m_ButtonLightLightColor;
            }
            set {
                if (this.m_ButtonLightLightColor == value) {
                    return;
                }
                OwningControl.Gadgets.m_RowHeaderButtonLightLightColor = this.m_ButtonLightLightColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ButtonLightLightColor");
            }
        }
        private bool ShouldSerializeButtonLightLightColor() {
            return this.ButtonLightLightColor != ButtonLightLightColorDefault;
        }

        [SavePropsAttribute]
        [Description("The color used to draw the dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        public Color ButtonDarkDarkColor {
            get {
                return this.m_ButtonDarkDarkColor;
            }
            set {
                if (this.m_ButtonDarkDarkColor == value) {
                    return;
                }
                OwningControl.Gadgets.m_RowHeaderButtonDarkDarkColor = this.m_ButtonDarkDarkColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ButtonDarkDarkColor");
            }
        }
        private bool ShouldSerializeButtonDarkDarkColor() {
            return this.ButtonDarkDarkColor != ButtonDarkDarkColorDefault;
        }

        [SavePropsAttribute]
        [Description("The color used to draw the slightly dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public Color ButtonDarkColor {
            get {
                return this.m_ButtonDarkColor;
            }
            set {
                if (this.m_ButtonDarkColor == value) {
                    return;
                }
                OwningControl.Gadgets.m_RowHeaderButtonDarkColor = this.m_ButtonDarkColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ButtonDarkColor");
            }
        }
        private bool ShouldSerializeButtonDarkColor() {
            return this.ButtonDarkColor != ButtonDarkColorDefault;
        }

        [SavePropsAttribute]
        [Description("The color used to draw the face of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ButtonFace")]
        public Color ButtonFaceColor {
            get {
                return this.m_ButtonFaceColor;
            }
            set {
                if (this.m_ButtonFaceColor == value) {
                    return;
                }
                OwningControl.Gadgets.m_RowHeaderButtonFaceColor = this.m_ButtonFaceColor = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("ButtonFaceColor");
            }
        }
        private bool ShouldSerializeButtonFaceColor() {
            return this.ButtonFaceColor != ButtonFaceColorDefault;
        }

        [SavePropsAttribute]
        [Description("The linear gradient mode used to render the available background area in cells in the row header area.")]
        [Category("Appearance")]
        [DefaultValue(LinearGradientMode.Horizontal)]
        public LinearGradientMode LinearGradientMode {
            get {
                return this.m_LinearGradientMode;
            }
            set {
                if (this.m_LinearGradientMode == value) {
                    return;
                }
                // Has no ShouldSerialize method, so the designer relies on the DefaultValue
                // attribute (Horizontal) to decide whether to persist it.
                OwningControl.Gadgets.m_RowHeaderLinearGradientMode = this.m_LinearGradientMode = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("LinearGradientMode");
            }
        }

        [SavePropsAttribute]
        [Description("The default sorting indicator position for row headers.")]
        [Category("Layout")]
        [DefaultValue(SortIndicatorPositionEnum.Default)]
        public SortIndicatorPositionEnum SortIndicatorPositionDefault {
            get {
                return this.m_SortIndicatorPosition;
            }
            set {
                if (this.m_SortIndicatorPosition == value) {
                    return;
                }
                // The field is m_SortIndicatorPosition, but the notification carries the public
                // name SortIndicatorPositionDefault.
                OwningControl.Gadgets.m_RowHeaderSortIndicatorPosition = this.m_SortIndicatorPosition = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("SortIndicatorPositionDefault");
            }
        }

        [SavePropsAttribute]
        [Description("Indicates whether row headers are highlighted as the mouse cursor moves over a row header.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool FlybyHighlight {
            get {
                return this.m_fFlybyHighlight;
            }
            set {
                if (this.m_fFlybyHighlight == value) {
                    return;
                }
                // When the owner's m_fOlderThan_2_0_8_0 flag is set, assigning FlybyHighlight also
                // assigns FlybyHighlightUnderline. That raises a PropertyChanged for the underline
                // before the one for FlybyHighlight.
                this.m_fFlybyHighlight = value;
                if (OwningControl.m_fOlderThan_2_0_8_0) {
                    FlybyHighlightUnderline = value;
                }
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("FlybyHighlight");
            }
        }

        [SavePropsAttribute]
        [Description("Indicates whether row headers are underlined as the mouse cursor moves over a row header.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool FlybyHighlightUnderline {
            get {
                return this.m_fFlybyHighlightUnderline;
            }
            set {
                if (this.m_fFlybyHighlightUnderline == value) {
                    return;
                }
                this.m_fFlybyHighlightUnderline = value;
                // The setting is pushed into the renderer's UnderlineHot. Within this class, the
                // renderer receives it only here.
                OwningControl.m_RowHeaderRendering.UnderlineHot = value;
                MarkInvalidInsideOut(false);
                NotifyPropertyChanged("FlybyHighlightUnderline");
            }
        }

        [SavePropsAttribute]
        [Description("The maximum number of text lines to be displayed by row headers.")]
        [Category("Layout")]
        [DefaultValue(1)]
        public int MaxLines {
            get {
                return this.m_MaxLines;
            }
            set {
                // Negative values are clamped to 0 before the equality test. Setting -5 while
                // MaxLines is already 0 is a no-op, while setting -5 when it is 1 stores 0 and
                // notifies.
                if (value < 0) {
                    value = 0;
                }
                if (this.m_MaxLines == value) {
                    return;
                }
                m_MaxLines = value;
                // The renderer gets its own copy. Invalidation uses resize because the number of
                // lines changes row height.
                OwningControl.m_RowHeaderRendering.MaxLines = value;
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("MaxLines");
            }
        }

        [SavePropsAttribute]
        [Description("Indicates whether tooltips are shown for row headers.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ShowToolTips {
            get {
                return this.m_fShowToolTips;
            }
            // Only stored and announced; this setter does not repaint.
            set {
                if (this.m_fShowToolTips == value) {
                    return;
                }
                this.m_fShowToolTips = value;
                NotifyPropertyChanged("ShowToolTips");
            }
        }
        
        [SavePropsAttribute]
        [Description("The CellBaseClass.MergeWithLower property default for row headers, whether cells in row headers merge with cells below.")]
        [Category("Layout")]
        [DefaultValue(false)]
        public bool MergeWithLowerDefault {
            get {
                return this.m_MergeWithLowerDefault;
            }
            set {
                if (this.m_MergeWithLowerDefault == value) {
                    return;
                }
                // Merge defaults invalidate with resize because merging changes cell extents.
                // AllowMergeFromUpperDefault below does the same.
                this.m_MergeWithLowerDefault = value;
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("MergeWithLowerDefault");
            }
        }

        [SavePropsAttribute]
        [Description("The CellBaseClass.AllowMergeFromUpper property default for row headers, whether cells in row headers allow merging with cells above.")]
        [Category("Layout")]
        [DefaultValue(false)]
        public bool AllowMergeFromUpperDefault {
            get {
                return this.m_AllowMergeFromUpperDefault;
            }
            set {
                if (this.m_AllowMergeFromUpperDefault == value) {
                    return;
                }
                this.m_AllowMergeFromUpperDefault = value;
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("AllowMergeFromUpperDefault");
            }
        }

        [SavePropsAttribute]
        [Description("The left edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [DefaultValue(2)]
        public int PartsLeftEdge {
            get {
                return this.m_PartsLeftEdge;
            }
            set {
                // No equality check, so assigning the current value still recomputes and notifies.
                // All four edges are passed on each time so the renderer always has a complete
                // set. With the defaults, setting the left edge to 4 calls SetEdges(4, 1, 2, 1),
                // in the order left, top, right, bottom.
                if (value < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsLeftEdge = value;
                OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("PartsLeftEdge");

            }
        }

        [SavePropsAttribute]
        [Description("The right edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [DefaultValue(2)]
        public int PartsRightEdge {
            get {
                return this.m_PartsRightEdge;
            }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                // Same validation and full-set update as the left edge. Negative values throw
                // before anything is stored.
                this.m_PartsRightEdge = value;
                OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("PartsRightEdge");
            }
        }

        [SavePropsAttribute]
        [Description("The top edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [DefaultValue(1)]
        public int PartsTopEdge {
            get {
                return this.m_PartsTopEdge;
            }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                // Setting the top edge to 3 with other edges at their defaults calls SetEdges(2,
                // 3, 2, 1).
                this.m_PartsTopEdge = value;
                OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("PartsTopEdge");
            }
        }

        [SavePropsAttribute]
        [Description("The bottom edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [DefaultValue(1)]
        public int PartsBottomEdge {
            get {
                return this.m_PartsBottomEdge;
            }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsBottomEdge = value;
                // Here the owner is marked before the renderer receives the new edges. Both happen
                // before PropertyChanged is raised.
                MarkInvalidInsideOut(true);
                OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
                NotifyPropertyChanged("PartsBottomEdge");
            }
        }

        [SavePropsAttribute]
        [Description("The gap between parts within one cell in row headers.")]
        [Category("Layout")]
        [DefaultValue(typeof(Size), "2, 2")]
        public Size GapBetweenParts {
            get {
                return this.m_GapBetweenParts;
            }
            set {
                // Each dimension is checked separately: Size(0, 3) is accepted, while Size(-1, 2)
                // throws. There is no equality check, so an equal value still updates the
                // renderer's DefaultGapSize, invalidates with resize and notifies.
                if (value.Width < 0 || value.Height < 0) {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_GapBetweenParts = value;
                OwningControl.m_RowHeaderRendering.DefaultGapSize = this.m_GapBetweenParts;
                MarkInvalidInsideOut(true);
                NotifyPropertyChanged("GapBetweenParts");
            }
        }
    }
}
