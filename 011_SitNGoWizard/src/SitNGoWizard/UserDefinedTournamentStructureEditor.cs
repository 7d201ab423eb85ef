/*
 * Edits the user-defined tournament structures held by an IPokerSiteManager in a modal dialog.
 * Each structure is copied into a row of the left grid, and the row's Tag holds the copy.
 * Selecting a row loads the property grid and the blinds and payouts grids from that copy. Edits
 * in the blinds and payouts grids are checked cell by cell, then written back to the selected
 * structure when the grid's Validated event fires. Only the OK handler replaces the manager's
 * user-defined structures with the grid's rows and saves them. Dialog size and splitter position
 * go to application settings on close and come back on load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using log4net;	
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard
{
	public class UserDefinedTournamentStructureEditor : BaseForm
	{
		#region Private Constants

		/// <summary>
		/// Names given to the blinds and payouts columns in InitializeComponent; the handlers below
		/// reach cells by position (0, 1, 2), not by these names.
		/// </summary>
		private const string ColBigBlind = "BigBlind";
		private const string ColPayout = "Payout";
		private const string ColSmallBlind = "SmallBlind";

		#endregion

		#region Private Variables

		private IContainer components;
		private SplitContainer splitContainer;
		private ToolStrip toolStrip;
		private ToolStripButton toolStripButtonNew;
		private ToolStripButton toolStripButtonDelete;
		private Button buttonCancel;
		private Button buttonOK;
		private TabControl tabControlDetails;
		private TabPage tabPageGeneral;
		private PropertyGrid propertyGridGeneral;
		private TabPage tabPageBlinds;
		private TabPage tabPagePayouts;
		private DataGridView dataGridViewBlinds;
		private DataGridView dataGridViewPayouts;
		private DataGridViewTextBoxColumn SmallBlind;
		private DataGridViewTextBoxColumn BigBlind;
		private DataGridViewTextBoxColumn Ante;
		private TextBox textBoxStatus;
		private DataGridView dataGridViewStructues;
		private DataGridViewTextBoxColumn ColumnSiteID;
		private DataGridViewTextBoxColumn ColumnStructureID;
		private DataGridViewTextBoxColumn Payout;

		/// <summary>
		/// Receives the Tag of each row removed with Delete, and each structure whose site or
		/// description cell is edited in the list.
		/// </summary>
		private ArrayList m_deletedTournamentStructures;
		/// <summary>
		/// Source of the structures listed at construction, and the target that buttonOK_Click
		/// clears, refills and saves.
		/// </summary>
		private IPokerSiteManager m_pokerSiteManager;
		/// <summary>
		/// Passed through only to NewTournamentStructureDialog.
		/// </summary>
		private Options m_appOptions;
		private System.Windows.Forms.LinkLabel _translateLinkLabel;

		#endregion

		#region Constructors

		public UserDefinedTournamentStructureEditor(Form parent, IPokerSiteManager pokerSiteManager, Options appOptions)
			: base( parent, "UserDefinedTournamentStructureEditor" )
		{
			// Both fields must be set before InitializeList and the toolbar button handlers use
			// them.
			m_pokerSiteManager = pokerSiteManager;
			m_appOptions = appOptions;

			m_deletedTournamentStructures = new ArrayList();

			// Controls must exist before the list is filled and the enabled states are set from
			// the current selection.
			InitializeComponent();

			InitializeList();
			UpdateToolBar();
			UpdateDetails();
			// The translate link is shown only when the localization manager allows it for this
			// form's type name.
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation( this.GetType().Name );
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefinedTournamentStructureEditor));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.dataGridViewStructues = new System.Windows.Forms.DataGridView();
            this.ColumnSiteID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStructureID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlDetails = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.propertyGridGeneral = new System.Windows.Forms.PropertyGrid();
            this.tabPageBlinds = new System.Windows.Forms.TabPage();
            this.dataGridViewBlinds = new System.Windows.Forms.DataGridView();
            this.SmallBlind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BigBlind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Ante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePayouts = new System.Windows.Forms.TabPage();
            this.dataGridViewPayouts = new System.Windows.Forms.DataGridView();
            this.Payout = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStructues)).BeginInit();
            this.tabControlDetails.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageBlinds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBlinds)).BeginInit();
            this.tabPagePayouts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPayouts)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(0, 28);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.dataGridViewStructues);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tabControlDetails);
            this.splitContainer.Size = new System.Drawing.Size(500, 249);
            this.splitContainer.SplitterDistance = 166;
            this.splitContainer.TabIndex = 0;
            // 
            // dataGridViewStructues
            // 
            this.dataGridViewStructues.AllowUserToAddRows = false;
            this.dataGridViewStructues.AllowUserToDeleteRows = false;
            this.dataGridViewStructues.AllowUserToResizeRows = false;
            this.dataGridViewStructues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewStructues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewStructues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSiteID,
            this.ColumnStructureID});
            this.dataGridViewStructues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewStructues.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewStructues.MultiSelect = false;
            this.dataGridViewStructues.Name = "dataGridViewStructues";
            this.dataGridViewStructues.RowHeadersVisible = false;
            this.dataGridViewStructues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewStructues.ShowEditingIcon = false;
            this.dataGridViewStructues.Size = new System.Drawing.Size(166, 249);
            this.dataGridViewStructues.TabIndex = 0;
            this.dataGridViewStructues.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewStructues_CellValueChanged);
            this.dataGridViewStructues.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewStructues_RowEnter);
            this.dataGridViewStructues.SelectionChanged += new System.EventHandler(this.dataGridViewStructues_SelectionChanged);
            // 
            // ColumnSiteID
            // 
            this.ColumnSiteID.FillWeight = 50.76142F;
            this.ColumnSiteID.HeaderText = "Site";
            this.ColumnSiteID.MaxInputLength = 256;
            this.ColumnSiteID.Name = "ColumnSiteID";
            // 
            // ColumnStructureID
            // 
            this.ColumnStructureID.FillWeight = 149.2386F;
            this.ColumnStructureID.HeaderText = "Description";
            this.ColumnStructureID.MaxInputLength = 256;
            this.ColumnStructureID.Name = "ColumnStructureID";
            // 
            // tabControlDetails
            // 
            this.tabControlDetails.Controls.Add(this.tabPageGeneral);
            this.tabControlDetails.Controls.Add(this.tabPageBlinds);
            this.tabControlDetails.Controls.Add(this.tabPagePayouts);
            this.tabControlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDetails.Location = new System.Drawing.Point(0, 0);
            this.tabControlDetails.Name = "tabControlDetails";
            this.tabControlDetails.SelectedIndex = 0;
            this.tabControlDetails.Size = new System.Drawing.Size(330, 249);
            this.tabControlDetails.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.propertyGridGeneral);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(322, 223);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // propertyGridGeneral
            // 
            this.propertyGridGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridGeneral.Location = new System.Drawing.Point(3, 3);
            this.propertyGridGeneral.Name = "propertyGridGeneral";
            this.propertyGridGeneral.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propertyGridGeneral.Size = new System.Drawing.Size(316, 217);
            this.propertyGridGeneral.TabIndex = 0;
            // 
            // tabPageBlinds
            // 
            this.tabPageBlinds.Controls.Add(this.dataGridViewBlinds);
            this.tabPageBlinds.Location = new System.Drawing.Point(4, 22);
            this.tabPageBlinds.Name = "tabPageBlinds";
            this.tabPageBlinds.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBlinds.Size = new System.Drawing.Size(322, 223);
            this.tabPageBlinds.TabIndex = 1;
            this.tabPageBlinds.Text = "Blinds";
            this.tabPageBlinds.UseVisualStyleBackColor = true;
            // 
            // dataGridViewBlinds
            // 
            this.dataGridViewBlinds.AllowUserToResizeRows = false;
            this.dataGridViewBlinds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewBlinds.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewBlinds.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridViewBlinds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBlinds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SmallBlind,
            this.BigBlind,
            this.Ante});
            this.dataGridViewBlinds.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewBlinds.Name = "dataGridViewBlinds";
            this.dataGridViewBlinds.RowHeadersWidth = 100;
            this.dataGridViewBlinds.Size = new System.Drawing.Size(322, 223);
            this.dataGridViewBlinds.TabIndex = 0;
            this.dataGridViewBlinds.Validated += new System.EventHandler(this.dataGridViewBlinds_Validated);
            this.dataGridViewBlinds.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewBlinds_CellValidating);
            this.dataGridViewBlinds.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewBlinds_RowsAdded);
            this.dataGridViewBlinds.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewBlinds_RowsRemoved);
            this.dataGridViewBlinds.Validating += new System.ComponentModel.CancelEventHandler(this.dataGridViewBlinds_Validating);
            // 
            // SmallBlind
            // 
            this.SmallBlind.HeaderText = "Small Blind";
            this.SmallBlind.MaxInputLength = 5;
            this.SmallBlind.Name = SitNGoWizard.UserDefinedTournamentStructureEditor.ColSmallBlind;
            this.SmallBlind.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SmallBlind.ToolTipText = "Small blind";
            // 
            // BigBlind
            // 
            this.BigBlind.HeaderText = "Big Blind";
            this.BigBlind.MaxInputLength = 5;
            this.BigBlind.Name = SitNGoWizard.UserDefinedTournamentStructureEditor.ColBigBlind;
            this.BigBlind.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.BigBlind.ToolTipText = "Big blind";
            // 
            // Ante
            // 
            this.Ante.HeaderText = "Ante";
            this.Ante.MaxInputLength = 5;
            this.Ante.Name = "Ante";
            this.Ante.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Ante.ToolTipText = "Ante";
            // 
            // tabPagePayouts
            // 
            this.tabPagePayouts.Controls.Add(this.dataGridViewPayouts);
            this.tabPagePayouts.Location = new System.Drawing.Point(4, 22);
            this.tabPagePayouts.Name = "tabPagePayouts";
            this.tabPagePayouts.Size = new System.Drawing.Size(322, 223);
            this.tabPagePayouts.TabIndex = 2;
            this.tabPagePayouts.Text = "Payouts";
            this.tabPagePayouts.UseVisualStyleBackColor = true;
            // 
            // dataGridViewPayouts
            // 
            this.dataGridViewPayouts.AllowUserToResizeRows = false;
            this.dataGridViewPayouts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPayouts.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridViewPayouts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPayouts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Payout});
            this.dataGridViewPayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPayouts.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewPayouts.Name = "dataGridViewPayouts";
            this.dataGridViewPayouts.RowHeadersWidth = 100;
            this.dataGridViewPayouts.Size = new System.Drawing.Size(322, 223);
            this.dataGridViewPayouts.TabIndex = 0;
            this.dataGridViewPayouts.Validated += new System.EventHandler(this.dataGridViewPayouts_Validated);
            this.dataGridViewPayouts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewPayouts_CellValidating);
            this.dataGridViewPayouts.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewPayouts_RowsAdded);
            this.dataGridViewPayouts.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewPayouts_RowsRemoved);
            this.dataGridViewPayouts.Validating += new System.ComponentModel.CancelEventHandler(this.dataGridViewPayouts_Validating);
            // 
            // Payout
            // 
            this.Payout.HeaderText = "Payout in Percent";
            this.Payout.MaxInputLength = 5;
            this.Payout.Name = SitNGoWizard.UserDefinedTournamentStructureEditor.ColPayout;
            this.Payout.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonDelete});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(500, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.Image = new System.Drawing.Bitmap(16, 16);
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(100, 22);
            this.toolStripButtonNew.Text = "Add Structure";
            this.toolStripButtonNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonNew.ToolTipText = "Add a new tournament structure";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.Image = new System.Drawing.Bitmap(16, 16);
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(111, 22);
            this.toolStripButtonDelete.Text = "Delete Structure";
            this.toolStripButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(413, 283);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(333, 283);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxStatus.Location = new System.Drawing.Point(3, 286);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(317, 13);
            this.textBoxStatus.TabIndex = 1;
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
            this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._translateLinkLabel.Location = new System.Drawing.Point(12, 288);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(72, 13);
            this._translateLinkLabel.TabIndex = 13;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "       Translate";
            this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TranslateLinkLabelLinkClicked);
            // 
            // UserDefinedTournamentStructureEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(500, 312);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this.textBoxStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.splitContainer);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDefinedTournamentStructureEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Defined Tournament Structures";
            this.Load += new System.EventHandler(this.UserDefinedTournamentStructureEditor_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserDefinedTournamentStructureEditor_FormClosing);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStructues)).EndInit();
            this.tabControlDetails.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageBlinds.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBlinds)).EndInit();
            this.tabPagePayouts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPayouts)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#endregion

		#region Private methods and accessors

		/// <summary>
		/// Returns the Tag of the selected row, or null when no row is selected; MultiSelect is
		/// off, so at most one row is selected.
		/// </summary>
		private TournamentStructure CurrentTournamentStructure
		{
			get
			{
				if ( 0 < dataGridViewStructues.SelectedRows.Count )
				{
					DataGridViewRow row = dataGridViewStructues.SelectedRows[ 0 ];
					return (TournamentStructure)row.Tag;
				}
				return null;
			}
		}

		/// <summary>
		/// The row's Tag is the structure object itself, so the detail tabs and buttonOK_Click work
		/// on this same instance.
		/// </summary>
		private void AddStructure( TournamentStructure structure )
		{
			DataGridViewRow row = new DataGridViewRow();
			DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
			cell.Value = structure.SiteID;
			row.Cells.Add( cell );
			cell = new DataGridViewTextBoxCell();
			cell.Value = structure.ID;
			row.Cells.Add( cell );
			row.Tag = structure;

			dataGridViewStructues.Rows.Add( row );
		}
		
		/// <summary>
		/// Each structure goes through the copy constructor, so edits made here land on the copies
		/// until OK hands them back to the manager.
		/// </summary>
		private void InitializeList() 
		{
			TournamentStructure[] structures = m_pokerSiteManager.UserDefinedTournamentStructures;

			dataGridViewStructues.Rows.Clear();

			foreach ( TournamentStructure structure in structures )
			{
				// Only User defined structures can be edited, so there are no built-ins in this dialog
				AddStructure( new TournamentStructure( structure ) );
			}
		}

		private void UpdateToolBar()
		{
			// Delete is enabled only while a structure row is selected.
			toolStripButtonDelete.Enabled = 0 < dataGridViewStructues.SelectedRows.Count;
		}

		/// <summary>
		/// Reloads all three tabs from the selected structure and disables the tab control when
		/// nothing is selected; called on row enter, selection change, and after add or delete.
		/// </summary>
		private void UpdateDetails()
		{
			UpdateProperties();
			UpdateBlinds();
			UpdatePayouts();

			tabControlDetails.Enabled = 0 < dataGridViewStructues.SelectedRows.Count;
		}

		private void UpdateProperties()
		{
			TournamentStructure structure = CurrentTournamentStructure;
			// With no selection the property grid keeps its previous object, but UpdateDetails
			// disables the tabs in that case.
			if ( null != structure )
			{
				propertyGridGeneral.SelectedObject = structure;
			}
		}

		private void UpdateBlinds()
		{
			// Clearing first means a later selection never shows levels left over from the
			// previous structure.
			dataGridViewBlinds.Rows.Clear();
			if ( 0 < dataGridViewStructues.SelectedRows.Count )
			{
				dataGridViewBlinds.Enabled = true;
				// Labels whatever rows remain after the clear; headers for the level rows added
				// below come from the RowsAdded handler.
				UpdateBlindsRowHeaders();

				DataGridViewRow row = dataGridViewStructues.SelectedRows[ 0 ];
				TournamentStructure structure = (TournamentStructure)row.Tag;
				foreach ( TournamentStructure.Level level in structure.Levels )
				{
					row = new DataGridViewRow();
					// One row per level; an ante of zero or less is shown as an empty cell rather
					// than "0".
					row.Tag = level;
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					cell.Value = level.SmallBlind.ToString();
					row.Cells.Add( cell );
					cell = new DataGridViewTextBoxCell();
					cell.Value = level.BigBlind.ToString();
					row.Cells.Add( cell );
					cell = new DataGridViewTextBoxCell();
					if ( 0 < level.Ante )
					{
						cell.Value = level.Ante.ToString();
					}
					row.Cells.Add( cell );

					dataGridViewBlinds.Rows.Add( row );
				}
			}
			else
			{
				dataGridViewBlinds.Enabled = false;
			}
		}

		private void UpdatePayouts()
		{
			dataGridViewPayouts.Rows.Clear();
			if ( 0 < dataGridViewStructues.SelectedRows.Count )
			{
				dataGridViewPayouts.Enabled = true;
				UpdatePayoutsRowHeaders();

				DataGridViewRow row = dataGridViewStructues.SelectedRows[ 0 ];
				TournamentStructure structure = (TournamentStructure)row.Tag;
				// Payouts are stored as fractions and shown as percentages.
				foreach ( double payout in structure.Payouts )
				{
					double itemPayout = payout;

					row = new DataGridViewRow();
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					// For example, a stored 0.5 is shown as "50", and 0.3 as "30".
					cell.Value = ( 100.0 * itemPayout ).ToString();
					row.Cells.Add( cell );
					dataGridViewPayouts.Rows.Add( row );
				}
			}
			else
			{
				dataGridViewPayouts.Enabled = false;
			}
		}

		/// <summary>
		/// The saved location serves only as a validity check; only the size is applied, and only
		/// when it is at least 100 by 50.
		/// </summary>
		private void UserDefinedTournamentStructureEditor_Load(object sender, EventArgs e)
		{
			// Restore saved size.
			Point location = SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorLocation;
			Size size = SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorSize;
			if ((location.X >= 0)
				&& (location.Y >= 0)
				&& (size.Width >= 100)
				&& (size.Height >= 50))
			{
				this.Size = size;
			}

			int splitterLocation = SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorSplitterLocation;
			// The divider is restored only between 50 and three quarters of the form's width; a
			// width of 600 allows 50 to 449.
			if (splitterLocation >= 50 && splitterLocation < (3 * this.Size.Width / 4))
			{
				splitContainer.SplitterDistance = splitterLocation;
			}
		}

		/// <summary>
		/// Runs on every close, whether the dialog ends with OK or Cancel, so layout is saved even
		/// when edits are discarded.
		/// </summary>
		private void UserDefinedTournamentStructureEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Save window size & location.
			SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorLocation = new Point(this.Left, this.Top);
			SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorSize = new Size(this.Width, this.Height);

			SitNGoWizard.Properties.Settings.Default.UserDefinedTournamentStuctureEditorSplitterLocation = splitContainer.SplitterDistance;

			SitNGoWizard.Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Numbers headers from 1, so row index 0 reads "Level 1".
		/// </summary>
		private void UpdateBlindsRowHeaders()
		{
			for ( int rowIndex = 0; rowIndex < dataGridViewBlinds.Rows.Count; rowIndex++ )
			{
				string header = string.Format( "Level {0}", rowIndex + 1 );
				dataGridViewBlinds.Rows[ rowIndex ].HeaderCell.Value = header;
			}
		}

		/// <summary>
		/// An empty cell passes, as does zero. Text that is not an integer, or a negative number
		/// such as "-5", cancels the edit so the cell keeps focus. Valid input clears the status
		/// line.
		/// </summary>
		private void dataGridViewBlinds_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			String value = e.FormattedValue.ToString();
			string message = String.Empty;

			if (value.Length > 0)
			{
				int point;
				if (!int.TryParse(value, out point))
				{
					e.Cancel = true;
					message = "Please enter a whole number.";
				}
				else if (point < 0)
				{
					e.Cancel = true;
					message = "Value must be greater than zero.";
				}
			}

			textBoxStatus.Text = message;
		}

		private void dataGridViewBlinds_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			UpdateBlindsRowHeaders();
		}

		private void dataGridViewBlinds_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			UpdateBlindsRowHeaders();
		}

		/// <summary>
		/// Blocks leaving the grid when it has no rows and shows the reason in the status line.
		/// </summary>
		private void dataGridViewBlinds_Validating(object sender, CancelEventArgs e)
		{
			if (0 == dataGridViewBlinds.Rows.Count)
			{
				textBoxStatus.Text = "You must have at least one blind level.";
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs after the grid loses focus and copies its rows into the selected structure's
		/// Levels.
		/// </summary>
		private void dataGridViewBlinds_Validated(object sender, EventArgs e)
		{
			TournamentStructure structure = CurrentTournamentStructure;
			if ( null == structure ) return;

			// The level count runs to the last row whose small blind is a positive integer, so
			// blank rows in between are kept. With small blinds 10, blank, 30, blank, the count is
			// 3.
			int numValidLevels = 0;
			for ( int levelIndex = 0; levelIndex < dataGridViewBlinds.Rows.Count; levelIndex++ )
			{
				int bb;
				object small = dataGridViewBlinds.Rows[levelIndex].Cells[0].Value;
				if ( null != small && int.TryParse( small.ToString(), out bb ) && 0 < bb )
				{
					numValidLevels = levelIndex + 1;
				}
			}

			// The array is replaced only when the count changes; every slot up to the count is
			// then rewritten from the grid.
			if ( structure.Levels.Length != numValidLevels )
			{
				structure.Levels = new TournamentStructure.Level[ numValidLevels ];
			}

			for ( int index = 0; index < numValidLevels; index++ )
			{
				DataGridViewRow row = dataGridViewBlinds.Rows[ index ];
				if ( null != row )
				{
					// Null or DBNull cells become 0; other values go through int.Parse, which
					// depends on the cell validation having let only integers through.
					structure.Levels[ index ].SmallBlind = ( null != row.Cells[ 0 ].Value && !Convert.IsDBNull( row.Cells[ 0 ].Value ) ? int.Parse( row.Cells[ 0 ].Value.ToString() ) : 0 );
					structure.Levels[ index ].BigBlind = ( null != row.Cells[ 1 ].Value && !Convert.IsDBNull( row.Cells[ 1 ].Value ) ? int.Parse( row.Cells[ 1 ].Value.ToString() ) : 0 );
					structure.Levels[ index ].Ante = ( null != row.Cells[ 2 ].Value && !Convert.IsDBNull( row.Cells[ 2 ].Value ) ? int.Parse( row.Cells[ 2 ].Value.ToString() ) : 0 );
				}
			}
		}

		/// <summary>
		/// Gives the first three rows "1st", "2nd" and "3rd"; row index 3 onward uses "{n}th", so
		/// index 3 reads "4th Place".
		/// </summary>
		private void UpdatePayoutsRowHeaders()
		{
			for ( int rowIndex = 0; rowIndex < dataGridViewPayouts.Rows.Count; rowIndex++ )
			{
				string header;
				switch ( rowIndex )
				{
					case 0:
						header = "1st Place";
						break;
					case 1:
						header = "2nd Place";
						break;
					case 2:
						header = "3rd Place";
						break;
					default:
						header = string.Format( "{0}th Place", rowIndex + 1 );
						break;
				}
				dataGridViewPayouts.Rows[ rowIndex ].HeaderCell.Value = header;
			}
		}

		private void dataGridViewPayouts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			UpdatePayoutsRowHeaders();
		}

		private void dataGridViewPayouts_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			UpdatePayoutsRowHeaders();
		}

		/// <summary>
		/// Same rule as the blinds grid: leaving it with no rows is cancelled.
		/// </summary>
		private void dataGridViewPayouts_Validating(object sender, CancelEventArgs e)
		{
			if (0 == dataGridViewPayouts.Rows.Count)
			{
				textBoxStatus.Text = "You must have at least one payout.";
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Copies the payout percentages into the selected structure as fractions.
		/// </summary>
		private void dataGridViewPayouts_Validated(object sender, EventArgs e)
		{
			TournamentStructure structure = CurrentTournamentStructure;
			if ( null == structure ) return;

			// Counted like the blind levels, up to the last row holding a positive number; values
			// of 10, blank, 5 give three payouts.
			int numValidPayouts = 0;
			for ( int index = 0; index < dataGridViewPayouts.Rows.Count; index++ )
			{
				object cellValue = dataGridViewPayouts.Rows[ index ].Cells[ 0 ].Value;

				double payout = 0;
				if ( null != cellValue && double.TryParse( cellValue.ToString(), out payout ) && 0 < payout )
				{
					numValidPayouts = index + 1;
				}
			}

			// Resize the payouts array, if needed.
			if ( structure.Payouts.Length != numValidPayouts )
			{
				structure.Payouts = new double[ numValidPayouts ];
			}

			for ( int index = 0; index < numValidPayouts; index++ )
			{
				object cellValue = dataGridViewPayouts.Rows[ index ].Cells[ 0 ].Value;

				double payout = 0;
				if ( null != cellValue && double.TryParse( cellValue.ToString(), out payout ) && 0 < payout )
				{
					// Percent to fraction: "25" becomes 0.25. Rows inside the count that are blank
					// or not positive are stored as 0.
					structure.Payouts[ index ] = 0.01 * payout;
				}
				else
				{
					structure.Payouts[ index ] = 0;
				}
			}
		}

		/// <summary>
		/// Rejects text that is not a number, values of zero or less, and values over 100.
		/// </summary>
		private void dataGridViewPayouts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			String value = e.FormattedValue.ToString();
			double point = 0;
			string message = String.Empty;

			if ( value == string.Empty )
			{
				// A blank cell is refused only for rows that already hold a payout. With three
				// payouts, clearing row index 1 is refused, while a new row at index 3 may stay
				// blank.
				if ( e.RowIndex < CurrentTournamentStructure.Payouts.Length )
				{
					e.Cancel = true;
					message = "Please enter a percentage.";
				}
			}
			else if (!double.TryParse(value, out point))
			{
				e.Cancel = true;
				message = "Please enter a percentage.";
			}
			else if ( point <= 0 )
			{
				e.Cancel = true;
				message = "Value must be greater than zero.";
			}
			else if ( 100 < point )
			{
				e.Cancel = true;
				message = "Value must be less than or equal to 100.";
			}
			textBoxStatus.Text = message;
		}

		/// <summary>
		/// Opens NewTournamentStructureDialog; on OK the new structure is added to the grid only,
		/// and reaches the manager only through buttonOK_Click.
		/// </summary>
		private void toolStripButtonNew_Click(object sender, EventArgs e)
		{
			NewTournamentStructureDialog dlg = new NewTournamentStructureDialog( m_pokerSiteManager, m_appOptions );
			if ( DialogResult.OK == dlg.ShowDialog() )
			{
				// The duplicate check asks the manager, so it sees the structures the manager held
				// when the dialog opened, not rows added or renamed in this grid.
				TournamentStructure existing = m_pokerSiteManager.GetTournamentStructure( dlg.SiteID, dlg.Description );
				if ( null != existing && existing.ID == dlg.Description )
				{
					MessageBox.Show( this, 
						string.Format( "A tournament structure for {0} named \"{1}\" already exists. Please try again with a different description.",
								dlg.SiteID, dlg.Description ),
						"Error", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error );
					return;
				}

				// Copy the tournament structure with a new ID & SiteID
				TournamentStructure structure = new TournamentStructure( dlg.CopyFrom );

				// Force this structure to be user defined.
				structure.ID = dlg.Description;
				structure.SiteID = dlg.SiteID;
				structure.UserDefined = true;

				AddStructure( structure );
				UpdateDetails();
			}
		}

		private void toolStripButtonDelete_Click(object sender, EventArgs e)
		{
			if ( 0 < dataGridViewStructues.SelectedRows.Count )
			{
				DataGridViewRow row = dataGridViewStructues.SelectedRows[ 0 ];
				// The structure is recorded before its row is removed, because removing the row
				// drops the grid's reference to it.
				m_deletedTournamentStructures.Add( row.Tag );

				// Removing the row changes the selection, and the explicit refresh then re-enables
				// or disables the toolbar and the tabs.
				dataGridViewStructues.Rows.Remove( row );
				UpdateToolBar();
				UpdateDetails();
			}

		}

		/// <summary>
		/// buttonOK carries DialogResult.OK, so the dialog closes after this runs. Blind and payout
		/// edits reach the structures earlier, through the grids' Validated handlers.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Clearing first and then adding every remaining row drops deleted structures from the
			// manager and keeps the grid's order.
			m_pokerSiteManager.ClearUserDefinedTournamentStructures();

			for ( int structIndex = 0; structIndex < dataGridViewStructues.Rows.Count; structIndex++ )
			{
				TournamentStructure structure = (TournamentStructure)dataGridViewStructues.Rows[ structIndex ].Tag;
				m_pokerSiteManager.AddTournamentStructure( structure );
			}

			m_pokerSiteManager.SaveUserDefinedTournamentStructures();
		}

		/// <summary>
		/// SelectionChanged also calls UpdateDetails, so one row change can reload the details
		/// twice.
		/// </summary>
		private void dataGridViewStructues_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			UpdateDetails();
		}
		#endregion

		#region Public Properties - Localized

		/// <summary>
		/// Each LocalizedString property forwards to a control's text; its DefaultValue matches the
		/// text set in InitializeComponent.
		/// </summary>
		[LocalizedString( DefaultValue = "User Defined Tournament Structures" )]
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		[LocalizedString( DefaultValue = "Add Structure" )]
		public string AddStructureLabel
		{
			get { return this.toolStripButtonNew.Text; }
			set { this.toolStripButtonNew.Text = value; }
		}

		[LocalizedString( DefaultValue = "Delete Structure" )]
		public string DeleteStructureLabel
		{
			get { return this.toolStripButtonDelete.Text; }
			set { this.toolStripButtonDelete.Text = value; }
		}

		[LocalizedString( DefaultValue = "Site" )]
		public string SiteColumnHeading
		{
			// Column headings are reached by position, so reordering the grid columns changes
			// which heading these properties set.
			get { return this.dataGridViewStructues.Columns[ 0 ].HeaderText; }
			set { dataGridViewStructues.Columns[ 0 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "Description" )]
		public string DescriptionColumnHeading
		{
			get { return this.dataGridViewStructues.Columns[ 1 ].HeaderText; }
			set { dataGridViewStructues.Columns[ 1 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "General" )]
		public string GeneralTab
		{
			get { return this.tabPageGeneral.Text; }
			set { tabPageGeneral.Text = value; }
		}

		[LocalizedString( DefaultValue = "Blinds" )]
		public string BlindsTab
		{
			get { return this.tabPageBlinds.Text; }
			set { tabPageBlinds.Text = value; }
		}

		[LocalizedString( DefaultValue = "Payouts" )]
		public string PayoutsTab
		{
			get { return this.tabPagePayouts.Text; }
			set { tabPagePayouts.Text = value; }
		}

		[LocalizedString( DefaultValue = "Small Blind" )]
		public string SmallBlindColumnHeading
		{
			get { return this.dataGridViewBlinds.Columns[ 0 ].HeaderText; }
			set { dataGridViewBlinds.Columns[ 0 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "Big Blind" )]
		public string BigBlindColumnHeading
		{
			get { return this.dataGridViewBlinds.Columns[ 1 ].HeaderText; }
			set { dataGridViewBlinds.Columns[ 1 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "Ante" )]
		public string AnteColumnHeading
		{
			get { return this.dataGridViewBlinds.Columns[ 2 ].HeaderText; }
			set { dataGridViewBlinds.Columns[ 2 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "Payout in Percent" )]
		public string PayoutColumnHeading
		{
			get { return this.dataGridViewPayouts.Columns[ 0 ].HeaderText; }
			set { dataGridViewPayouts.Columns[ 0 ].HeaderText = value; }
		}

		[LocalizedString( DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel" )]
		public string TranslateLabel
		{
			// The getter drops as many leading characters as the prefix is long.
			get { return this._translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
			set 
			{ 
				// The link area starts after the prefix and spans the new text, so only the label
				// word is clickable.
				this._translateLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
				this._translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
			}
		}

		[LocalizedString( DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel" )]
		public string OKLabel
		{
			get { return this.buttonOK.Text; }
			set { this.buttonOK.Text = value; }
		}

		[LocalizedString( DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel" )]
		public string CancelLabel
		{
			get { return this.buttonCancel.Text; }
			set { this.buttonCancel.Text = value; }
		}
		#endregion
		#region Translation methods
		private void TranslateLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the string editor for the properties of this form, keyed by its type name.
			SitNGoWizard.UI.LocalizedStringEditor.Show( this, this.GetType().Name );
		}
		#endregion

		#region Help methods
		private void OnHelpButtonClicked( object sender, CancelEventArgs e )
		{
			// Opens the compiled help file at a fixed topic id when the title-bar help button is
			// pressed.
			Help.ShowHelp(this, "SitNGoWizard.chm", HelpNavigator.TopicId, "2600");
		}
		#endregion

		/// <summary>
		/// Copies an edited site or description cell into the selected structure.
		/// </summary>
		private void dataGridViewStructues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			TournamentStructure structure = CurrentTournamentStructure;
			// Header cells (negative indices) are ignored, as are edits made while no structure is
			// selected.
			if ( null == structure || 0 > e.RowIndex || 0 > e.ColumnIndex ) return;

			object value = dataGridViewStructues.Rows[ e.RowIndex ].Cells[ e.ColumnIndex ].Value;
			// A cell cleared to empty leaves the structure's current value unchanged.
			if ( null == value || value.ToString() == string.Empty ) return;

			if ( e.ColumnIndex == 0 ) // SiteID
			{
				// The structure is recorded before its SiteID changes.
				m_deletedTournamentStructures.Add( structure );
				structure.SiteID = value.ToString();
			}
			else if ( e.ColumnIndex == 1 ) // ID (Description)
			{
				// The structure is recorded before its ID changes, as for the site column.
				m_deletedTournamentStructures.Add( structure );
				structure.ID = value.ToString();
			}
		}

		/// <summary>
		/// Keeps the Delete button state and the detail tabs in step with the selected row.
		/// </summary>
		private void dataGridViewStructues_SelectionChanged(object sender, EventArgs e)
		{
			UpdateToolBar();
			UpdateDetails();
		}
	}
}
