/*
 * Builds this control's layout: a fixed left column of summary, filter and mode panels, a right
 * area with tabs, legend swatches and details, and a read-only record grid below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace ElbeNex
{
  #region UCStep6.
  partial class UCStep6 : UserControl
  {
    #region InitializeComponent.
    /// <summary>
    /// Layout is suspended before any property is set and resumed at the end, so each container
    /// lays out once; the radio buttons have AutoCheck off, so their Click handlers set the checked
    /// state.
    /// </summary>
    private void InitializeComponent()
    {
      #region Create components.
      components = new System.ComponentModel.Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(UCStep6));
      DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
      panelCards = new Panel();
      panelOptions = new Panel();
      buttonAction = new LBButton();
      comboBoxOption = new ComboBox();
      labelOption2 = new Label();
      labelOption1 = new Label();
      splitContainerTop = new SplitContainer();
      expandablePanelSummary = new ExpandablePanel();
      labelValue9 = new Label();
      labelValue8 = new Label();
      labelValue7 = new Label();
      labelValue6 = new Label();
      labelValue5 = new Label();
      labelValue4 = new Label();
      labelValue3 = new Label();
      labelCaption9 = new Label();
      labelCaption8 = new Label();
      labelCaption7 = new Label();
      labelCaption6 = new Label();
      labelValue2 = new Label();
      labelValue1 = new Label();
      labelCaption5 = new Label();
      labelCaption4 = new Label();
      labelCaption3 = new Label();
      labelCaption2 = new Label();
      labelCaption1 = new Label();
      expandablePanelMode = new ExpandablePanel();
      radioButtonMode3 = new RadioButton();
      radioButtonMode2 = new RadioButton();
      radioButtonMode1 = new RadioButton();
      expandablePanelFilter = new ExpandablePanel();
      radioButtonFilter4 = new RadioButton();
      radioButtonFilter1 = new RadioButton();
      radioButtonFilter6 = new RadioButton();
      radioButtonFilter2 = new RadioButton();
      radioButtonFilter5 = new RadioButton();
      radioButtonFilter3 = new RadioButton();
      splitterLeft = new Splitter();
      panelExTab1 = new PanelEx();
      panelExTab2 = new PanelEx();
      panelExTab3 = new PanelEx();
      panelExTab4 = new PanelEx();
      panelExTab5 = new PanelEx();
      panelExTab6 = new PanelEx();
      panelExTab7 = new PanelEx();
      panelExTab8 = new PanelEx();
      panelExTab9 = new PanelEx();
      labelLegend6 = new Label();
      labelLegend5 = new Label();
      labelLegend4 = new Label();
      labelLegend3 = new Label();
      labelLegend2 = new Label();
      labelLegend1 = new Label();
      pictureBoxLegend6 = new PictureBox();
      pictureBoxLegend5 = new PictureBox();
      pictureBoxLegend4 = new PictureBox();
      pictureBoxLegend3 = new PictureBox();
      pictureBoxLegend2 = new PictureBox();
      pictureBoxLegend1 = new PictureBox();
      groupPanelDetails = new GroupPanel();
      panelDetails = new Panel();
      buttonDetails = new LBButton();
      labelDetailValue = new Label();
      labelDetailCaption = new Label();
      labelDetailText = new Label();
      splitContainerMain = new SplitContainer();
      gridRecords = new LBGrid();
      column1 = new DataGridViewTextBoxColumn();
      column2 = new DataGridViewTextBoxColumn();
      column3 = new DataGridViewImageColumn();
      column4 = new DataGridViewTextBoxColumn();
      column5 = new DataGridViewImageColumn();
      column6 = new DataGridViewTextBoxColumn();
      column7 = new DataGridViewImageColumn();
      column8 = new DataGridViewTextBoxColumn();
      column9 = new DataGridViewImageColumn();
      column10 = new DataGridViewTextBoxColumn();
      column11 = new DataGridViewTextBoxColumn();
      column12 = new DataGridViewTextBoxColumn();
      column13 = new DataGridViewTextBoxColumn();
      column14 = new DataGridViewTextBoxColumn();
      column15 = new DataGridViewTextBoxColumn();
      column16 = new DataGridViewTextBoxColumn();
      column17 = new DataGridViewTextBoxColumn();
      column18 = new DataGridViewTextBoxColumn();
      column19 = new DataGridViewTextBoxColumn();
      column20 = new DataGridViewImageColumn();
      column21 = new DataGridViewTextBoxColumn();
      toolTip = new System.Windows.Forms.ToolTip(components);
      #endregion

      #region Suspend layout.
      panelOptions.SuspendLayout();
      splitContainerTop.Panel1.SuspendLayout();
      splitContainerTop.Panel2.SuspendLayout();
      splitContainerTop.SuspendLayout();
      expandablePanelSummary.SuspendLayout();
      expandablePanelMode.SuspendLayout();
      expandablePanelFilter.SuspendLayout();
      ((ISupportInitialize)pictureBoxLegend6).BeginInit();
      ((ISupportInitialize)pictureBoxLegend5).BeginInit();
      ((ISupportInitialize)pictureBoxLegend4).BeginInit();
      ((ISupportInitialize)pictureBoxLegend3).BeginInit();
      ((ISupportInitialize)pictureBoxLegend2).BeginInit();
      ((ISupportInitialize)pictureBoxLegend1).BeginInit();
      groupPanelDetails.SuspendLayout();
      panelDetails.SuspendLayout();
      splitContainerMain.Panel1.SuspendLayout();
      splitContainerMain.Panel2.SuspendLayout();
      splitContainerMain.SuspendLayout();
      ((ISupportInitialize)gridRecords).BeginInit();
      SuspendLayout();
      #endregion

      #region panelCards.
      panelCards.AutoScroll = true;
      panelCards.BackColor = Color.Transparent;
      panelCards.Location = new Point(2, 66);
      panelCards.Name = "齠齠齠셂ꙩ靨齠蹱";
      panelCards.Size = new Size(507, 361);
      panelCards.TabIndex = 0;
      #endregion

      #region panelOptions.
      panelOptions.BackColor = Color.Transparent;
      panelOptions.BorderStyle = BorderStyle.FixedSingle;
      panelOptions.Controls.Add(buttonAction);
      panelOptions.Controls.Add(comboBoxOption);
      panelOptions.Controls.Add(labelOption2);
      panelOptions.Controls.Add(labelOption1);
      panelOptions.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelOptions.Location = new Point(515, 360);
      panelOptions.Name = "";
      panelOptions.Size = new Size(189, 67);
      panelOptions.TabIndex = 15;
      panelOptions.Paint += new PaintEventHandler(panelOptions_Paint);
      #endregion

      #region buttonAction.
      buttonAction.Font = new Font("", 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
      buttonAction.Location = new Point(6, 36);
      buttonAction.Name = "";
      buttonAction.On = false;
      buttonAction.Size = new Size(173, 22);
      buttonAction.TabIndex = 57;
      buttonAction.Text = "";
      buttonAction.UseVisualStyleBackColor = true;
      buttonAction.Click += new EventHandler(buttonAction_Click);
      #endregion

      #region comboBoxOption.
      comboBoxOption.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxOption.FormattingEnabled = true;
      comboBoxOption.Items.AddRange(new object[] { "팼\uDA25롋쉅\uA95A", "", "" });
      comboBoxOption.Location = new Point(79, 7);
      comboBoxOption.Name = "끷꽰쭔걯靸ꡫ덜豿鍴鱧";
      comboBoxOption.Size = new Size(100, 21);
      comboBoxOption.TabIndex = 2;
      comboBoxOption.SelectedIndexChanged += new EventHandler(comboBoxOption_SelectedIndexChanged);
      #endregion

      #region labelOption2.
      labelOption2.AutoSize = true;
      labelOption2.Location = new Point(3, 40);
      labelOption2.Name = "";
      labelOption2.Size = new Size(75, 13);
      labelOption2.TabIndex = 1;
      labelOption2.Text = "";
      #endregion

      #region labelOption1.
      labelOption1.AutoSize = true;
      labelOption1.Location = new Point(3, 10);
      labelOption1.Name = "";
      labelOption1.Size = new Size(70, 13);
      labelOption1.TabIndex = 0;
      labelOption1.Text = "";
      #endregion

      #region splitContainerTop.
      splitContainerTop.Dock = DockStyle.Fill;
      splitContainerTop.FixedPanel = FixedPanel.Panel1;
      splitContainerTop.IsSplitterFixed = true;
      splitContainerTop.Location = new Point(0, 0);
      splitContainerTop.Name = "";
      splitContainerTop.Panel1.Controls.Add(expandablePanelSummary);
      splitContainerTop.Panel1.Controls.Add(expandablePanelMode);
      splitContainerTop.Panel1.Controls.Add(expandablePanelFilter);
      splitContainerTop.Panel1.Controls.Add(splitterLeft);
      splitContainerTop.Panel2.Controls.Add(panelExTab1);
      splitContainerTop.Panel2.Controls.Add(panelExTab2);
      splitContainerTop.Panel2.Controls.Add(panelExTab3);
      splitContainerTop.Panel2.Controls.Add(panelExTab4);
      splitContainerTop.Panel2.Controls.Add(panelExTab5);
      splitContainerTop.Panel2.Controls.Add(panelExTab6);
      splitContainerTop.Panel2.Controls.Add(panelExTab7);
      splitContainerTop.Panel2.Controls.Add(panelExTab8);
      splitContainerTop.Panel2.Controls.Add(panelExTab9);
      splitContainerTop.Panel2.Controls.Add(panelOptions);
      splitContainerTop.Panel2.Controls.Add(labelLegend6);
      splitContainerTop.Panel2.Controls.Add(labelLegend5);
      splitContainerTop.Panel2.Controls.Add(labelLegend4);
      splitContainerTop.Panel2.Controls.Add(labelLegend3);
      splitContainerTop.Panel2.Controls.Add(labelLegend2);
      splitContainerTop.Panel2.Controls.Add(labelLegend1);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend6);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend5);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend4);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend3);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend2);
      splitContainerTop.Panel2.Controls.Add(pictureBoxLegend1);
      splitContainerTop.Panel2.Controls.Add(groupPanelDetails);
      splitContainerTop.Panel2.Controls.Add(panelCards);
      splitContainerTop.Size = new Size(933, 433);
      splitContainerTop.SplitterDistance = 222;
      splitContainerTop.TabIndex = 4;
      #endregion

      #region expandablePanelSummary.
      expandablePanelSummary.CanvasColor = SystemColors.Control;
      expandablePanelSummary.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      expandablePanelSummary.Controls.Add(labelValue9);
      expandablePanelSummary.Controls.Add(labelValue8);
      expandablePanelSummary.Controls.Add(labelValue7);
      expandablePanelSummary.Controls.Add(labelValue6);
      expandablePanelSummary.Controls.Add(labelValue5);
      expandablePanelSummary.Controls.Add(labelValue4);
      expandablePanelSummary.Controls.Add(labelValue3);
      expandablePanelSummary.Controls.Add(labelCaption9);
      expandablePanelSummary.Controls.Add(labelCaption8);
      expandablePanelSummary.Controls.Add(labelCaption7);
      expandablePanelSummary.Controls.Add(labelCaption6);
      expandablePanelSummary.Controls.Add(labelValue2);
      expandablePanelSummary.Controls.Add(labelValue1);
      expandablePanelSummary.Controls.Add(labelCaption5);
      expandablePanelSummary.Controls.Add(labelCaption4);
      expandablePanelSummary.Controls.Add(labelCaption3);
      expandablePanelSummary.Controls.Add(labelCaption2);
      expandablePanelSummary.Controls.Add(labelCaption1);
      expandablePanelSummary.ExpandButtonVisible = false;
      expandablePanelSummary.Location = new Point(6, 5);
      expandablePanelSummary.Name = "";
      expandablePanelSummary.Size = new Size(210, 175);
      expandablePanelSummary.Style.Alignment = StringAlignment.Center;
      expandablePanelSummary.Style.BackColor1.Color = Color.White;
      expandablePanelSummary.Style.BackColor2.Color = Color.Silver;
      expandablePanelSummary.Style.Border = eBorderType.SingleLine;
      expandablePanelSummary.Style.BorderColor.Color = Color.Black;
      expandablePanelSummary.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
      expandablePanelSummary.Style.GradientAngle = 90;
      expandablePanelSummary.TabIndex = 8;
      expandablePanelSummary.TitleStyle.Alignment = StringAlignment.Center;
      expandablePanelSummary.TitleStyle.BackColor1.Color = Color.White;
      expandablePanelSummary.TitleStyle.BackColor2.Color = Color.Silver;
      expandablePanelSummary.TitleStyle.Border = eBorderType.SingleLine;
      expandablePanelSummary.TitleStyle.BorderColor.Color = Color.Black;
      expandablePanelSummary.TitleStyle.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      expandablePanelSummary.TitleStyle.ForeColor.Color = Color.Black;
      expandablePanelSummary.TitleStyle.GradientAngle = 90;
      expandablePanelSummary.TitleText = "";
      #endregion

      #region labelValue9 - labelValue4.
      labelValue9.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue9.Location = new Point(54, 157);
      labelValue9.Name = "";
      labelValue9.Size = new Size(153, 13);
      labelValue9.TabIndex = 19;
      labelValue9.Text = "";
      labelValue9.TextAlign = ContentAlignment.MiddleLeft;
      labelValue8.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue8.Location = new Point(54, 141);
      labelValue8.Name = "";
      labelValue8.Size = new Size(153, 13);
      labelValue8.TabIndex = 18;
      labelValue8.Text = "";
      labelValue8.TextAlign = ContentAlignment.MiddleLeft;
      labelValue7.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue7.Location = new Point(54, 125);
      labelValue7.Name = "";
      labelValue7.Size = new Size(153, 13);
      labelValue7.TabIndex = 17;
      labelValue7.Text = "";
      labelValue7.TextAlign = ContentAlignment.MiddleLeft;
      labelValue6.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue6.Location = new Point(54, 109);
      labelValue6.Name = "";
      labelValue6.Size = new Size(153, 13);
      labelValue6.TabIndex = 16;
      labelValue6.Text = "";
      labelValue6.TextAlign = ContentAlignment.MiddleLeft;
      labelValue5.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue5.Location = new Point(54, 93);
      labelValue5.Name = "";
      labelValue5.Size = new Size(153, 13);
      labelValue5.TabIndex = 15;
      labelValue5.Text = "";
      labelValue5.TextAlign = ContentAlignment.MiddleLeft;
      labelValue4.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue4.Location = new Point(54, 77);
      labelValue4.Name = "";
      labelValue4.Size = new Size(153, 13);
      labelValue4.TabIndex = 14;
      labelValue4.Text = "";
      labelValue4.TextAlign = ContentAlignment.MiddleLeft;
      #endregion

      #region labelValue3.
      labelValue3.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue3.Location = new Point(54, 61);
      labelValue3.Name = "";
      labelValue3.Size = new Size(153, 13);
      labelValue3.TabIndex = 13;
      labelValue3.Text = "콰빁둷굲띸꡷鹡\uE738\uF132멅齠魼ꡫ鹡鍴鹡鵦";
      labelValue3.TextAlign = ContentAlignment.MiddleLeft;
      #endregion

      #region labelCaption9 - labelCaption6.
      labelCaption9.AutoSize = true;
      labelCaption9.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption9.Location = new Point(3, 157);
      labelCaption9.Name = "";
      labelCaption9.Size = new Size(29, 13);
      labelCaption9.TabIndex = 12;
      labelCaption9.Text = "픺镶酶윸";
      labelCaption8.AutoSize = true;
      labelCaption8.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption8.Location = new Point(3, 141);
      labelCaption8.Name = "";
      labelCaption8.Size = new Size(37, 13);
      labelCaption8.TabIndex = 11;
      labelCaption8.Text = "휸靸鉵遷윸";
      labelCaption7.AutoSize = true;
      labelCaption7.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption7.Location = new Point(3, 125);
      labelCaption7.Name = "";
      labelCaption7.Size = new Size(38, 13);
      labelCaption7.TabIndex = 10;
      labelCaption7.Text = "";
      labelCaption6.AutoSize = true;
      labelCaption6.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption6.Location = new Point(3, 109);
      labelCaption6.Name = "";
      labelCaption6.Size = new Size(29, 13);
      labelCaption6.TabIndex = 9;
      labelCaption6.Text = "혹镶酶윸";
      #endregion

      #region labelValue2 - labelValue1.
      labelValue2.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue2.Location = new Point(54, 45);
      labelValue2.Name = "";
      labelValue2.Size = new Size(153, 13);
      labelValue2.TabIndex = 8;
      labelValue2.Text = "";
      labelValue2.TextAlign = ContentAlignment.MiddleLeft;
      labelValue1.Font = new Font("", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelValue1.Location = new Point(54, 29);
      labelValue1.Name = "";
      labelValue1.Size = new Size(153, 13);
      labelValue1.TabIndex = 7;
      labelValue1.Text = "";
      labelValue1.TextAlign = ContentAlignment.MiddleLeft;
      #endregion

      #region labelCaption5 - labelCaption1.
      labelCaption5.AutoSize = true;
      labelCaption5.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption5.Location = new Point(3, 93);
      labelCaption5.Name = "";
      labelCaption5.Size = new Size(37, 13);
      labelCaption5.TabIndex = 6;
      labelCaption5.Text = "";
      labelCaption4.AutoSize = true;
      labelCaption4.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption4.Location = new Point(3, 77);
      labelCaption4.Name = "";
      labelCaption4.Size = new Size(38, 13);
      labelCaption4.TabIndex = 5;
      labelCaption4.Text = "";
      labelCaption3.AutoSize = true;
      labelCaption3.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption3.Location = new Point(3, 61);
      labelCaption3.Name = "";
      labelCaption3.Size = new Size(36, 13);
      labelCaption3.TabIndex = 4;
      labelCaption3.Text = "鑿饦镶酶윸";
      labelCaption2.AutoSize = true;
      labelCaption2.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption2.Location = new Point(3, 45);
      labelCaption2.Name = "";
      labelCaption2.Size = new Size(44, 13);
      labelCaption2.TabIndex = 2;
      labelCaption2.Text = "陹魤靸鉵遷윸";
      labelCaption1.AutoSize = true;
      labelCaption1.Font = new Font("", 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelCaption1.Location = new Point(3, 29);
      labelCaption1.Name = "";
      labelCaption1.Size = new Size(45, 13);
      labelCaption1.TabIndex = 1;
      labelCaption1.Text = "";
      #endregion

      #region expandablePanelMode.
      expandablePanelMode.CanvasColor = SystemColors.Control;
      expandablePanelMode.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      expandablePanelMode.Controls.Add(radioButtonMode3);
      expandablePanelMode.Controls.Add(radioButtonMode2);
      expandablePanelMode.Controls.Add(radioButtonMode1);
      expandablePanelMode.ExpandButtonVisible = false;
      expandablePanelMode.Location = new Point(6, 343);
      expandablePanelMode.Name = "";
      expandablePanelMode.Size = new Size(210, 87);
      expandablePanelMode.Style.Alignment = StringAlignment.Center;
      expandablePanelMode.Style.BackColor1.Color = Color.White;
      expandablePanelMode.Style.BackColor2.Color = Color.Silver;
      expandablePanelMode.Style.Border = eBorderType.SingleLine;
      expandablePanelMode.Style.BorderColor.Color = Color.Black;
      expandablePanelMode.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
      expandablePanelMode.Style.GradientAngle = 90;
      expandablePanelMode.TabIndex = 7;
      expandablePanelMode.TitleStyle.Alignment = StringAlignment.Center;
      expandablePanelMode.TitleStyle.BackColor1.Color = Color.White;
      expandablePanelMode.TitleStyle.BackColor2.Color = Color.Silver;
      expandablePanelMode.TitleStyle.Border = eBorderType.SingleLine;
      expandablePanelMode.TitleStyle.BorderColor.Color = Color.Black;
      expandablePanelMode.TitleStyle.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      expandablePanelMode.TitleStyle.ForeColor.Color = Color.Black;
      expandablePanelMode.TitleStyle.GradientAngle = 90;
      expandablePanelMode.TitleText = "";
      #endregion

      #region radioButtonMode3 - radioButtonMode1.
      radioButtonMode3.AutoCheck = false;
      radioButtonMode3.AutoSize = true;
      radioButtonMode3.Location = new Point(4, 68);
      radioButtonMode3.Name = "";
      radioButtonMode3.Size = new Size(112, 17);
      radioButtonMode3.TabIndex = 17;
      radioButtonMode3.Text = "";
      radioButtonMode3.UseVisualStyleBackColor = true;
      radioButtonMode3.Click += new EventHandler(radioButtonMode_Click);
      radioButtonMode2.AutoCheck = false;
      radioButtonMode2.AutoSize = true;
      radioButtonMode2.Location = new Point(4, 48);
      radioButtonMode2.Name = "";
      radioButtonMode2.Size = new Size(198, 17);
      radioButtonMode2.TabIndex = 16;
      radioButtonMode2.Text = "";
      radioButtonMode2.UseVisualStyleBackColor = true;
      radioButtonMode2.Click += new EventHandler(radioButtonMode_Click);
      radioButtonMode1.AutoCheck = false;
      radioButtonMode1.AutoSize = true;
      radioButtonMode1.Location = new Point(4, 28);
      radioButtonMode1.Name = "";
      radioButtonMode1.Size = new Size(131, 17);
      radioButtonMode1.TabIndex = 15;
      radioButtonMode1.Text = "";
      radioButtonMode1.UseVisualStyleBackColor = true;
      radioButtonMode1.Click += new EventHandler(radioButtonMode_Click);
      #endregion

      #region expandablePanelFilter.
      expandablePanelFilter.CanvasColor = SystemColors.Control;
      expandablePanelFilter.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      expandablePanelFilter.Controls.Add(radioButtonFilter4);
      expandablePanelFilter.Controls.Add(radioButtonFilter1);
      expandablePanelFilter.Controls.Add(radioButtonFilter6);
      expandablePanelFilter.Controls.Add(radioButtonFilter2);
      expandablePanelFilter.Controls.Add(radioButtonFilter5);
      expandablePanelFilter.Controls.Add(radioButtonFilter3);
      expandablePanelFilter.ExpandButtonVisible = false;
      expandablePanelFilter.Location = new Point(6, 186);
      expandablePanelFilter.Name = "";
      expandablePanelFilter.Size = new Size(210, 152);
      expandablePanelFilter.Style.Alignment = StringAlignment.Center;
      expandablePanelFilter.Style.BackColor1.Color = Color.White;
      expandablePanelFilter.Style.BackColor2.Color = Color.Silver;
      expandablePanelFilter.Style.Border = eBorderType.SingleLine;
      expandablePanelFilter.Style.BorderColor.Color = Color.Black;
      expandablePanelFilter.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
      expandablePanelFilter.Style.GradientAngle = 90;
      expandablePanelFilter.TabIndex = 6;
      expandablePanelFilter.TitleStyle.Alignment = StringAlignment.Center;
      expandablePanelFilter.TitleStyle.BackColor1.Color = Color.White;
      expandablePanelFilter.TitleStyle.BackColor2.Color = Color.Silver;
      expandablePanelFilter.TitleStyle.Border = eBorderType.SingleLine;
      expandablePanelFilter.TitleStyle.BorderColor.Color = Color.Black;
      expandablePanelFilter.TitleStyle.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      expandablePanelFilter.TitleStyle.ForeColor.Color = Color.Black;
      expandablePanelFilter.TitleStyle.GradientAngle = 90;
      expandablePanelFilter.TitleText = "";
      #endregion

      #region radioButtonFilter.
      radioButtonFilter4.AutoCheck = false;
      radioButtonFilter4.AutoSize = true;
      radioButtonFilter4.Location = new Point(4, 89);
      radioButtonFilter4.Name = "";
      radioButtonFilter4.Size = new Size(96, 17);
      radioButtonFilter4.TabIndex = 13;
      radioButtonFilter4.Text = "";
      radioButtonFilter4.UseVisualStyleBackColor = true;
      radioButtonFilter4.Click += new EventHandler(radioButtonFilter_Click);
      radioButtonFilter1.AutoCheck = false;
      radioButtonFilter1.AutoSize = true;
      radioButtonFilter1.Location = new Point(4, 32);
      radioButtonFilter1.Name = "";
      radioButtonFilter1.Size = new Size(63, 17);
      radioButtonFilter1.TabIndex = 5;
      radioButtonFilter1.TabStop = true;
      radioButtonFilter1.Text = "";
      radioButtonFilter1.UseVisualStyleBackColor = true;
      radioButtonFilter1.VisibleChanged += new EventHandler(radioButtonFilter1_VisibleChanged);
      radioButtonFilter1.Click += new EventHandler(radioButtonFilter_Click);
      radioButtonFilter6.AutoCheck = false;
      radioButtonFilter6.AutoSize = true;
      radioButtonFilter6.Location = new Point(4, 127);
      radioButtonFilter6.Name = "ꕪ덴쉅쭔챓걯齠鵦팼썄鹡赶";
      radioButtonFilter6.Size = new Size(70, 17);
      radioButtonFilter6.TabIndex = 12;
      radioButtonFilter6.Text = "";
      radioButtonFilter6.UseVisualStyleBackColor = true;
      radioButtonFilter6.Click += new EventHandler(radioButtonFilter_Click);
      radioButtonFilter2.AutoCheck = false;
      radioButtonFilter2.AutoSize = true;
      radioButtonFilter2.Location = new Point(4, 51);
      radioButtonFilter2.Name = "";
      radioButtonFilter2.Size = new Size(76, 17);
      radioButtonFilter2.TabIndex = 6;
      radioButtonFilter2.Text = "";
      radioButtonFilter2.UseVisualStyleBackColor = true;
      radioButtonFilter2.Click += new EventHandler(radioButtonFilter_Click);
      radioButtonFilter5.AutoCheck = false;
      radioButtonFilter5.AutoSize = true;
      radioButtonFilter5.Location = new Point(4, 108);
      radioButtonFilter5.Name = "鵢\uAB6C멝썌팼썄鹡赶";
      radioButtonFilter5.Size = new Size(50, 17);
      radioButtonFilter5.TabIndex = 11;
      radioButtonFilter5.Text = "";
      radioButtonFilter5.UseVisualStyleBackColor = true;
      radioButtonFilter5.Click += new EventHandler(radioButtonFilter_Click);
      radioButtonFilter3.AutoCheck = false;
      radioButtonFilter3.AutoSize = true;
      radioButtonFilter3.Location = new Point(4, 70);
      radioButtonFilter3.Name = "ꥮ띸왉콐큗끳ꍼꅢ\uD83F읈ꉭ酲멍녒";
      radioButtonFilter3.Size = new Size(83, 17);
      radioButtonFilter3.TabIndex = 10;
      radioButtonFilter3.Text = "";
      radioButtonFilter3.UseVisualStyleBackColor = true;
      radioButtonFilter3.Click += new EventHandler(radioButtonFilter_Click);
      #endregion

      #region splitterLeft.
      splitterLeft.BackColor = Color.DarkGray;
      splitterLeft.Dock = DockStyle.Right;
      splitterLeft.Location = new Point(221, 0);
      splitterLeft.Name = "";
      splitterLeft.Size = new Size(1, 433);
      splitterLeft.TabIndex = 0;
      splitterLeft.TabStop = false;
      #endregion

      #region panelExTab1.
      panelExTab1.CanvasColor = SystemColors.Control;
      panelExTab1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab1.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab1.Location = new Point(23, 41);
      panelExTab1.Name = "ꅢꅾꅢ쑋靸顧遳鍴퀳";
      panelExTab1.Size = new Size(53, 26);
      panelExTab1.Style.Alignment = StringAlignment.Center;
      panelExTab1.Style.BackColor1.Color = Color.White;
      panelExTab1.Style.BackColor2.Color = Color.Silver;
      panelExTab1.Style.Border = eBorderType.SingleLine;
      panelExTab1.Style.BorderColor.Color = Color.Black;
      panelExTab1.Style.ForeColor.Color = Color.Black;
      panelExTab1.Style.GradientAngle = 90;
      panelExTab1.TabIndex = 65;
      panelExTab1.Text = "鑿饦镶齠蹱";
      panelExTab1.Click += new EventHandler(panelExTab1_Click);
      #endregion

      #region panelExTab2.
      panelExTab2.CanvasColor = SystemColors.Control;
      panelExTab2.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab2.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab2.Location = new Point(75, 41);
      panelExTab2.Name = "";
      panelExTab2.Size = new Size(53, 26);
      panelExTab2.Style.Alignment = StringAlignment.Center;
      panelExTab2.Style.BackColor1.Color = Color.White;
      panelExTab2.Style.BackColor2.Color = Color.Silver;
      panelExTab2.Style.Border = eBorderType.SingleLine;
      panelExTab2.Style.BorderColor.Color = Color.Black;
      panelExTab2.Style.ForeColor.Color = Color.Black;
      panelExTab2.Style.GradientAngle = 90;
      panelExTab2.TabIndex = 64;
      panelExTab2.Text = "鑿饦镶遷蹱";
      #endregion

      #region panelExTab3.
      panelExTab3.CanvasColor = SystemColors.Control;
      panelExTab3.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab3.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab3.Location = new Point(127, 41);
      panelExTab3.Name = "";
      panelExTab3.Size = new Size(53, 26);
      panelExTab3.Style.Alignment = StringAlignment.Center;
      panelExTab3.Style.BackColor1.Color = Color.White;
      panelExTab3.Style.BackColor2.Color = Color.Silver;
      panelExTab3.Style.Border = eBorderType.SingleLine;
      panelExTab3.Style.BorderColor.Color = Color.Black;
      panelExTab3.Style.ForeColor.Color = Color.Black;
      panelExTab3.Style.GradientAngle = 90;
      panelExTab3.TabIndex = 63;
      panelExTab3.Text = "鉽靨鍴轰";
      #endregion

      #region panelExTab4.
      panelExTab4.CanvasColor = SystemColors.Control;
      panelExTab4.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab4.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab4.Location = new Point(179, 41);
      panelExTab4.Name = "";
      panelExTab4.Size = new Size(53, 26);
      panelExTab4.Style.Alignment = StringAlignment.Center;
      panelExTab4.Style.BackColor1.Color = Color.White;
      panelExTab4.Style.BackColor2.Color = Color.Silver;
      panelExTab4.Style.Border = eBorderType.SingleLine;
      panelExTab4.Style.BorderColor.Color = Color.Black;
      panelExTab4.Style.ForeColor.Color = Color.Black;
      panelExTab4.Style.GradientAngle = 90;
      panelExTab4.TabIndex = 62;
      panelExTab4.Text = "혹镶齠蹱";
      #endregion

      #region panelExTab5.
      panelExTab5.CanvasColor = SystemColors.Control;
      panelExTab5.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab5.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab5.Location = new Point(231, 41);
      panelExTab5.Name = "";
      panelExTab5.Size = new Size(53, 26);
      panelExTab5.Style.Alignment = StringAlignment.Center;
      panelExTab5.Style.BackColor1.Color = Color.White;
      panelExTab5.Style.BackColor2.Color = Color.Silver;
      panelExTab5.Style.Border = eBorderType.SingleLine;
      panelExTab5.Style.BorderColor.Color = Color.Black;
      panelExTab5.Style.ForeColor.Color = Color.Black;
      panelExTab5.Style.GradientAngle = 90;
      panelExTab5.TabIndex = 61;
      panelExTab5.Text = "혹镶遷蹱";
      #endregion

      #region panelExTab6.
      panelExTab6.CanvasColor = SystemColors.Control;
      panelExTab6.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab6.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab6.Location = new Point(283, 41);
      panelExTab6.Name = "";
      panelExTab6.Size = new Size(53, 26);
      panelExTab6.Style.Alignment = StringAlignment.Center;
      panelExTab6.Style.BackColor1.Color = Color.White;
      panelExTab6.Style.BackColor2.Color = Color.Silver;
      panelExTab6.Style.Border = eBorderType.SingleLine;
      panelExTab6.Style.BorderColor.Color = Color.Black;
      panelExTab6.Style.ForeColor.Color = Color.Black;
      panelExTab6.Style.GradientAngle = 90;
      panelExTab6.TabIndex = 60;
      panelExTab6.Text = "퐷鍴轰";
      #endregion

      #region panelExTab7.
      panelExTab7.CanvasColor = SystemColors.Control;
      panelExTab7.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab7.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab7.Location = new Point(335, 41);
      panelExTab7.Name = "";
      panelExTab7.Size = new Size(53, 26);
      panelExTab7.Style.Alignment = StringAlignment.Center;
      panelExTab7.Style.BackColor1.Color = Color.White;
      panelExTab7.Style.BackColor2.Color = Color.Silver;
      panelExTab7.Style.Border = eBorderType.SingleLine;
      panelExTab7.Style.BorderColor.Color = Color.Black;
      panelExTab7.Style.ForeColor.Color = Color.Black;
      panelExTab7.Style.GradientAngle = 90;
      panelExTab7.TabIndex = 59;
      panelExTab7.Text = "픺镶齠蹱";
      #endregion

      #region panelExTab8.
      panelExTab8.CanvasColor = SystemColors.Control;
      panelExTab8.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab8.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab8.Location = new Point(387, 41);
      panelExTab8.Name = "";
      panelExTab8.Size = new Size(53, 26);
      panelExTab8.Style.Alignment = StringAlignment.Center;
      panelExTab8.Style.BackColor1.Color = Color.White;
      panelExTab8.Style.BackColor2.Color = Color.Silver;
      panelExTab8.Style.Border = eBorderType.SingleLine;
      panelExTab8.Style.BorderColor.Color = Color.Black;
      panelExTab8.Style.ForeColor.Color = Color.Black;
      panelExTab8.Style.GradientAngle = 90;
      panelExTab8.TabIndex = 58;
      panelExTab8.Text = "픺镶遷蹱";
      #endregion

      #region panelExTab9.
      panelExTab9.CanvasColor = SystemColors.Control;
      panelExTab9.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
      panelExTab9.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
      panelExTab9.Location = new Point(439, 41);
      panelExTab9.Name = "";
      panelExTab9.Size = new Size(53, 26);
      panelExTab9.Style.Alignment = StringAlignment.Center;
      panelExTab9.Style.BackColor1.Color = Color.White;
      panelExTab9.Style.BackColor2.Color = Color.Silver;
      panelExTab9.Style.Border = eBorderType.SingleLine;
      panelExTab9.Style.BorderColor.Color = Color.Black;
      panelExTab9.Style.ForeColor.Color = Color.Black;
      panelExTab9.Style.GradientAngle = 90;
      panelExTab9.TabIndex = 57;
      panelExTab9.Text = "팴鍴轰";
      #endregion

      #region labelLegend6 - labelLegend1.
      labelLegend6.AutoSize = true;
      labelLegend6.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend6.Location = new Point(590, 7);
      labelLegend6.Name = "";
      labelLegend6.Size = new Size(95, 12);
      labelLegend6.TabIndex = 56;
      labelLegend6.Text = "\uE364둋굖띈﴾땺끳ꭴꅢ깱齠鱣\uED2E\uE728\uE92A뭄险遷赶";
      labelLegend5.AutoSize = true;
      labelLegend5.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend5.Location = new Point(453, 7);
      labelLegend5.Name = "";
      labelLegend5.Size = new Size(95, 12);
      labelLegend5.TabIndex = 55;
      labelLegend5.Text = "";
      labelLegend4.AutoSize = true;
      labelLegend4.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend4.Location = new Point(318, 7);
      labelLegend4.Name = "";
      labelLegend4.Size = new Size(87, 12);
      labelLegend4.TabIndex = 54;
      labelLegend4.Text = "";
      labelLegend3.AutoSize = true;
      labelLegend3.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend3.Location = new Point(185, 7);
      labelLegend3.Name = "";
      labelLegend3.Size = new Size(87, 12);
      labelLegend3.TabIndex = 53;
      labelLegend3.Text = "";
      labelLegend2.AutoSize = true;
      labelLegend2.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend2.Location = new Point(106, 7);
      labelLegend2.Name = "";
      labelLegend2.Size = new Size(36, 12);
      labelLegend2.TabIndex = 52;
      labelLegend2.Text = "\uE728\uE92A뭄险遷赶";
      labelLegend1.AutoSize = true;
      labelLegend1.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelLegend1.Location = new Point(31, 7);
      labelLegend1.Name = "";
      labelLegend1.Size = new Size(36, 12);
      labelLegend1.TabIndex = 51;
      labelLegend1.Text = "";
      #endregion

      #region pictureBoxLegend6 - pictureBoxLegend1.
      pictureBoxLegend6.BackColor = Color.Black;
      pictureBoxLegend6.Location = new Point(561, 5);
      pictureBoxLegend6.Name = "";
      pictureBoxLegend6.Size = new Size(25, 15);
      pictureBoxLegend6.TabIndex = 50;
      pictureBoxLegend6.TabStop = false;
      pictureBoxLegend5.BackColor = Color.Blue;
      pictureBoxLegend5.Location = new Point(422, 5);
      pictureBoxLegend5.Name = "";
      pictureBoxLegend5.Size = new Size(25, 15);
      pictureBoxLegend5.TabIndex = 49;
      pictureBoxLegend5.TabStop = false;
      pictureBoxLegend4.BackColor = Color.FromArgb(213, 50, 50);
      pictureBoxLegend4.Location = new Point(287, 5);
      pictureBoxLegend4.Name = "";
      pictureBoxLegend4.Size = new Size(25, 15);
      pictureBoxLegend4.TabIndex = 48;
      pictureBoxLegend4.TabStop = false;
      pictureBoxLegend3.BackColor = Color.FromArgb(33, 160, 86);
      pictureBoxLegend3.Location = new Point(157, 5);
      pictureBoxLegend3.Name = "";
      pictureBoxLegend3.Size = new Size(25, 15);
      pictureBoxLegend3.TabIndex = 47;
      pictureBoxLegend3.TabStop = false;
      pictureBoxLegend2.BackColor = Color.FromArgb(247, 143, 143);
      pictureBoxLegend2.Location = new Point(78, 5);
      pictureBoxLegend2.Name = "";
      pictureBoxLegend2.Size = new Size(25, 15);
      pictureBoxLegend2.TabIndex = 46;
      pictureBoxLegend2.TabStop = false;
      pictureBoxLegend1.BackColor = Color.FromArgb(170, 215, 189);
      pictureBoxLegend1.Location = new Point(3, 5);
      pictureBoxLegend1.Name = "";
      pictureBoxLegend1.Size = new Size(25, 15);
      pictureBoxLegend1.TabIndex = 45;
      pictureBoxLegend1.TabStop = false;
      #endregion

      #region groupPanelDetails.
      groupPanelDetails.BackColor = Color.Transparent;
      groupPanelDetails.CanvasColor = SystemColors.Control;
      groupPanelDetails.ColorSchemeStyle = eDotNetBarStyle.Office2007;
      groupPanelDetails.Controls.Add(panelDetails);
      groupPanelDetails.Font = new Font("", 8f, FontStyle.Bold);
      groupPanelDetails.Location = new Point(515, 27);
      groupPanelDetails.Name = "";
      groupPanelDetails.Size = new Size(189, 327);
      groupPanelDetails.Style.BackColor = Color.White;
      groupPanelDetails.Style.BackColor2 = Color.FromArgb(245, 246, 248);
      groupPanelDetails.Style.BackColorGradientAngle = 90;
      groupPanelDetails.Style.BackColorGradientType = eGradientType.Radial;
      groupPanelDetails.Style.BorderBottom = eStyleBorderType.Solid;
      groupPanelDetails.Style.BorderBottomWidth = 1;
      groupPanelDetails.Style.BorderColor = Color.Black;
      groupPanelDetails.Style.BorderLeft = eStyleBorderType.Solid;
      groupPanelDetails.Style.BorderLeftWidth = 1;
      groupPanelDetails.Style.BorderRight = eStyleBorderType.Solid;
      groupPanelDetails.Style.BorderRightWidth = 1;
      groupPanelDetails.Style.BorderTop = eStyleBorderType.Solid;
      groupPanelDetails.Style.BorderTopWidth = 1;
      groupPanelDetails.Style.Class = "";
      groupPanelDetails.Style.CornerDiameter = 10;
      groupPanelDetails.Style.CornerType = eCornerType.Rounded;
      groupPanelDetails.Style.TextAlignment = eStyleTextAlignment.Center;
      groupPanelDetails.Style.TextColor = Color.DarkRed;
      groupPanelDetails.Style.TextShadowColor = SystemColors.ActiveBorder;
      groupPanelDetails.Style.TextShadowOffset = new Point(1, 1);
      groupPanelDetails.StyleMouseDown.Class = "";
      groupPanelDetails.StyleMouseOver.Class = "";
      groupPanelDetails.TabIndex = 44;
      groupPanelDetails.Text = "";
      #endregion

      #region panelDetails.
      panelDetails.AutoScroll = true;
      panelDetails.Controls.Add(buttonDetails);
      panelDetails.Controls.Add(labelDetailValue);
      panelDetails.Controls.Add(labelDetailCaption);
      panelDetails.Controls.Add(labelDetailText);
      panelDetails.Dock = DockStyle.Fill;
      panelDetails.Location = new Point(0, 0);
      panelDetails.Name = "";
      panelDetails.Size = new Size(177, 300);
      panelDetails.TabIndex = 45;
      #endregion

      #region buttonDetails.
      buttonDetails.Font = new Font("", 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
      buttonDetails.Location = new Point(10, 42);
      buttonDetails.Name = "";
      buttonDetails.On = false;
      buttonDetails.Size = new Size(135, 22);
      buttonDetails.TabIndex = 58;
      buttonDetails.Text = "";
      buttonDetails.UseVisualStyleBackColor = true;
      buttonDetails.Visible = false;
      buttonDetails.Click += new EventHandler(buttonDetails_Click);
      #endregion

      #region labelDetailValue, labelDetailCaption, labelDetailText.
      labelDetailValue.AutoSize = true;
      labelDetailValue.Font = new Font("", 7f, FontStyle.Bold);
      labelDetailValue.Location = new Point(90, 14);
      labelDetailValue.Name = "";
      labelDetailValue.Size = new Size(75, 12);
      labelDetailValue.TabIndex = 6;
      labelDetailValue.Text = "";
      labelDetailValue.Visible = false;
      labelDetailCaption.AutoSize = true;
      labelDetailCaption.Font = new Font("", 7f, FontStyle.Bold | FontStyle.Underline);
      labelDetailCaption.Location = new Point(4, 14);
      labelDetailCaption.Name = "";
      labelDetailCaption.Size = new Size(76, 12);
      labelDetailCaption.TabIndex = 0;
      labelDetailCaption.Text = "";
      labelDetailCaption.Visible = false;
      labelDetailText.Font = new Font("", 7f, FontStyle.Bold);
      labelDetailText.Location = new Point(3, 16);
      labelDetailText.Name = "";
      labelDetailText.Size = new Size(149, 284);
      labelDetailText.TabIndex = 5;
      #endregion

      #region splitContainerMain.
      splitContainerMain.Dock = DockStyle.Fill;
      splitContainerMain.FixedPanel = FixedPanel.Panel1;
      splitContainerMain.IsSplitterFixed = true;
      splitContainerMain.Location = new Point(0, 0);
      splitContainerMain.Name = "";
      splitContainerMain.Orientation = Orientation.Horizontal;
      splitContainerMain.Panel1.Controls.Add(splitContainerTop);
      splitContainerMain.Panel2.Controls.Add(gridRecords);
      splitContainerMain.Size = new Size(933, 663);
      splitContainerMain.SplitterDistance = 433;
      splitContainerMain.TabIndex = 5;
      #endregion

      #region gridRecords.
      gridRecords.AllowUserToAddRows = false;
      gridRecords.AllowUserToDeleteRows = false;
      gridRecords.AllowUserToResizeColumns = false;
      gridRecords.AllowUserToResizeRows = false;
      gridRecords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      gridRecords.BackgroundColor = SystemColors.ControlLightLight;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      gridRecords.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      gridRecords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      gridRecords.Columns.AddRange(new DataGridViewColumn[]
      {
        column1, column2, column3, column4, column5, column6, column7,
        column8, column9, column10, column11, column12, column13, column14,
        column15, column16, column17, column18, column19, column20, column21
      });
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      gridRecords.DefaultCellStyle = dataGridViewCellStyle2;
      gridRecords.GridColor = Color.FromArgb(208, 215, 229);
      gridRecords.HighlightSelectedColumnHeaders = false;
      gridRecords.Location = new Point(0, 0);
      gridRecords.MultiSelect = false;
      gridRecords.Name = "륺둻텒뙹ꝸ꽰쥚ꙹ驽靸驥镺鱯鹡蹱";
      gridRecords.ReadOnly = true;
      gridRecords.RowHeadersVisible = false;
      dataGridViewCellStyle3.SelectionBackColor = Color.Red;
      gridRecords.RowsDefaultCellStyle = dataGridViewCellStyle3;
      gridRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      gridRecords.Size = new Size(933, 226);
      gridRecords.TabIndex = 43;
      gridRecords.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(gridRecords_CellMouseDoubleClick);
      #endregion

      #region Columns.
      column1.DataPropertyName = "";
      column1.HeaderText = "덜鱯险鱧";
      column1.Name = "쩍鱣鵦鉽顫镪쬴";
      column1.ReadOnly = true;

      column2.DataPropertyName = "\uDE61쉅둏멅쥊ꉥꥪ뉽텒깱鹡걳魼ꉥ饺鍼鱯鑫鍬";
      column2.HeaderText = "";
      column2.Name = "챓鹡齠鑿驥靨퀷촶";
      column2.ReadOnly = true;

      column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      column3.DataPropertyName = "";
      dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle4.NullValue = resources.GetObject("");
      column3.DefaultCellStyle = dataGridViewCellStyle4;
      column3.HeaderText = "";
      column3.Name = "챓鹡齠鑿驥靨퀷찷";
      column3.ReadOnly = true;
      column3.Resizable = DataGridViewTriState.True;
      column3.SortMode = DataGridViewColumnSortMode.Automatic;
      column3.Width = 5;

      column4.DataPropertyName = "";
      column4.HeaderText = "";
      column4.Name = "챓鹡齠鑿驥靨퀷쬴";
      column4.ReadOnly = true;
      column4.Width = 5;

      column5.DataPropertyName = "않鵦顧镶멍鑯";
      dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle5.NullValue = resources.GetObject("");
      column5.DefaultCellStyle = dataGridViewCellStyle5;
      column5.HeaderText = "셎饪鑫酲";
      column5.Name = "챓鹡齠鑿驥靨퀷쨵";
      column5.ReadOnly = true;
      column5.Resizable = DataGridViewTriState.True;
      column5.SortMode = DataGridViewColumnSortMode.Automatic;

      column6.DataPropertyName = "";
      column6.HeaderText = "";
      column6.Name = "챓鹡齠鑿驥靨퀷줺";
      column6.ReadOnly = true;
      column6.Width = 5;

      column7.DataPropertyName = "띘鑿镺靨멍鑯";
      dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle6.NullValue = resources.GetObject("");
      column7.DefaultCellStyle = dataGridViewCellStyle6;
      column7.HeaderText = "덜遳酶鍬";
      column7.Name = "챓鹡齠鑿驥靨퀷젻";
      column7.ReadOnly = true;
      column7.Resizable = DataGridViewTriState.True;
      column7.SortMode = DataGridViewColumnSortMode.Automatic;

      column8.DataPropertyName = "퍼끓녖덌꽐녲멽ꁣ뉽ꍤ퉕깱魤ꑧ鱣魤덜豿鍴鱧";
      column8.HeaderText = "";
      column8.Name = "챓鹡齠鑿驥靨켰턲";
      column8.ReadOnly = true;
      column8.Width = 5;

      column9.DataPropertyName = "";
      dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle7.NullValue = resources.GetObject("");
      column9.DefaultCellStyle = dataGridViewCellStyle7;
      column9.HeaderText = "띘鹡轰鹡轰";
      column9.Name = "챓鹡齠鑿驥靨켰퀳";
      column9.ReadOnly = true;
      column9.Resizable = DataGridViewTriState.True;
      column9.SortMode = DataGridViewColumnSortMode.Automatic;

      column10.DataPropertyName = "흸빁꽐빁꽐꽐녲멽ꁣ뉽ꍤ퉕깱魤ꑧ鱣魤덜豿鍴鱧";
      column10.HeaderText = "";
      column10.Name = "챓鹡齠鑿驥靨켰켰";
      column10.ReadOnly = true;
      column10.Width = 5;

      column11.DataPropertyName = "";
      dataGridViewCellStyle8.Format = "\uE52E휸휨팴턲";
      dataGridViewCellStyle8.NullValue = null;
      column11.DefaultCellStyle = dataGridViewCellStyle8;
      column11.HeaderText = "\uDD26";
      column11.Name = "큗큓ꉽ鹡陹魤鍼깑鑫鍬";
      column11.ReadOnly = true;

      column12.DataPropertyName = "";
      dataGridViewCellStyle9.Format = "휸휨팴턲";
      column12.DefaultCellStyle = dataGridViewCellStyle9;
      column12.HeaderText = "ꍤꅦ蹱";
      column12.Name = "챓鹡齠鑿驥靨켰촶";
      column12.ReadOnly = true;

      column13.DataPropertyName = "";
      dataGridViewCellStyle10.Format = "\uE52E휸휨팴턲";
      column13.DefaultCellStyle = dataGridViewCellStyle10;
      column13.HeaderText = "";
      column13.Name = "챓鹡齠鑿驥靨켰찷";
      column13.ReadOnly = true;

      column14.DataPropertyName = "";
      column14.HeaderText = "땖鑫蹱";
      column14.Name = "챓鹡齠鑿驥靨켰쨵";
      column14.ReadOnly = true;

      column15.DataPropertyName = "";
      column15.HeaderText = "";
      column15.Name = "챓鹡齠鑿驥靨켰줺";
      column15.ReadOnly = true;

      column16.DataPropertyName = "쩍ꙩ鍼鱯鑫鍬";
      column16.HeaderText = "쩍ꙩ鍼鱯鑫鍬";
      column16.Name = "챓鹡齠鑿驥靨츱턲";
      column16.ReadOnly = true;

      column17.DataPropertyName = "";
      column17.HeaderText = "";
      column17.Name = "챓鹡齠鑿驥靨츱퀳";
      column17.ReadOnly = true;

      column18.DataPropertyName = "";
      dataGridViewCellStyle11.Format = "땊켰";
      column18.DefaultCellStyle = dataGridViewCellStyle11;
      column18.HeaderText = "";
      column18.Name = "쩍왉须鉽鱯轰衻";
      column18.ReadOnly = true;

      column19.DataPropertyName = "";
      column19.HeaderText = "둛ꁣ饦靨鹡轰";
      column19.Name = "챓鹡齠鑿驥靨츱켰";
      column19.ReadOnly = true;

      column20.DataPropertyName = "";
      dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.TopLeft;
      dataGridViewCellStyle12.NullValue = resources.GetObject("");
      column20.DefaultCellStyle = dataGridViewCellStyle12;
      column20.HeaderText = "";
      column20.Name = "챓鹡齠鑿驥靨츱츱";
      column20.ReadOnly = true;
      column20.Resizable = DataGridViewTriState.True;
      column20.SortMode = DataGridViewColumnSortMode.Automatic;

      column21.DataPropertyName = "\uE56A띘멅녒챳롋녎꽰뙹Ꝩ쥖끳齠큓ꉽ鹡陹魤鍼깑鑫鍬";
      dataGridViewCellStyle13.Format = "\uE52E휸휨팴턲";
      dataGridViewCellStyle13.NullValue = null;
      column21.DefaultCellStyle = dataGridViewCellStyle13;
      column21.HeaderText = "";
      column21.Name = "챓鹡齠鑿驥靨츱촶";
      column21.ReadOnly = true;
      #endregion

      #region toolTip.
      toolTip.AutomaticDelay = 100;
      #endregion

      #region UCStep6.
      AutoScaleMode = AutoScaleMode.None;
      BackColor = Color.Transparent;
      Controls.Add(splitContainerMain);
      Name = "";
      Size = new Size(933, 663);
      Load += new EventHandler(UCStep6_Load);
      #endregion

      #region Resume layout.
      panelOptions.ResumeLayout(false);
      panelOptions.PerformLayout();
      splitContainerTop.Panel1.ResumeLayout(false);
      splitContainerTop.Panel2.ResumeLayout(false);
      splitContainerTop.Panel2.PerformLayout();
      splitContainerTop.ResumeLayout(false);
      expandablePanelSummary.ResumeLayout(false);
      expandablePanelSummary.PerformLayout();
      expandablePanelMode.ResumeLayout(false);
      expandablePanelMode.PerformLayout();
      expandablePanelFilter.ResumeLayout(false);
      expandablePanelFilter.PerformLayout();
      ((ISupportInitialize)pictureBoxLegend6).EndInit();
      ((ISupportInitialize)pictureBoxLegend5).EndInit();
      ((ISupportInitialize)pictureBoxLegend4).EndInit();
      ((ISupportInitialize)pictureBoxLegend3).EndInit();
      ((ISupportInitialize)pictureBoxLegend2).EndInit();
      ((ISupportInitialize)pictureBoxLegend1).EndInit();
      groupPanelDetails.ResumeLayout(false);
      panelDetails.ResumeLayout(false);
      panelDetails.PerformLayout();
      splitContainerMain.Panel1.ResumeLayout(false);
      splitContainerMain.Panel2.ResumeLayout(false);
      splitContainerMain.ResumeLayout(false);
      ((ISupportInitialize)gridRecords).EndInit();
      ResumeLayout(false);
      #endregion
    }
    #endregion
  }
  #endregion
}
