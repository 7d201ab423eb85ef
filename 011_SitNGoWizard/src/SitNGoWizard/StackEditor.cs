/*
 * Lets the user edit each player's chip stack in a Game through a two-column grid and writes the
 * values back when OK is clicked. The constructor fills the grid from game.Players, with one row
 * per player and a total row after them. It makes the named player's stack cell current and
 * computes the first total. Each finished cell edit recomputes the total. Grid row i+1 always maps
 * to Players[i], so the player list must keep its order and count between construction and OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard {
	public class StackEditor : SitNGoWizard.UI.BaseForm {
		private const int COL_PLAYER = 1;
		private const int COL_STACK = 2;

		private Game _game;
		private string _playerName;

		private int _valueColWidth;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;
		private Syncfusion.Windows.Forms.Grid.GridControl _grid;
		private System.Windows.Forms.LinkLabel _translateLinkLabel;

		[LocalizedString(DefaultValue="Stack Editor")]
		public string Title {
			get { return this.Text; }
			set { this.Text = value; }
		}
		[LocalizedString(DefaultValue="Player")]
		public string PlayerLabel {
			get { return this._grid[0, COL_PLAYER].CellValue.ToString(); }
			set { this._grid[0, COL_PLAYER].CellValue = value; }
		}
		[LocalizedString(DefaultValue="Stack")]
		public string StackLabel {
			get { return this._grid[0, COL_STACK].CellValue.ToString(); }
			set { this._grid[0, COL_STACK].CellValue = value; }
		}
		[LocalizedString(DefaultValue="Total")]
		public string TotalLabel {
			// The total row comes right after the last player row; with 3 players it is row 4.
			get { return this._grid[this._game.Players.Count + 1, COL_PLAYER].CellValue.ToString(); }
			set { this._grid[this._game.Players.Count + 1, COL_PLAYER].CellValue = value; }
		}
		[LocalizedString(DefaultValue="Translate", LinkTo="CommonStrings.TranslateLabel")]
		public string TranslateLabel {
			// The getter strips the shared prefix, and the setter re-adds it.
			get { return this._translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length);  }
			set {
				// The link area starts after the prefix, so only the translated word is clickable.
				this._translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
				this._translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
			}
		}
		[LocalizedString(DefaultValue="OK", LinkTo="CommonStrings.OKLabel")]
		public string OKLabel {
			get { return this._okButton.Text; }
			set { this._okButton.Text = value; }
		}
		[LocalizedString(DefaultValue="Cancel", LinkTo="CommonStrings.CancelLabel")]
		public new string CancelLabel {
			get { return this._cancelButton.Text; }
			set { this._cancelButton.Text = value; }
		}

		public StackEditor(System.Windows.Forms.Form parent, Game game, string playerName)
			: base(parent)
		{
			this._game = game;
			this._playerName = playerName;

			// InitializeGrid needs the controls created here, and UpdateTotal parses the stack
			// cells that InitializeGrid fills.
			this.InitializeComponent();
			this.InitializeGrid();
			this.UpdateTotal();

			this._translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(this.GetType().Name);
		}

		private void InitializeGrid() {
			// Hiding column 0 leaves only the player and stack columns visible.
			this._grid.Cols.Hidden[0] = true;
			this._grid.Rows.HeaderCount = 0;
			this._grid.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
			this._grid.ColCount = 2;
			this._grid.RowCount = 1;

			this._grid.ColStyles[COL_PLAYER].BaseStyle = "Row Header";

			this._grid.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.OnGridQueryColWidth);
			this._grid.CurrentCellEditingComplete += new EventHandler(this.OnCurrentCellEditingComplete);

			Syncfusion.Windows.Forms.Grid.GridModel gridModel = this._grid.Model;
			gridModel.BeginUpdate();

			if(0 < this._grid.RowCount) {
				// Clears any existing rows before the grid is sized for the current players.
				this._grid.Rows.RemoveRange(COL_PLAYER, this._grid.RowCount);
			}

			// One row per player plus the total row; row 0 holds the column captions.
			this._grid.RowCount = this._game.Players.Count + 1;

			this._grid[0, COL_PLAYER].CellValue = "Player";
			this._grid[0, COL_STACK].CellValue = "Stack";

			for(int row = 0; row < this._game.Players.Count; row++) {
				int gridRow = row + 1;
				Player player = (Player)this._game.Players[row];

				this._grid[gridRow, COL_PLAYER].CellValue = player.Name;
				this._grid[gridRow, COL_PLAYER].CellType = "Header";

				this._grid[gridRow, COL_STACK].CellType = "NumericUpDown";
				this._grid[gridRow, COL_STACK].Text = player.Stack.ToString();
				this._grid[gridRow, COL_STACK].HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Right;
				// Each stack spinner is bounded from 0 to 10,000,000.
				this._grid[gridRow, COL_STACK].NumericUpDown = 
					new Syncfusion.Windows.Forms.Grid.GridNumericUpDownCellInfo(0, 10000000, 0, 100, false);

				// Only the player whose name matches becomes the current cell, which BeginEdit
				// below opens for editing.
				if(player.Name == this._playerName) {
					this._grid.CurrentCell.Activate(gridRow, COL_STACK);
				}
			}

			this._grid[this._game.Players.Count + 1, COL_PLAYER].CellType = "Header";
			this._grid[this._game.Players.Count + 1, COL_STACK].CellType = "Header";
			this._grid[this._game.Players.Count + 1, COL_STACK].HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Right;

			// Changes are batched between BeginUpdate and EndUpdate so the grid repaints once at
			// Refresh.
			gridModel.EndUpdate(false);
			gridModel.Refresh();

			this._grid.ColWidths.ResizeToFit(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cols(COL_PLAYER, COL_STACK));
		
			this._grid.CurrentCell.BeginEdit();
		}
		private void UpdateTotal() {
			int total = 0;
			for(int row = 0; row < this._game.Players.Count; row++) {
				// Int32.Parse throws on cell text that is not an integer. For example, stacks
				// 1500, 2000 and 500 put 4000 in the total row.
				total += Int32.Parse(this._grid[row + 1, COL_STACK].CellValue.ToString());
			}
			this._grid[this._game.Players.Count + 1, COL_STACK].CellValue = total;
		}
		private void OnOKButtonClick(object sender, EventArgs e) {
			for(int row = 0; row < this._game.Players.Count; row++) {
				Player player = (Player)this._game.Players[row];
				// Stacks are written back only here; the button's DialogResult closes the form, so
				// Cancel leaves every player unchanged.
				player.Stack = Int32.Parse(this._grid[row + 1, COL_STACK].CellValue.ToString());
			}
		}
		private void OnGridQueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e) {
			// Index 2 is the stack column, which takes the width the player column leaves free.
			// For example, a client width of 247 with a player column of 100 gives 147.
			if(e.Index == 2) {
				int width = this._grid.ClientRectangle.Width - this._grid.Model.ColWidths[COL_PLAYER];
				e.Size = width;
				e.Handled = true;
				// The grid is invalidated only when the width changes, so repeated width queries
				// do not keep forcing repaints.
				if(this._valueColWidth != width) {
					this._valueColWidth = width;
					this._grid.Invalidate();
				}
			}
		}
		private void OnCurrentCellEditingComplete(object sender, EventArgs e) {
			this.UpdateTotal();
		}

		private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			LocalizedStringEditor.Show(this, this.GetType().Name);
		}

		/// <summary>
		/// The grid handles keys itself, so Return and Escape are routed here to the OK and Cancel
		/// buttons.
		/// </summary>
		private void OnGrid_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Return) {
				e.Handled = true;
				this._okButton.PerformClick();
			} else if(e.KeyCode == Keys.Escape) {
				e.Handled = true;
				this._cancelButton.PerformClick();
			}
		}

		protected override void Dispose(bool disposing) {
			// Disposes designer-owned components before the base form.
			if(disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The OK and Cancel buttons carry DialogResults and are set as the
		/// form's Accept and Cancel buttons.
		/// </summary>
		private void InitializeComponent() {
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._grid = new Syncfusion.Windows.Forms.Grid.GridControl();
			this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			this.SuspendLayout();
			// 
			// _okButton
			// 
			this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(106, 280);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 2;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this.OnOKButtonClick);
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(187, 280);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 3;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _grid
			// 
			this._grid.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.SelectAll | Syncfusion.Windows.Forms.Grid.GridCellActivateAction.ClickOnCell;
			this._grid.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
			this._grid.AlphaBlendSelectionColor = System.Drawing.Color.Transparent;
			this._grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._grid.ColCount = 2;
			this._grid.DefaultColWidth = 100;
			this._grid.DefaultRowHeight = 19;
			this._grid.EnterKeyBehavior = Syncfusion.Windows.Forms.Grid.GridDirectionType.None;
			this._grid.ExcelLikeCurrentCell = true;
			this._grid.ExcelLikeSelectionFrame = true;
			this._grid.GridVisualStyles = Syncfusion.Windows.Forms.GridVisualStyles.Office2003;
			this._grid.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this._grid.Location = new System.Drawing.Point(13, 13);
			this._grid.MinResizeColSize = 20;
			this._grid.Name = "_grid";
			this._grid.NumberedColHeaders = false;
			this._grid.NumberedRowHeaders = false;
			this._grid.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeIntoCode;
			this._grid.Size = new System.Drawing.Size(249, 261);
			this._grid.SmartSizeBox = false;
			this._grid.TabIndex = 0;
			this._grid.Text = "gridControl1";
			this._grid.UseRightToLeftCompatibleTextBox = true;
			this._grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGrid_KeyDown);
			// 
			// _translateLinkLabel
			// 
			this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._translateLinkLabel.AutoSize = true;
			this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
			this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._translateLinkLabel.Location = new System.Drawing.Point(12, 285);
			this._translateLinkLabel.Name = "_translateLinkLabel";
			this._translateLinkLabel.Size = new System.Drawing.Size(69, 13);
			this._translateLinkLabel.TabIndex = 1;
			this._translateLinkLabel.TabStop = true;
			this._translateLinkLabel.Text = "      Translate";
			this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
			// 
			// StackEditor
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(274, 315);
			this.Controls.Add(this._translateLinkLabel);
			this.Controls.Add(this._grid);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._okButton);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(250, 300);
			this.Name = "StackEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Stack Editor";
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
