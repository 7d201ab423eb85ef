/*
 * Provides a dialog for editing one player's include and exclude hand range at a node of the
 * game's player action tree, with three editors kept in step: the hand grid control, the two-thumb
 * track bar and the two percent text boxes. The public range properties write a value to all three
 * editors at once. Each editor's handlers write back through those properties, with a per-editor
 * flag that turns nested re-entry into a no-op. Committed edits go through FireHandRangeChanged,
 * which calls the delegate passed in and refreshes the outcomes list. Cancel restores the
 * user-defined ranges captured when that list was built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
  public class HandRangePicker : SitNGoWizard.UI.BaseForm
  {
    #region designer-controls
    private System.ComponentModel.IContainer components;
    private HandPickerControl handPickerControl;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.TextBox textBoxExcludeHandRange;
    private System.Windows.Forms.TextBox textBoxIncludeHandRange;
    private TrackBarRangeControl trackBarRangeControl;
    private System.Windows.Forms.Label labelExclude;
    private System.Windows.Forms.Label labelMin;
    private System.Windows.Forms.Label labelMax;
    private System.Windows.Forms.Label labelInclude;
    private ScrewTurn.DropDownPanel dropDownPanelOutcomes;
    private ScrewTurn.DropDownPanel dropDownPanelHandGrid;
    private System.Windows.Forms.ListView listViewOutcomes;
    private System.Windows.Forms.ColumnHeader columnHeaderPreviousAction;
    private System.Windows.Forms.ColumnHeader columnHeaderHandRange;
    #endregion
    private System.Windows.Forms.LinkLabel _translateLinkLabel;
    /// <summary>
    /// Called with the selected path, include range and exclude range on every committed edit; it
    /// is the only route by which this dialog pushes a new range into the game.
    /// </summary>
    private DelegateUpdateHandRange m_handRangeDelegate;
    private Game m_game;
    private Player m_player;
    /// <summary>
    /// The three flags below are re-entry guards, one per editor. Example: a track bar handler sets
    /// IncludeHandRange, and that setter writes trackBarRangeControl.HighValue. If the control
    /// raises its event again, the nested handler sees its flag set and returns.
    /// </summary>
    private bool m_inHandPickerControlEventHandler;
    private bool m_inTextBoxControlEventHandler;
    private bool m_inTrackBarRangeControlEventHandler;
    /// <summary>
    /// Gap between the OK button's bottom and the form's bottom, measured after
    /// InitializeComponent; buttonOK_Move keeps it constant.
    /// </summary>
    private int m_bottomMargin;
    /// <summary>
    /// Set by FireHandRangeChanged and never cleared here, so it stays true once any edit has been
    /// committed during the dialog's life.
    /// </summary>
    private bool m_handRangeChanged;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region designer-generated-code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.textBoxExcludeHandRange = new System.Windows.Forms.TextBox();
      this.textBoxIncludeHandRange = new System.Windows.Forms.TextBox();
      this.labelExclude = new System.Windows.Forms.Label();
      this.labelMin = new System.Windows.Forms.Label();
      this.labelMax = new System.Windows.Forms.Label();
      this.labelInclude = new System.Windows.Forms.Label();
      this.dropDownPanelHandGrid = new ScrewTurn.DropDownPanel();
      this.handPickerControl = new SitNGoWizard.HandPickerControl();
      this.dropDownPanelOutcomes = new ScrewTurn.DropDownPanel();
      this.listViewOutcomes = new System.Windows.Forms.ListView();
      this.columnHeaderPreviousAction = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderHandRange = new System.Windows.Forms.ColumnHeader();
      this.trackBarRangeControl = new SitNGoWizard.TrackBarRangeControl();
      this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
      this.dropDownPanelHandGrid.SuspendLayout();
      this.dropDownPanelOutcomes.SuspendLayout();
      this.SuspendLayout();
      //
      // buttonCancel
      //
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(309, 493);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 6;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      //
      // buttonOK
      //
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(229, 493);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 5;
      this.buttonOK.Text = "OK";
      this.buttonOK.Move += new System.EventHandler(this.buttonOK_Move);
      //
      // textBoxExcludeHandRange
      //
      this.textBoxExcludeHandRange.Location = new System.Drawing.Point(12, 441);
      this.textBoxExcludeHandRange.Name = "textBoxExcludeHandRange";
      this.textBoxExcludeHandRange.Size = new System.Drawing.Size(55, 20);
      this.textBoxExcludeHandRange.TabIndex = 9;
      this.textBoxExcludeHandRange.Validated += new System.EventHandler(this.textBoxExcludeHandRange_Validated);
      this.textBoxExcludeHandRange.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxExcludeHandRange_Validating);
      //
      // textBoxIncludeHandRange
      //
      this.textBoxIncludeHandRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxIncludeHandRange.Location = new System.Drawing.Point(329, 441);
      this.textBoxIncludeHandRange.Name = "textBoxIncludeHandRange";
      this.textBoxIncludeHandRange.Size = new System.Drawing.Size(55, 20);
      this.textBoxIncludeHandRange.TabIndex = 0;
      this.textBoxIncludeHandRange.Validated += new System.EventHandler(this.textBoxIncludeHandRange_Validated);
      this.textBoxIncludeHandRange.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxIncludeHandRange_Validating);
      //
      // labelExclude
      //
      this.labelExclude.AutoSize = true;
      this.labelExclude.Location = new System.Drawing.Point(9, 470);
      this.labelExclude.Name = "labelExclude";
      this.labelExclude.Size = new System.Drawing.Size(45, 13);
      this.labelExclude.TabIndex = 1;
      this.labelExclude.Text = "Exclude";
      //
      // labelMin
      //
      this.labelMin.AutoSize = true;
      this.labelMin.Location = new System.Drawing.Point(70, 470);
      this.labelMin.Name = "labelMin";
      this.labelMin.Size = new System.Drawing.Size(21, 13);
      this.labelMin.TabIndex = 2;
      this.labelMin.Text = "0%";
      //
      // labelMax
      //
      this.labelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelMax.AutoSize = true;
      this.labelMax.Location = new System.Drawing.Point(290, 470);
      this.labelMax.Name = "labelMax";
      this.labelMax.Size = new System.Drawing.Size(33, 13);
      this.labelMax.TabIndex = 3;
      this.labelMax.Text = "100%";
      this.labelMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
      //
      // labelInclude
      //
      this.labelInclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelInclude.AutoSize = true;
      this.labelInclude.Location = new System.Drawing.Point(342, 470);
      this.labelInclude.Name = "labelInclude";
      this.labelInclude.Size = new System.Drawing.Size(42, 13);
      this.labelInclude.TabIndex = 4;
      this.labelInclude.Text = "Include";
      //
      // dropDownPanelHandGrid
      //
      this.dropDownPanelHandGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.dropDownPanelHandGrid.AutoCollapseDelay = -1;
      this.dropDownPanelHandGrid.Controls.Add(this.handPickerControl);
      this.dropDownPanelHandGrid.EnableHeaderMenu = true;
      this.dropDownPanelHandGrid.ExpandAnimationSpeed = ScrewTurn.AnimationSpeed.Medium;
      this.dropDownPanelHandGrid.Expanded = true;
      this.dropDownPanelHandGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.dropDownPanelHandGrid.HeaderHeight = 20;
      this.dropDownPanelHandGrid.HeaderIconNormal = null;
      this.dropDownPanelHandGrid.HeaderIconOver = null;
      this.dropDownPanelHandGrid.HeaderText = "Hand Grid";
      this.dropDownPanelHandGrid.HomeLocation = new System.Drawing.Point(12, 165);
      this.dropDownPanelHandGrid.HotTrackStyle = ScrewTurn.HotTrackStyle.Standard;
      this.dropDownPanelHandGrid.Location = new System.Drawing.Point(12, 165);
      this.dropDownPanelHandGrid.ManageControls = true;
      this.dropDownPanelHandGrid.Moveable = false;
      this.dropDownPanelHandGrid.Name = "dropDownPanelHandGrid";
      this.dropDownPanelHandGrid.RoundedCorners = false;
      this.dropDownPanelHandGrid.Size = new System.Drawing.Size(372, 266);
      this.dropDownPanelHandGrid.TabIndex = 8;
      //
      // handPickerControl
      //
      this.handPickerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.handPickerControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.handPickerControl.ExcludeHandRange = 0D;
      this.handPickerControl.ExcludeHandRangeEnabled = true;
      this.handPickerControl.IncludeHandRange = 1D;
      this.handPickerControl.IncludeHandRangeEnabled = true;
      this.handPickerControl.Location = new System.Drawing.Point(0, 20);
      this.handPickerControl.MaximumExcludeHandRange = 0.5D;
      this.handPickerControl.MaximumIncludeHandRange = 1D;
      this.handPickerControl.MinimumExcludeHandRange = 0D;
      this.handPickerControl.MinimumIncludeHandRange = 0.0045248868778280551D;
      this.handPickerControl.Name = "handPickerControl";
      this.handPickerControl.ReadOnly = false;
      this.handPickerControl.SelectedHand = "";
      this.handPickerControl.Size = new System.Drawing.Size(372, 246);
      this.handPickerControl.TabIndex = 0;
      this.handPickerControl.HandRangeChanged += new SitNGoWizard.HandRangeChangedHandler(this.handPickerControl_HandRangeChanged);
      this.handPickerControl.HandRangeChanging += new SitNGoWizard.HandRangeChangingHandler(this.handPickerControl_HandRangeChanging);
      //
      // dropDownPanelOutcomes
      //
      this.dropDownPanelOutcomes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.dropDownPanelOutcomes.AutoCollapseDelay = -1;
      this.dropDownPanelOutcomes.Controls.Add(this.listViewOutcomes);
      this.dropDownPanelOutcomes.EnableHeaderMenu = true;
      this.dropDownPanelOutcomes.ExpandAnimationSpeed = ScrewTurn.AnimationSpeed.Medium;
      this.dropDownPanelOutcomes.Expanded = true;
      this.dropDownPanelOutcomes.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.dropDownPanelOutcomes.HeaderHeight = 20;
      this.dropDownPanelOutcomes.HeaderIconNormal = null;
      this.dropDownPanelOutcomes.HeaderIconOver = null;
      this.dropDownPanelOutcomes.HeaderText = "Outcomes";
      this.dropDownPanelOutcomes.HomeLocation = new System.Drawing.Point(12, 12);
      this.dropDownPanelOutcomes.HotTrackStyle = ScrewTurn.HotTrackStyle.Standard;
      this.dropDownPanelOutcomes.Location = new System.Drawing.Point(12, 12);
      this.dropDownPanelOutcomes.ManageControls = true;
      this.dropDownPanelOutcomes.Moveable = false;
      this.dropDownPanelOutcomes.Name = "dropDownPanelOutcomes";
      this.dropDownPanelOutcomes.RoundedCorners = false;
      this.dropDownPanelOutcomes.Size = new System.Drawing.Size(372, 147);
      this.dropDownPanelOutcomes.TabIndex = 7;
      //
      // listViewOutcomes
      //
      this.listViewOutcomes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listViewOutcomes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPreviousAction,
            this.columnHeaderHandRange});
      this.listViewOutcomes.FullRowSelect = true;
      this.listViewOutcomes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listViewOutcomes.HideSelection = false;
      this.listViewOutcomes.LabelWrap = false;
      this.listViewOutcomes.Location = new System.Drawing.Point(0, 17);
      this.listViewOutcomes.MultiSelect = false;
      this.listViewOutcomes.Name = "listViewOutcomes";
      this.listViewOutcomes.ShowGroups = false;
      this.listViewOutcomes.ShowItemToolTips = true;
      this.listViewOutcomes.Size = new System.Drawing.Size(372, 130);
      this.listViewOutcomes.TabIndex = 0;
      this.listViewOutcomes.UseCompatibleStateImageBehavior = false;
      this.listViewOutcomes.View = System.Windows.Forms.View.Details;
      this.listViewOutcomes.SelectedIndexChanged += new System.EventHandler(this.listViewOutcomes_SelectedIndexChanged);
      //
      // columnHeaderPreviousAction
      //
      this.columnHeaderPreviousAction.Text = "Previous Action";
      this.columnHeaderPreviousAction.Width = 250;
      //
      // columnHeaderHandRange
      //
      this.columnHeaderHandRange.Text = "HandRange";
      this.columnHeaderHandRange.Width = 100;
      //
      // trackBarRangeControl
      //
      this.trackBarRangeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.trackBarRangeControl.HighValue = 100;
      this.trackBarRangeControl.HighValueEnabled = true;
      this.trackBarRangeControl.LargeChange = 845;
      this.trackBarRangeControl.Location = new System.Drawing.Point(73, 437);
      this.trackBarRangeControl.LowValue = 0;
      this.trackBarRangeControl.LowValueEnabled = true;
      this.trackBarRangeControl.Maximum = 16900;
      this.trackBarRangeControl.MaximumHighValue = 16900;
      this.trackBarRangeControl.MaximumLowToHighValueRatio = 0;
      this.trackBarRangeControl.MaximumLowValue = 16900;
      this.trackBarRangeControl.Minimum = 0;
      this.trackBarRangeControl.MinimumHighValue = -2147483648;
      this.trackBarRangeControl.MinimumLowValue = 0;
      this.trackBarRangeControl.MinimumSize = new System.Drawing.Size(100, 30);
      this.trackBarRangeControl.Name = "trackBarRangeControl";
      this.trackBarRangeControl.Size = new System.Drawing.Size(250, 30);
      this.trackBarRangeControl.SmallChange = 169;
      this.trackBarRangeControl.TabIndex = 10;
      this.trackBarRangeControl.TickFrequency = 1690;
      this.trackBarRangeControl.TickStyle = System.Windows.Forms.TickStyle.Both;
      this.trackBarRangeControl.LowValueChanging += new SitNGoWizard.LowValueChangingHandler(this.trackBarRangeControl_LowValueChanging);
      this.trackBarRangeControl.HighValueChanging += new SitNGoWizard.HighValueChangingHandler(this.trackBarRangeControl_HighValueChanging);
      this.trackBarRangeControl.LowValueChanged += new SitNGoWizard.LowValueChangedHandler(this.trackBarRangeControl_LowValueChanged);
      this.trackBarRangeControl.HighValueChanged += new SitNGoWizard.HighValueChangedHandler(this.trackBarRangeControl_HighValueChanged);
      // 
      // _translateLinkLabel
      // 
      this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._translateLinkLabel.AutoSize = true;
      this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
      this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._translateLinkLabel.Location = new System.Drawing.Point(12, 498);
      this._translateLinkLabel.Name = "_translateLinkLabel";
      this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
      this._translateLinkLabel.TabIndex = 11;
      this._translateLinkLabel.TabStop = true;
      this._translateLinkLabel.Text = "Translate";
      this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
      //
      // HandRangePicker
      //
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(392, 528);
      this.Controls.Add(this._translateLinkLabel);
      this.Controls.Add(this.dropDownPanelHandGrid);
      this.Controls.Add(this.dropDownPanelOutcomes);
      this.Controls.Add(this.labelInclude);
      this.Controls.Add(this.labelMax);
      this.Controls.Add(this.labelMin);
      this.Controls.Add(this.labelExclude);
      this.Controls.Add(this.trackBarRangeControl);
      this.Controls.Add(this.textBoxIncludeHandRange);
      this.Controls.Add(this.textBoxExcludeHandRange);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(1000, 1000);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(200, 50);
      this.Name = "HandRangePicker";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Hand Range";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandRangePicker_FormClosing);
      this.dropDownPanelHandGrid.ResumeLayout(false);
      this.dropDownPanelOutcomes.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    public bool HandRangeChanged
    {
      get { return m_handRangeChanged; }
    }

    /// <summary>
    /// The getter reads the grid control, which holds the value of record. The setter silently
    /// ignores values outside the current minimum and maximum; otherwise it updates all three
    /// editors. Example with Maximum 16900: 0.25 sets the high thumb to 4225 and the text to "25".
    /// </summary>
    public double IncludeHandRange
    {
      get { return handPickerControl.IncludeHandRange; }
      set
      {
        if (value < this.MinimumIncludeHandRange || value > MaximumIncludeHandRange)
        {
          return;
        }

        handPickerControl.IncludeHandRange = value;
        trackBarRangeControl.HighValue = HandRangeToTrackBarValue(value);
        // "#0.#" keeps at most one decimal, so 0.12345 shows as "12.3".
        textBoxIncludeHandRange.Text = string.Format("{0:#0.#}", (100.0 * value));
      }
    }

    /// <summary>
    /// Mirrors IncludeHandRange for the low thumb and the left text box, using the exclude limits.
    /// </summary>
    public double ExcludeHandRange
    {
      get { return handPickerControl.ExcludeHandRange; }
      set
      {
        if (value < this.MinimumExcludeHandRange || value > MaximumExcludeHandRange)
        {
          return;
        }

        handPickerControl.ExcludeHandRange = value;
        trackBarRangeControl.LowValue = HandRangeToTrackBarValue(value);
        textBoxExcludeHandRange.Text = string.Format("{0:#0.#}", (100.0 * value));
      }
    }

    /// <summary>
    /// Enables or disables the grid's include range, the high thumb and the include text box
    /// together.
    /// </summary>
    public bool IncludeHandRangeEnabled
    {
      get { return handPickerControl.IncludeHandRangeEnabled; }
      set
      {
        handPickerControl.IncludeHandRangeEnabled = value;
        trackBarRangeControl.HighValueEnabled = value;
        textBoxIncludeHandRange.Enabled = value;
      }
    }

    public bool ExcludeHandRangeEnabled
    {
      get { return handPickerControl.ExcludeHandRangeEnabled; }
      set
      {
        handPickerControl.ExcludeHandRangeEnabled = value;
        trackBarRangeControl.LowValueEnabled = value;
        textBoxExcludeHandRange.Enabled = value;
      }
    }

    /// <summary>
    /// The limit is set on the grid and the track bar before the clamp. The clamp goes through
    /// IncludeHandRange, whose range check must already accept the new value.
    /// </summary>
    public double MinimumIncludeHandRange
    {
      get { return handPickerControl.MinimumIncludeHandRange; }
      set
      {
        handPickerControl.MinimumIncludeHandRange = value;
        trackBarRangeControl.MinimumHighValue = HandRangeToTrackBarValue(value);
        if (IncludeHandRange < value)
        {
          IncludeHandRange = value;
        }
      }
    }

    public double MaximumIncludeHandRange
    {
      get { return handPickerControl.MaximumIncludeHandRange; }
      set
      {
        handPickerControl.MaximumIncludeHandRange = value;
        trackBarRangeControl.MaximumHighValue = HandRangeToTrackBarValue(value);
        if (IncludeHandRange > value)
        {
          IncludeHandRange = value;
        }
      }
    }

    /// <summary>
    /// Unlike the other limit setters, this one does not pass the minimum to the track bar; only
    /// the grid and the clamp use it.
    /// </summary>
    public double MinimumExcludeHandRange
    {
      get { return handPickerControl.MinimumExcludeHandRange; }
      set
      {
        handPickerControl.MinimumExcludeHandRange = value;
        if (ExcludeHandRange < value)
        {
          ExcludeHandRange = value;
        }
      }
    }

    public double MaximumExcludeHandRange
    {
      get { return handPickerControl.MaximumExcludeHandRange; }
      set
      {
        handPickerControl.MaximumExcludeHandRange = value;
        trackBarRangeControl.MaximumLowValue = HandRangeToTrackBarValue(value);
        if (ExcludeHandRange > value)
        {
          ExcludeHandRange = value;
        }
      }
    }

    /// <summary>
    /// Returns an empty string unless exactly one row is selected; otherwise returns the path
    /// stored in that row's NodeInfo.
    /// </summary>
    private string SelectedPath
    {
      get
      {
        if (1 != listViewOutcomes.SelectedItems.Count)
        {
          return String.Empty;
        }

        NodeInfo nodeInfo = listViewOutcomes.SelectedItems[0].Tag as NodeInfo;
        return nodeInfo.Path;
      }
    }

		/// <summary>
		/// Backing field for Title, which forms the window caption after the player's display ID.
		/// </summary>
		private string _Title;

    /// <summary>
    /// The order below matters: controls exist only after InitializeComponent, the limits and ratio
    /// are in place before the initial range is loaded, and the outcomes list is filled last.
    /// </summary>
    public HandRangePicker(Form parent, Game game, string selectedPath, DelegateUpdateHandRange handRangeDelegate)
      : base(parent)
    {
      m_game = game;
      m_handRangeDelegate = handRangeDelegate;
      m_inHandPickerControlEventHandler = false;
      m_inTextBoxControlEventHandler = false;
      m_inTrackBarRangeControlEventHandler = false;
      // selectedPath must resolve to a node, because its Player decides both the caption and which
      // rows InitializeOutcomes lists.
      PlayerActionTreeNode selectedNode = m_game.FindPlayerActionNode(selectedPath);
      m_player = selectedNode.Player;
      m_handRangeChanged = false;

      InitializeComponent();

      // Measured only after InitializeComponent, because buttonOK is created there.
      m_bottomMargin = this.Height - this.buttonOK.Bottom;

      // Each drop-down panel is given the controls laid out below it as managed controls, so the
      // outcomes panel manages everything beneath it, including the hand grid panel.
      dropDownPanelOutcomes.AddManagedControl(dropDownPanelHandGrid);
      dropDownPanelOutcomes.AddManagedControl(textBoxExcludeHandRange);
      dropDownPanelOutcomes.AddManagedControl(textBoxIncludeHandRange);
      dropDownPanelOutcomes.AddManagedControl(trackBarRangeControl);
      dropDownPanelOutcomes.AddManagedControl(labelExclude);
      dropDownPanelOutcomes.AddManagedControl(labelInclude);
      dropDownPanelOutcomes.AddManagedControl(labelMin);
      dropDownPanelOutcomes.AddManagedControl(labelMax);
      dropDownPanelOutcomes.AddManagedControl(buttonOK);
      dropDownPanelOutcomes.AddManagedControl(buttonCancel);

      dropDownPanelHandGrid.AddManagedControl(textBoxExcludeHandRange);
      dropDownPanelHandGrid.AddManagedControl(textBoxIncludeHandRange);
      dropDownPanelHandGrid.AddManagedControl(trackBarRangeControl);
      dropDownPanelHandGrid.AddManagedControl(labelExclude);
      dropDownPanelHandGrid.AddManagedControl(labelInclude);
      dropDownPanelHandGrid.AddManagedControl(labelMin);
      dropDownPanelHandGrid.AddManagedControl(labelMax);
      dropDownPanelHandGrid.AddManagedControl(buttonOK);
      dropDownPanelHandGrid.AddManagedControl(buttonCancel);

      // Gives the track bar the same exclude-to-include ratio limit that HandRange defines.
      trackBarRangeControl.MaximumLowToHighValueRatio = HandRange.MaximumExcludeToIncludeHandRangeRatio;

      HandRange handRange = m_game.GetHandRange(selectedPath);
      IncludeHandRange = handRange.IncludeRange;
      ExcludeHandRange = handRange.ExcludeRange;

      // Both panels start expanded in the designer, so a saved collapsed state is applied by
      // toggling them once.
      if (false == SitNGoWizard.Properties.Settings.Default.HandRangePickerHandGridExpanded)
      {
        dropDownPanelHandGrid.SwitchStatus();
      }

      if (false == SitNGoWizard.Properties.Settings.Default.HandRangePickerOutcomesExpanded)
      {
        dropDownPanelOutcomes.SwitchStatus();
      }

      // OnEndLocalize rebuilds the caption the same way once localized strings have been applied.
      this.Text = string.Format("{0} {1}", m_player.DisplayID, this.Title);
      InitializeOutcomes(selectedPath);

      // The translate link is shown only when the localization manager allows translation for this
      // form's type name.
      _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(this.GetType().Name);
    }

    /// <summary>
    /// Tag stored on each outcomes row. It holds the node path and the user-defined range as it was
    /// when the list was built, and that snapshot is what Cancel restores.
    /// </summary>
    private class NodeInfo
    {
      public NodeInfo(string path, HandRange userDefinedHandRange)
      {
        Path = path;
        UserDefinedHandRange = userDefinedHandRange;
      }

      public string Path;
      public HandRange UserDefinedHandRange;
    }

    private void InitializeOutcomes(string selectedPath)
    {
      // Walks the nodes yielded by the tree's root enumerator; each element is cast to
      // PlayerActionTreeNode.
      System.Collections.IEnumerator iterator = m_game.PlayerActionTree.Root.GetEnumerator();

      while (iterator.MoveNext())
      {
        PlayerActionTreeNode node = iterator.Current as PlayerActionTreeNode;
        // Only editable nodes that belong to this dialog's player become rows.
        if (node.Player.ID == m_player.ID && node.IsEditable)
        {
          // First column: the parent's description, or "None" for a node without a parent. Second
          // column: the node's current range summary.
          string[] itemText = new string[]{node.Parent == null ? "None" : (node.Parent as PlayerActionTreeNode).Description, 
                                           node.HandRange.ShortDescription};

          ListViewItem item = new ListViewItem(itemText);
          // The snapshot may be null, which Cancel reads as "no user-defined range existed".
          item.Tag = new NodeInfo(node.Path, m_game.GetUserDefinedHandRange(node.Path));

          // Preselects the row for the node the dialog was opened on.
          if (node.Path == selectedPath)
          {
            item.Selected = true;
          }

          listViewOutcomes.Items.Add(item);
        }
      }
    }

    /// <summary>
    /// Does nothing unless exactly one row is selected. Otherwise it hands the current include and
    /// exclude values to the delegate for that path. It then re-reads every row's range from the
    /// tree, not just the selected row, so the column shows what the delegate stored.
    /// </summary>
    private void FireHandRangeChanged()
    {
      if (1 != listViewOutcomes.SelectedItems.Count)
      {
        return;
      }

      m_handRangeDelegate(SelectedPath, this.IncludeHandRange, this.ExcludeHandRange);
      m_handRangeChanged = true;

      for (int i = 0; i < listViewOutcomes.Items.Count; i++)
      {
        NodeInfo nodeInfo = listViewOutcomes.Items[i].Tag as NodeInfo;
        PlayerActionTreeNode playerActionTreeNode = m_game.PlayerActionTree.FindNode(nodeInfo.Path);
        ListViewItem item = listViewOutcomes.Items[i];
        // Sub-item 1 is the hand range column.
        ListViewItem.ListViewSubItem item2 = item.SubItems[1];
        item2.Text = playerActionTreeNode.HandRange.ShortDescription;
      }
    }

    // Functions to convert between percentages and decimals.
    private double TrackBarValueToHandRange(int value)
    {
      // Divides by the track bar Maximum, e.g. 4225 / 16900 = 0.25.
      return (double)value / (double)trackBarRangeControl.Maximum;
    }

    private int HandRangeToTrackBarValue(double handRange)
    {
      // The cast truncates, e.g. 0.333 * 16900 = 5627.7 becomes 5627.
      return (int)(handRange * (double)trackBarRangeControl.Maximum);
    }

    private string HandRangeToString(double handRange)
    {
      return string.Format("{0:#0.#}", 100.0 * handRange);
    }

    /// <summary>
    /// double.Parse throws on text it cannot read. The Validated handlers call this only after
    /// their Validating handler has accepted the text with TryParse.
    /// </summary>
    private double StringToHandRange(string text)
    {
      return 0.01 * double.Parse(text);
    }

    // Event handlers
    private void handPickerControl_HandRangeChanging(object sender, HandPickerEventArgs e)
    {
      // The Changing event only keeps the other editors in step while the grid is being edited;
      // nothing is committed here.
      if (m_inHandPickerControlEventHandler)
      {
        return;
      }

      m_inHandPickerControlEventHandler = true;
      // These setters write back into handPickerControl too; the flag keeps any resulting grid
      // event from looping back into this handler.
      this.IncludeHandRange = e.IncludeHandRange;
      this.ExcludeHandRange = e.ExcludeHandRange;
      m_inHandPickerControlEventHandler = false;
    }

    /// <summary>
    /// The Changed event does what the Changing handler does and also commits through
    /// FireHandRangeChanged.
    /// </summary>
    private void handPickerControl_HandRangeChanged(object sender, HandPickerEventArgs e)
    {
      if (m_inHandPickerControlEventHandler)
      {
        return;
      }

      m_inHandPickerControlEventHandler = true;
      this.IncludeHandRange = e.IncludeHandRange;
      this.ExcludeHandRange = e.ExcludeHandRange;
      this.FireHandRangeChanged();
      m_inHandPickerControlEventHandler = false;
    }

    /// <summary>
    /// Checks the typed percent against the exclude limits, widened by half a percentage point on
    /// each side; e.g. a maximum of 0.5 accepts up to 50.5. Setting e.Cancel keeps focus in the
    /// box.
    /// </summary>
    private void textBoxExcludeHandRange_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (m_inTextBoxControlEventHandler)
      {
        return;
      }

      m_inTextBoxControlEventHandler = true;

      TextBox textBox = ((TextBox)sender);

      double value;
      if (false == double.TryParse(textBox.Text, out value))
      {
        MessageBox.Show("Please enter a number in percent.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      else if (value < 100.0 * this.MinimumExcludeHandRange - 0.5)
      {
        MessageBox.Show(this, string.Format("Value must be greater than or equal to {0}.",
                                            100.0 * this.MinimumExcludeHandRange),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      else if (value > 100.0 * this.MaximumExcludeHandRange + 0.5)
      {
        MessageBox.Show(this, string.Format("Value must be less than or equal to {0}.",
                                            100.0 * this.MaximumExcludeHandRange),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      m_inTextBoxControlEventHandler = false;
    }

    /// <summary>
    /// Commits only when the parsed value differs from the current one according to
    /// Util.ValuesAreEqual, so leaving the box without an edit does not call the delegate.
    /// </summary>
    private void textBoxExcludeHandRange_Validated(object sender, System.EventArgs e)
    {
      if (m_inTextBoxControlEventHandler)
      {
        return;
      }

      m_inTextBoxControlEventHandler = true;

      TextBox textBox = ((TextBox)sender);
      double handRange = this.StringToHandRange(textBox.Text);
      if (false == Util.ValuesAreEqual(handRange, this.ExcludeHandRange))
      {
        this.ExcludeHandRange = handRange;
        this.FireHandRangeChanged();
      }
      m_inTextBoxControlEventHandler = false;
    }

    /// <summary>
    /// Same checks as the exclude box, against the include limits.
    /// </summary>
    private void textBoxIncludeHandRange_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (m_inTextBoxControlEventHandler)
      {
        return;
      }

      m_inTextBoxControlEventHandler = true;

      TextBox textBox = ((TextBox)sender);

      double value;
      if (false == double.TryParse(textBox.Text, out value))
      {
        MessageBox.Show("Please enter a number in percent.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      else if (value < 100.0 * this.MinimumIncludeHandRange - 0.5)
      {
        MessageBox.Show(this, string.Format("Value must be greater than or equal to {0}.",
                                            100.0 * this.MinimumIncludeHandRange),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      else if (value > 100.0 * this.MaximumIncludeHandRange + 0.5)
      {
        MessageBox.Show(this, string.Format("Value must be less than or equal to {0}.",
                                            100.0 * this.MaximumIncludeHandRange),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
      m_inTextBoxControlEventHandler = false;
    }

    /// <summary>
    /// Same as the exclude handler, for the include range.
    /// </summary>
    private void textBoxIncludeHandRange_Validated(object sender, System.EventArgs e)
    {
      if (m_inTextBoxControlEventHandler)
      {
        return;
      }

      m_inTextBoxControlEventHandler = true;

      TextBox textBox = ((TextBox)sender);
      double handRange = this.StringToHandRange(textBox.Text);
      if (false == Util.ValuesAreEqual(handRange, this.IncludeHandRange))
      {
        this.IncludeHandRange = handRange;
        this.FireHandRangeChanged();
      }

      m_inTextBoxControlEventHandler = false;
    }

    /// <summary>
    /// The low thumb drives the exclude range. The Changing handlers only update the editors, and
    /// the Changed handlers also commit.
    /// </summary>
    private void trackBarRangeControl_LowValueChanging(object sender, TrackBarRangeEventArgs e)
    {
      if (m_inTrackBarRangeControlEventHandler)
      {
        return;
      }

      m_inTrackBarRangeControlEventHandler = true;
      this.ExcludeHandRange = this.TrackBarValueToHandRange(e.Value);
      m_inTrackBarRangeControlEventHandler = false;
    }

    private void trackBarRangeControl_LowValueChanged(object sender, TrackBarRangeEventArgs e)
    {
      if (m_inTrackBarRangeControlEventHandler)
      {
        return;
      }

      m_inTrackBarRangeControlEventHandler = true;
      this.ExcludeHandRange = this.TrackBarValueToHandRange(e.Value);
      this.FireHandRangeChanged();
      m_inTrackBarRangeControlEventHandler = false;
    }

    /// <summary>
    /// The high thumb drives the include range.
    /// </summary>
    private void trackBarRangeControl_HighValueChanging(object sender, TrackBarRangeEventArgs e)
    {
      if (m_inTrackBarRangeControlEventHandler)
      {
        return;
      }

      m_inTrackBarRangeControlEventHandler = true;
      this.IncludeHandRange = this.TrackBarValueToHandRange(e.Value);
      m_inTrackBarRangeControlEventHandler = false;
    }

    private void trackBarRangeControl_HighValueChanged(object sender, TrackBarRangeEventArgs e)
    {
      if (m_inTrackBarRangeControlEventHandler)
      {
        return;
      }

      m_inTrackBarRangeControlEventHandler = true;
      this.IncludeHandRange = this.TrackBarValueToHandRange(e.Value);
      this.FireHandRangeChanged();
      m_inTrackBarRangeControlEventHandler = false;
    }

    /// <summary>
    /// Drop-down panels move the buttons when they collapse or expand; resizing the form here keeps
    /// the original gap under the OK button.
    /// </summary>
    private void buttonOK_Move(object sender, System.EventArgs e)
    {
      this.Height = this.buttonOK.Bottom + m_bottomMargin;
    }

    /// <summary>
    /// Saves both panels' expanded states; the constructor reads them the next time the dialog
    /// opens.
    /// </summary>
    private void HandRangePicker_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      SitNGoWizard.Properties.Settings.Default.HandRangePickerOutcomesExpanded = this.dropDownPanelOutcomes.Expanded;
      SitNGoWizard.Properties.Settings.Default.HandRangePickerHandGridExpanded = this.dropDownPanelHandGrid.Expanded;
      SitNGoWizard.Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Runs before the dialog closes with its Cancel result. For each row it puts the captured
    /// user-defined range back, or removes a user-defined range that was added while the dialog was
    /// open. The delegate is not called.
    /// </summary>
    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      //undo any changes to the user-defined hand ranges
      foreach (ListViewItem item in listViewOutcomes.Items)
      {
        NodeInfo nodeInfo = item.Tag as NodeInfo;
        if (null != nodeInfo.UserDefinedHandRange)
        {
          m_game.SetUserDefinedHandRange(nodeInfo.Path, nodeInfo.UserDefinedHandRange);
        }
        else
        {
          if (null != m_game.GetUserDefinedHandRange(nodeInfo.Path))
          {
            m_game.SetUserDefinedHandRange(nodeInfo.Path, null);
          }
        }
      }
    }

    /// <summary>
    /// Returns while no row is selected, which can happen in the middle of a selection change.
    /// </summary>
    private void listViewOutcomes_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (1 > listViewOutcomes.SelectedItems.Count)
      {
        return;
      }

      NodeInfo nodeInfo = listViewOutcomes.SelectedItems[0].Tag as NodeInfo;

      // The range is applied before the limits change and again after. The first assignment is
      // ignored if it falls outside the previous node's limits. Example: under an old maximum of
      // 0.3, an include of 0.6 is dropped, then applied once the maximum becomes 1.0.
      HandRange handRange = m_game.GetHandRange(nodeInfo.Path);
      IncludeHandRange = handRange.IncludeRange;
      ExcludeHandRange = handRange.ExcludeRange;

      PlayerActionTreeNode playerActionTreeNode = m_game.PlayerActionTree.FindNode(nodeInfo.Path);
      PlayerActionTreeNode openNode = playerActionTreeNode.OpenNode;
      // When the node has an open node other than itself, include is capped at that node's include
      // range and exclude editing is turned off; otherwise the full range is allowed.
      if (null != openNode && playerActionTreeNode != openNode)
      {
        this.MaximumIncludeHandRange = openNode.HandRange.IncludeRange;
        this.ExcludeHandRangeEnabled = false;
      }
      else
      {
        this.MaximumIncludeHandRange = 1.0;
        this.ExcludeHandRangeEnabled = true;
      }
      IncludeHandRange = handRange.IncludeRange;
      ExcludeHandRange = handRange.ExcludeRange;
    }

		/// <summary>
		/// Each LocalizedString property supplies a default text; most of them read and write a
		/// control's text directly.
		/// </summary>
		[LocalizedString(DefaultValue = "Hand Range")]
		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

    [LocalizedString(DefaultValue = "Outcomes")]
    public string OutcomesLabel
    {
      get { return this.dropDownPanelOutcomes.HeaderText; }
      set { this.dropDownPanelOutcomes.HeaderText = value; }
    }

    [LocalizedString(DefaultValue = "Hand Grid")]
    public string HandGridLabel
    {
      get { return this.dropDownPanelHandGrid.HeaderText; }
      set { this.dropDownPanelHandGrid.HeaderText = value; }
    }

    [LocalizedString(DefaultValue = "Previous Action")]
    public string PreviousActionLabel
    {
      get { return this.columnHeaderPreviousAction.Text; }
      set { this.columnHeaderPreviousAction.Text = value; }
    }

    [LocalizedString(DefaultValue = "Hand Range")]
    public string HandRangeLabel
    {
      get { return this.columnHeaderHandRange.Text; }
      set { this.columnHeaderHandRange.Text = value; }
    }

    [LocalizedString(DefaultValue = "Exclude")]
    public string ExcludeLabel
    {
      get { return this.labelExclude.Text; }
      set { this.labelExclude.Text = value; }
    }

    [LocalizedString(DefaultValue = "Include")]
    public string IncludeLabel
    {
      get { return this.labelInclude.Text; }
      set { this.labelInclude.Text = value; }
    }

    [LocalizedString(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
    public string TranslateLabel
    {
      // The getter strips the shared prefix. The setter makes only the part after the prefix
      // clickable: with a prefix of length n and the value "Translate", LinkArea starts at n and
      // spans 9 characters.
      get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
      set 
      {
        _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length,
                                                    value.Length);
        _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value; 
      }
    }

    [LocalizedString(DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel")]
    public string OKLabel
    {
      get { return this.buttonOK.Text; }
      set { this.buttonOK.Text = value; }
    }

    [LocalizedString(DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
    public string CancelLabel
    {
      get { return this.buttonCancel.Text; }
      set { this.buttonCancel.Text = value; }
    }

    /// <summary>
    /// Rebuilds the caption, because Title can change after the constructor has set it.
    /// </summary>
    public override void OnEndLocalize()
    {
      this.Text = string.Format("{0} {1}", m_player.DisplayID, this.Title);
      base.OnEndLocalize();
    }

    private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the string editor for this form's type name, the same key used to decide whether the
      // link is visible.
      UI.LocalizedStringEditor.Show(this, this.GetType().Name);
    }
  }
}
