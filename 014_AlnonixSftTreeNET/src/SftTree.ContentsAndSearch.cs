/*
 * Exposes the tree control's designer-visible appearance and behavior settings, saves and restores
 * its items, headers, footers and properties as an XML document, and searches items by cell text,
 * tag strings or tag objects. Most setters follow one pattern: return early on an unchanged value,
 * store it, copy it into Gadgets or a rendering object where drawing code reads it, mark the
 * control for repainting with MarkInvalidOutsideIn, and raise NotifyPropertyChanged with the
 * property's name. GetContents and SetContents form a pair: SetContents loads nothing unless the
 * Information element written by GetContents is present and its checksum of license plus version
 * matches. The four Find methods share one traversal loop driven by DepthScan, VisibleOnly and
 * Wrap.
 */
namespace Alnonix.SftTreeNET
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Security;
	using System.Windows.Forms;
	using System.Xml;
	using Alnonix.Controls;
	using static Alnonix.Controls.HelperFunctions;

	public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
	{
		#region public properties

		/// <summary>
		/// The eight hover colors that follow differ only in the field they hold; the selection
		/// variants apply to selected items or cells and the plain Hover variants to items that are
		/// not selected.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "DeepSkyBlue")]
		[SavePropsAttribute()]
		[Description("The outer border of the flyby highlighting outline of a selected item or cell.")]
		public Color SelectionHoverOutlineBorder
		{
			get { return m_SelectionHoverOutlineBorder; }
			set
			{
				// The early return keeps a repeated assignment of the same color from causing a
				// repaint and a change notification.
				if (m_SelectionHoverOutlineBorder == value) return;

				m_SelectionHoverOutlineBorder = value;

				// The control is marked for repainting before listeners are told, so a handler
				// that reads the property sees a control already scheduled to redraw with the new
				// color.
				MarkInvalidOutsideIn();

				NotifyPropertyChanged("SelectionHoverOutlineBorder");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "LightBlue")]
		[SavePropsAttribute()]
		[Description("The inner border of the flyby highlighting outline of a selected item or cell.")]
		public Color SelectionHoverInnerBorder
		{
			get { return m_SelectionHoverInnerBorder; }
			set
			{
				if (m_SelectionHoverInnerBorder == value) return;

				m_SelectionHoverInnerBorder = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("SelectionHoverInnerBorder");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "LightBlue")]
		[SavePropsAttribute()]
		[Description("The starting color of the vertical gradient fill used for the flyby highlighting outline of a selected item or cell.")]
		public Color SelectionHoverFill1
		{
			get { return m_SelectionHoverFill1; }
			set
			{
				if (m_SelectionHoverFill1 == value) return;

				m_SelectionHoverFill1 = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("SelectionHoverFill1");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "White")]
		[SavePropsAttribute()]
		[Description("The ending color of the vertical gradient fill used for the flyby highlighting outline of a selected item or cell.")]
		public Color SelectionHoverFill2
		{
			get { return m_SelectionHoverFill2; }
			set
			{
				if (m_SelectionHoverFill2 == value) return;

				m_SelectionHoverFill2 = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("SelectionHoverFill2");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "LightBlue")]
		[SavePropsAttribute()]
		[Description("The outer border of the flyby highlighting outline of an item that is not selected.")]
		public Color HoverOutlineBorder
		{
			get { return m_HoverOutlineBorder; }
			set
			{
				if (m_HoverOutlineBorder == value) return;

				m_HoverOutlineBorder = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("HoverOutlineBorder");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "LightGray")]
		[SavePropsAttribute()]
		[Description("The inner border of the flyby highlighting outline of an item that is not selected.")]
		public Color HoverInnerBorder
		{
			get { return m_HoverInnerBorder; }
			set
			{
				if (m_HoverInnerBorder == value) return;

				m_HoverInnerBorder = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("HoverInnerBorder");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "LightBlue")]
		[SavePropsAttribute()]
		[Description("The starting color of the vertical gradient fill used for the flyby highlighting outline of an item that is not selected.")]
		public Color HoverFill1
		{
			get { return m_HoverFill1; }
			set
			{
				if (m_HoverFill1 == value) return;

				m_HoverFill1 = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("HoverFill1");
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "White")]
		[SavePropsAttribute()]
		[Description("The ending color of the vertical gradient fill used for the flyby highlighting outline of an item that is not selected.")]
		public Color HoverFill2
		{
			get { return m_HoverFill2; }
			set
			{
				if (m_HoverFill2 == value) return;

				m_HoverFill2 = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("HoverFill2");
			}
		}

		/// <summary>
		/// Hidden from the property grid but still written by the designer serializer, so the
		/// tree's contents travel through this object rather than through ordinary properties.
		/// </summary>
		[Category("Misc")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Description("The instance of the ContentsClass class that is used to serialize the contents of the tree control.")]
		[SavePropsAttribute(false)]
		public ContentsClass Contents
		{
			get
			{
				return m_Contents;
			}
			set
			{
				// The previous contents object is detached first, so only the current
				// ContentsClass instance points back at this control.
				if (m_Contents != null) m_Contents.m_OwningControl = null;
				m_Contents = value;
				// The back reference is set before Update runs, so Update can reach the owning
				// tree.
				m_Contents.m_OwningControl = this;
				m_Contents.Update();
				NotifyPropertyChanged("Contents");
			}
		}

		#region serializable properties

		/// <summary>
		/// Casts the base class's settings object to this product's settings type; the designer
		/// never serializes it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Properties.Settings ComponentSettings
		{ get { return (Properties.Settings)base.ComponentSettings; } private set { base.ComponentSettings = value; } }

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlLight")]
		[Description("The color used to draw the lighted edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
		[SavePropsAttribute()]
		public Color ButtonLightColor
		{
			get { return m_ButtonLightColor; }
			set
			{
				if (m_ButtonLightColor == value) return;

				m_ButtonLightColor = value;
				// The color is also copied into Gadgets, where item button drawing reads it; the
				// other button colors and LinearGradientMode below are mirrored the same way.
				Gadgets.m_ItemButtonLightColor = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ButtonLightColor");
			}
		}

		/// <summary>
		/// WinForms designer serialization calls ShouldSerialize methods by name: the color is
		/// written only when it differs from ButtonLightColorDefault, and the sibling methods below
		/// do the same for their colors.
		/// </summary>
		private bool ShouldSerializeButtonLightColor()
		{ return ButtonLightColor != ButtonLightColorDefault; }

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlLightLight")]
		[Description("The color used to draw the highlighted edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
		[SavePropsAttribute()]
		public Color ButtonLightLightColor
		{
			get { return m_ButtonLightLightColor; }
			set
			{
				if (m_ButtonLightLightColor == value) return;

				m_ButtonLightLightColor = value;
				Gadgets.m_ItemButtonLightLightColor = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ButtonLightLightColor");
			}
		}

		private bool ShouldSerializeButtonLightLightColor()
		{ return ButtonLightLightColor != ButtonLightLightColorDefault; }

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		[SavePropsAttribute()]
		[Description("The color used to draw the dark edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
		public Color ButtonDarkDarkColor
		{
			get { return m_ButtonDarkDarkColor; }
			set
			{
				if (m_ButtonDarkDarkColor == value) return;

				m_ButtonDarkDarkColor = value;
				Gadgets.m_ItemButtonDarkDarkColor = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ButtonDarkDarkColor");
			}
		}

		private bool ShouldSerializeButtonDarkDarkColor()
		{ return ButtonDarkDarkColor != ButtonDarkDarkColorDefault; }

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlDark")]
		[SavePropsAttribute()]
		[Description("The color used to draw the slightly dark edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).")]
		public Color ButtonDarkColor
		{
			get { return m_ButtonDarkColor; }
			set
			{
				if (m_ButtonDarkColor == value) return;

				m_ButtonDarkColor = value;
				Gadgets.m_ItemButtonDarkColor = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ButtonDarkColor");
			}
		}

		private bool ShouldSerializeButtonDarkColor()
		{ return ButtonDarkColor != ButtonDarkColorDefault; }

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ButtonFace")]
		[Description("The color used to draw the face of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
		[SavePropsAttribute()]
		public Color ButtonFaceColor
		{
			get { return m_ButtonFaceColor; }
			set
			{
				if (m_ButtonFaceColor == value) return;

				m_ButtonFaceColor = value;
				Gadgets.m_ItemButtonFaceColor = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ButtonFaceColor");
			}
		}

		private bool ShouldSerializeButtonFaceColor()
		{ return ButtonFaceColor != ButtonFaceColorDefault; }

		[Category("Appearance")]
		[DefaultValue(System.Drawing.Drawing2D.LinearGradientMode.Horizontal)]
		[Description("The linear gradient mode used to render the available background area in cells in the item area.")]
		[SavePropsAttribute()]
		public LinearGradientMode LinearGradientMode
		{
			get { return m_LinearGradientMode; }
			set
			{
				if (m_LinearGradientMode == value) return;

				m_LinearGradientMode = value;
				Gadgets.m_ItemLinearGradientMode = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("LinearGradientMode");

			}
		}

		[Category("Layout")]
		[DefaultValue(default(SortIndicatorPositionEnum))]
		[SavePropsAttribute()]
		[Description("The default sorting indicator position for cells in the item area.")]
		public SortIndicatorPositionEnum SortIndicatorPositionDefault
		{
			get { return m_SortIndicatorPosition; }
			set
			{
				if (m_SortIndicatorPosition == value) return;

				m_SortIndicatorPosition = value;
				// The position is mirrored into the owning control's Gadgets so item-area sorting
				// indicators use it as their default.
				OwningControl.Gadgets.m_ItemSortIndicatorPosition = value;

				// Unlike the color setters, this call passes true to MarkInvalidOutsideIn, as do
				// UseThemes and OrientationDefault.
				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("SortIndicatorPositionDefault");
			}
		}

		[Category("Appearance")]
		[DefaultValue(true)]
		[SavePropsAttribute()]
		[Description("Indicates whether Windows themes are used (Windows XP and up).")]
		public new bool UseThemes
		{
			get { return base.UseThemes; }
			set
			{
				// No equality check here, so every assignment, even of the current value, repaints
				// and raises a notification.
				base.UseThemes = value;

				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("UseThemes");
			}
		}

		[Category("Layout")]
		[DefaultValue(OrientationEnum.TopToBottom)]
		[SavePropsAttribute()]
		[Description("The default orientation of the parts within cells in the item area.")]
		public OrientationEnum OrientationDefault
		{
			get { return m_Orientation; }
			set
			{
				if (m_Orientation == value) return;

				m_Orientation = value;

				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("OrientationDefault");
			}
		}

		[Category("Layout")]
		[DefaultValue(VAlignmentEnum.Center)]
		[SavePropsAttribute()]
		[Description("The default vertical alignment for parts within cells in the item area.")]
		public VAlignmentEnum VAlignDefault
		{
			get { return m_CellRendering.VAlign; }
			set
			{
				if (m_CellRendering.VAlign == value) return;

				// Vertical alignment is written to both the cell rendering and the icon part
				// rendering so icons line up with the rest of the cell; HAlignDefault below
				// updates only the cell rendering.
				m_CellRendering.VAlign = value;
				m_IconPartRendering.VAlign = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("VAlignDefault");
			}
		}

		[Category("Layout")]
		[DefaultValue(HAlignmentEnum.Left)]
		[SavePropsAttribute()]
		[Description("The default horizontal alignment for parts within cells in the item area.")]
		public HAlignmentEnum HAlignDefault
		{
			get { return m_CellRendering.HAlign; }
			set
			{
				if (m_CellRendering.HAlign == value) return;

				m_CellRendering.HAlign = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("HAlignDefault");
			}
		}

		[Category("Appearance")]
		[DefaultValue(true)]
		[SavePropsAttribute()]
		[Description("Indicates whether the focus rectangle is shown for the current focus object.")]
		public bool ShowFocusRectangle
		{
			get { return m_fShowFocusRectangle; }
			set
			{
				if (m_fShowFocusRectangle == value) return;

				m_fShowFocusRectangle = value;

				MarkInvalidOutsideIn();

				NotifyPropertyChanged("ShowFocusRectangle");
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[SavePropsAttribute()]
		[Description("Indicates whether items are automatically expanded when the mouse cursor hovers over the item for an extended period of time.")]
		public bool AutoExpandHover
		{
			get { return m_fAutoExpandHover; }
			set
			{
				if (m_fAutoExpandHover == value) return;

				// Only the flag changes; no repaint is needed because nothing is drawn differently
				// until a hover expands an item.
				m_fAutoExpandHover = value;

				NotifyPropertyChanged("AutoExpandHover");
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[SavePropsAttribute()]
		[Description("Indicates whether items are automatically expanded during a drag &amp; drop operation, when the mouse cursor hovers over the item for an extended period of time.")]
		public bool AutoExpandDragDrop
		{
			get { return m_fAutoExpandDragDrop; }
			set
			{
				if (m_fAutoExpandDragDrop == value) return;

				m_fAutoExpandDragDrop = value;

				NotifyPropertyChanged("AutoExpandDragDrop");
			}
		}

		[Category("Behavior")]
		[DefaultValue(AutoExpandAreaEnum.AllColumns)]
		[SavePropsAttribute()]
		[Description("The area where items may be automatically expanded, when the mouse cursor hovers over the item for an extended period of time.")]
		public AutoExpandAreaEnum AutoExpandArea
		{
			get { return m_AutoExpandArea; }
			set
			{
				if (m_AutoExpandArea == value) return;

				m_AutoExpandArea = value;

				NotifyPropertyChanged("AutoExpandArea");
			}
		}

		[Category("Behavior")]
		[DefaultValue(1000)]
		[SavePropsAttribute()]
		[Description("Indicates how long the mouse cursor hovers over an item before it is expanded.")]
		public int DragDropHoverInterval
		{
			// Stored in milliseconds and copied straight into the drag and drop hover timer.
			get { return m_DragDropHoverPopInterval; }
			set
			{
				// Setting the current value returns before the range check runs.
				if (m_DragDropHoverPopInterval == value) return;

				// Values below 50 are rejected with ArgumentOutOfRangeException, leaving both the
				// field and the timer unchanged.
				if (value < 50) { throw new System.ArgumentOutOfRangeException(); }
				m_DragDropHoverPopInterval = value;

				m_DragDropHoverTimer.Interval = m_DragDropHoverPopInterval;

				NotifyPropertyChanged("DragDropHoverInterval");
			}
		}

		[Category("Behavior")]
		[DefaultValue(CharSearchModeEnum.AllChars)]
		[SavePropsAttribute()]
		[Description("The search mode for characters typed by the user.")]
		public CharSearchModeEnum CharSearchMode
		{
			get { return m_CharSearchMode; }
			set
			{
				if (m_CharSearchMode == value) return;

				m_CharSearchMode = value;

				NotifyPropertyChanged("CharSearchMode");
			}
		}

		[Category("Behavior")]
		[DefaultValue(0)]
		[SavePropsAttribute()]
		[Description("The column searched for characters typed by the user. ")]
		public int CharSearchDisplayColumn
		{
			get { return m_CharSearchDisplayColumn; }
			set
			{
				if (m_CharSearchDisplayColumn == value) return;

				m_CharSearchDisplayColumn = value;

				NotifyPropertyChanged("CharSearchDisplayColumn");
			}
		}
		#endregion

		#endregion

		#region public methods

		#region shared methods

		[Description("The contents of the control in an XML document.")]
		public static XmlDocument GetContents(SftTree SftTreeControl, PersistContentsEnum contents)
		{
			// One SerializeSupport, keyed by the product name, writes every section requested
			// below into the same document.
			SerializeSupport support = new SerializeSupport(SftTreeControl.ProductName);

			XmlDocument doc = new XmlDocument();
			// The root element is named xml; SetContents looks up this same name and throws if it
			// is missing.
			doc.LoadXml("<xml></xml>");

			XmlElement el = (XmlElement)(doc.CreateNode(XmlNodeType.Element, "Information", null));

			el.SetAttribute("Version", SftTreeControl.ProductVersion);
			el.SetAttribute("License", SftTreeControl.License);

			// The key is the checksum of License followed by ProductVersion, concatenated in that
			// order; SetContents recomputes it from the same two attributes in the same order.
			long sum = CalcChecksum(SftTreeControl.License + SftTreeControl.ProductVersion);
			el.SetAttribute("LicenseKey", sum.ToString());

			doc.DocumentElement.AppendChild(el);

			// The flags are tested one bit at a time, so a combined PersistContentsEnum value
			// writes several sections, each under its own element name.
			if ((contents & PersistContentsEnum.ItemsOnly) != 0)
			{
				support.SaveContents(doc, "Items", typeof(ItemCollectionClass), SftTreeControl.ItemCollection, false);
			}

			if ((contents & PersistContentsEnum.HeadersOnly) != 0)
			{
				// _CreateChildren is set before Children is read here, and SetContents does the
				// same before loading headers or footers.
				SftTreeControl.m_HeaderParent._CreateChildren = true;
				support.SaveContents(doc, "Headers", typeof(ItemCollectionClass), SftTreeControl.m_HeaderParent.Children, false);
			}

			if ((contents & PersistContentsEnum.FootersOnly) != 0)
			{
				SftTreeControl.m_FooterParent._CreateChildren = true;
				support.SaveContents(doc, "Footers", typeof(ItemCollectionClass), SftTreeControl.m_FooterParent.Children, false);
			}

			if ((contents & PersistContentsEnum.Props) != 0)
			{
				// Properties are saved last and are the only section that passes true as the final
				// argument.
				support.SaveContents(doc, "Properties", typeof(SftTree), SftTreeControl, true);
			}

			return doc;
		}

		[Description("Updates the control with data from an XML document.")]
		public static void SetContents(SftTree SftTreeControl, XmlDocument doc, PersistContentsEnum contents)
		{
			// Attributes that are absent leave these as empty strings; an empty KeyLM makes
			// Convert.ToInt64 throw FormatException before the checksum comparison is reached.
			string KeyLM = "";
			string LicenseLM = "";
			string Version = "";

			XmlNode root = doc["xml"];
			if (root == null)
			{
				throw new ControlException("Invalid xml document - xml node missing.");
			}

			XmlNode node = root["Information"];
			if (node == null)
			{
				throw new ControlException("Invalid xml document - Information node missing.");
			}

			XmlAttribute att;
			att = node.Attributes["Version"];
			if (att != null)
			{
				Version = att.Value;
			}
			att = node.Attributes["License"];
			if (att != null)
			{
				LicenseLM = att.Value;
			}
			att = node.Attributes["LicenseKey"];
			if (att != null)
			{
				KeyLM = att.Value;
			}

			// For the load to go on, the stored key must equal the checksum recomputed from the
			// stored license and version, so changing either attribute alone makes the load fail.
			long sum = CalcChecksum(LicenseLM + Version);
			long key = Convert.ToInt64(KeyLM);

			if (key != sum)
			{
				// The user sees a message box and the caller still gets a ControlException, and
				// nothing in the control has been changed at this point.
				MessageBox.Show("The xml document containing the tree control settings cannot be loaded.");
				throw new ControlException("The xml document containing the tree control settings cannot be loaded.");
			}

			// The license and version read from the document become the control's design-time
			// values before UsePermitted is called and any content is loaded.
			SftTreeControl.DesignLicense = LicenseLM;
			SftTreeControl.DesignVersion = Version;

			SftTreeControl.UsePermitted(true, true);

			// Initializing stays true while every section loads and is reset only after the last
			// one.
			SftTreeControl.Initializing = true;
			SerializeSupport support = new SerializeSupport(SftTreeControl.ProductName);

			// Properties load before items, headers and footers, which is the reverse of the order
			// GetContents writes them.
			if ((contents & PersistContentsEnum.Props) != 0)
			{
				support.LoadContents(doc, "Properties", typeof(SftTree), SftTreeControl);
			}

			if ((contents & PersistContentsEnum.ItemsOnly) != 0)
			{
				// Items are always cleared before loading, so the document's items replace the
				// existing ones rather than being added to them.
				SftTreeControl.ItemCollection.Clear();
				support.LoadContents(doc, "Items", typeof(ItemCollectionClass), SftTreeControl.ItemCollection);
			}

			if ((contents & PersistContentsEnum.HeadersOnly) != 0)
			{
				// Headers and footers are cleared only when children already exist.
				if (SftTreeControl.m_HeaderParent.HasChildren)
				{
					SftTreeControl.m_HeaderParent.Children.Clear();
				}
				SftTreeControl.m_HeaderParent._CreateChildren = true;
				support.LoadContents(doc, "Headers", typeof(ItemCollectionClass), SftTreeControl.m_HeaderParent.Children);
			}

			if ((contents & PersistContentsEnum.FootersOnly) != 0)
			{
				if (SftTreeControl.m_FooterParent.HasChildren)
				{
					SftTreeControl.m_FooterParent.Children.Clear();
				}
				SftTreeControl.m_FooterParent._CreateChildren = true;
				support.LoadContents(doc, "Footers", typeof(ItemCollectionClass), SftTreeControl.m_FooterParent.Children);
			}

			SftTreeControl.Initializing = false;
		}
		#endregion

		#region Search pendant

		[Description("Searches the Text property of cells for a matching string.")]
		public ItemClass FindText(string Text, bool CompleteMatch, bool IgnoreCase, bool Wrap, ItemClass StartItem, int ColumnIndex, bool DepthScan, bool VisibleOnly)
		{
			// An empty search string finds nothing; a null string throws when Length is read.
			if (Text.Length <= 0) { return null; }

			// The column must exist in the tree's Columns; items with fewer cells than ColumnIndex
			// + 1 are passed over rather than rejected.
			if (ColumnIndex < 0 || ColumnIndex >= Columns.Count) { throw new System.ArgumentOutOfRangeException(); }

			// With no start item the search begins at the first item of the collection.
			ItemClass item = StartItem ?? ItemCollection.First;

			while (item != null)
			{
				if (item.Cells != null && ColumnIndex < item.Cells.Count)
				{
					if (CompleteMatch)
					{
						if (string.Compare(Text, item.Cells[ColumnIndex].Text, IgnoreCase) == 0) { return item; }
					}
					else
					{
						// A prefix match needs the cell text to be at least as long as the search
						// text; for example "ab" matches "abc" by comparing two characters, while
						// "abc" never matches "ab".
						if (Text.Length <= item.Cells[ColumnIndex].Text.Length)
						{
							if (string.Compare(Text, 0, item.Cells[ColumnIndex].Text, 0, Text.Length, IgnoreCase) == 0) { return item; }
						}
					}
				}

				// DepthScan walks through descendants with Next, or NextVisible to skip items
				// inside collapsed parents; without it only the siblings at StartItem's level are
				// visited.
				if (DepthScan)
				{
					if (VisibleOnly)
					{ item = item.NextVisible; }
					else
					{ item = item.Next; }
				}
				else
				{ item = item.NextSibling; }

				// Without Wrap the search stops at the end, so items before StartItem are never
				// examined.
				if (Wrap)
				{
					// Wrapping restarts at the first item, or at StartItem's first sibling for a
					// sibling-only scan; with no StartItem there is nothing to wrap back to, and
					// the loop ends at the end of the items.
					if (item == null && StartItem != null)
					{
						if (DepthScan)
						{ item = ItemCollection.First; }
						else
						{ item = StartItem.FirstSibling; }
					}
					// The check runs after each step, so StartItem is examined only once; for
					// example, with siblings A, B, C and start B, the order is B, C, A, and
					// reaching B again stops the search.
					if (item == StartItem) break;
				}
			}

			return null;
		}

		[Description("Searches the TagObjects property of items for an object.")]
		public ItemClass FindItemTagObject(object Data, bool Wrap, ItemClass StartItem, bool DepthScan, bool VisibleOnly)
		{
			// There is no text column here; each item's TagObjects are compared to Data with
			// Equals, and the first item holding an equal object is returned.
			ItemClass item = StartItem ?? ItemCollection.First;

			while (item != null)
			{
				if (item.TagObjects != null)
				{
					// Within one item the first equal object wins, and the walk moves on to the
					// next item only when none matches.
					foreach (object obj in item.TagObjects)
					{
						if (obj.Equals(Data))
						{
							return item;
						}
					}
				}

				if (DepthScan)
				{
					if (VisibleOnly)
					{ item = item.NextVisible; }
					else
					{ item = item.Next; }
				}
				else
				{ item = item.NextSibling; }

				if (Wrap)
				{
					if (item == null && StartItem != null)
					{
						if (DepthScan)
						{ item = ItemCollection.First; }
						else
						{ item = StartItem.FirstSibling; }
					}
					if (item == StartItem) break;
				}
			}

			return null;
		}

		[Description("Searches the TagString property of items for a matching string.")]
		public ItemClass FindItemTagString(string Text, bool CompleteMatch, bool IgnoreCase, bool Wrap, ItemClass StartItem, bool DepthScan, bool VisibleOnly)
		{
			if (Text.Length <= 0) { return null; }

			ItemClass item = StartItem ?? ItemCollection.First;

			while (item != null)
			{
				if (CompleteMatch)
				{
					// With CompleteMatch the whole tag string must match, ignoring case when
					// asked; an item whose TagString is null compares as unequal and is passed
					// over.
					if (string.Compare(Text, item.TagString, IgnoreCase) == 0) { return item; }
				}
				else
				{
					// In a prefix search items without a tag string are passed over, and the
					// search continues with later items.
					if (item.TagString == null)
					{
						if (Text.Length == 0) { return item; }
					}
					else if (Text.Length <= item.TagString.Length)
					{
						if (string.Compare(Text, 0, item.TagString, 0, Text.Length, IgnoreCase) == 0) { return item; }
					}
				}

				if (DepthScan)
				{
					if (VisibleOnly)
					{ item = item.NextVisible; }
					else
					{ item = item.Next; }
				}
				else
				{ item = item.NextSibling; }

				if (Wrap)
				{
					if (item == null && StartItem != null)
					{
						if (DepthScan)
						{ item = ItemCollection.First; }
						else
						{ item = StartItem.FirstSibling; }
					}
					if (item == StartItem) break;
				}
			}

			return null;
		}

		[Description("Searches the TagObjects property of cells for an object.")]
		public CellClass FindCellTagObject(object Data, bool Wrap, ItemClass StartItem, int ColumnIndex, bool DepthScan, bool VisibleOnly)
		{
			// Like FindText, the column index is checked against Columns, and items lacking a cell
			// at that index are passed over.
			if (ColumnIndex < 0 || ColumnIndex >= Columns.Count) { throw new System.ArgumentOutOfRangeException(); }

			ItemClass item = StartItem ?? ItemCollection.First;

			while (item != null)
			{
				if (item.Cells != null && ColumnIndex < item.Cells.Count && item.Cells[ColumnIndex].TagObjects !=null)
				{
					// The cell's TagObjects is cast to object[] before the loop, and the matching
					// cell, not its item, is returned.
					foreach(object obj in (object[])(item.Cells[ColumnIndex].TagObjects))
					{
						if (obj.Equals(Data))
						{
							return item.Cells[ColumnIndex];
						}
					}
				}

				if (DepthScan)
				{
					if (VisibleOnly)
					{ item = item.NextVisible; }
					else
					{ item = item.Next; }
				}
				else
				{ item = item.NextSibling; }

				if (Wrap)
				{
					if (item == null && StartItem != null)
					{
						if (DepthScan)
						{ item = ItemCollection.First; }
						else
						{ item = StartItem.FirstSibling; }
					}
					if (item == StartItem) break;
				}
			}

			return null;
		}
		#endregion
		
		#endregion
	}
}
