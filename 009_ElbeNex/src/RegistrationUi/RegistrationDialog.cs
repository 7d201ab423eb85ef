using System;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using ElbeNex.Mainf;
using Registration;

namespace RegistrationUi
{
    internal class RegistrationDialog : Form
    {
        private int _mode;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox sendToSupportCheckBox;
        private System.Windows.Forms.CheckBox sendCopyCheckBox;
        private System.Windows.Forms.Button sendButton;
        private System.Windows.Forms.Button cancelButton;
        private System.ComponentModel.BackgroundWorker uploadWorker;
        private System.Windows.Forms.PictureBox loaderPictureBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Timer timer;
        

        internal RegistrationDialog(int type)
        {
            _mode = type;
            InitializeComponent();
        }

        private string UploadImage(System.Drawing.Image image, string serial, string mail, string encodedSerial)
        {
            try
            {
                var webClient = new WebClient();
                var postSiteURL = "http://www.uploads.example/scripts/upload2.php?file=" + 
                    (RegistrationState.Registered ? "true&m=" + serial 
                    + "&mm=" + mail + "&s=" + encodedSerial : "");
                var fileLocation = System.Windows.Forms.Application.UserAppDataPath + "\\" + @"temp.JPG";
                
                image.Save(fileLocation, ImageFormat.Jpeg);
                byte[] response = webClient.UploadFile(postSiteURL, fileLocation);
                try { File.Delete(System.Windows.Forms.Application.UserAppDataPath + "\\" + @"temp.JPG"); } catch (Exception) { }
                return System.Text.Encoding.ASCII.GetString(response);
            }
            catch (Exception exception)
            {
                ErrorHandling.ErrorLogger.pHcpIrN2ko(exception, "Try again and make sure you are connected.");
            }
            try { File.Delete(System.Windows.Forms.Application.UserAppDataPath + "\\" + @"temp.JPG"); } catch (Exception) { }
            return null;
        }

        internal static void ShowForMode(int arg)
        {
            var f = new RegistrationDialog(arg);

            if (arg == 2 || RegistrationState.Registered)
            {
                f.PrepareOptions();
                f.ShowDialog();
            }
            else
            {
                f.ShowSendingState();
                f.Show();
                f.StartLookup();
            }
        }
        private void PrepareOptions()
        {

            if (_mode == 2 && RegistrationState.Registered)
            {
                sendCopyCheckBox.Text = "(Send a copy of the email to " + lUYmaxm9Cd.GetRegisteredMail() + ")";
            }
            else if (_mode == 2)
            {
                Height = 97;
                sendCopyCheckBox.Hide();
            }
            else if ((_mode == 3 || _mode == 4 || _mode == 5) && RegistrationState.Registered)
            {
                sendCopyCheckBox.Text = "(Send a copy of the files to " + lUYmaxm9Cd.GetRegisteredMail() + ")";
                sendCopyCheckBox.Location = sendToSupportCheckBox.Location;
                sendToSupportCheckBox.Hide();
                Height = 97;
            }
        }
        private void ShowSendingState()
        {
            sendCopyCheckBox.Hide();
            sendToSupportCheckBox.Hide();
            sendButton.Hide();
            cancelButton.Hide();
            Height = 97;
            statusLabel.Show();
            loaderPictureBox.Show();
            Application.DoEvents();
        }

        private void sendButton_Click(object o, EventArgs sender)
        {
            StartLookup();
        }

        internal void StartLookup()
        {
            ShowSendingState();
            uploadWorker.RunWorkerAsync();
        }

        private void uploadWorker_DoWork(object o, System.ComponentModel.DoWorkEventArgs args)
        {

            bool sendCopy = sendCopyCheckBox.Checked;
            bool sendToSupport = sendToSupportCheckBox.Checked;

            string serial = null;
            string mail = null;

            if (RegistrationState.Registered)
            {
                serial = lUYmaxm9Cd.GetRegisteredSerial();
                mail = lUYmaxm9Cd.GetRegisteredMail();
            }


            System.Drawing.Image image = null;
            if (_mode == 2)
            {
                image = Imaging2.Catalog.V9EG0RTy7.mp0xbsuCQ(sendToSupport, sendCopy);
            }
            else if (_mode == 3)
                image = StatsViewer.StatsPanel.Instance.vRY3GbTUfh(sendCopy);
            else if (_mode == 4)
                image = lUYmaxm9Cd.rRnmpDiLr1.Mhowld3Is2(sendCopy);
            else if (_mode == 5)
                image = lUYmaxm9Cd.MiHmFgAhnB.QtBtYIQmUa(sendCopy);


            string clipboardString = Encoding2.TextEncoder.IA0hYe8aVZ(serial);

            args.Result = UploadImage(image, serial, mail, clipboardString);
        }

        private void uploadWorker_RunWorkerCompleted(object o, System.ComponentModel.RunWorkerCompletedEventArgs s)
        {
            string result = s.Error == null ? (string)s.Result : null;
            bool success = false;
            bool contactUs = false;
            if (result != null && result.ToLower().Contains("success"))
            {
                result = result.ToLower().Replace("success", "");

                string text = "Code: " + result;

                text = "You have received a $5 rake rebate. Use the below code when accessing screennames or turning on your free month. Just paste each code in the required fields:\r\n" + text + "\r\n";

                text += "(If the textbox is empty, just right click and paste)";
                Clipboard.SetText(text);
                success = true;
            }
            else if (result != null && result.ToLower().Contains("contact us"))
            {
                contactUs = true;
            }
            Hide();
            if (success)
            {
                Dialogs.HelpDialog dialog = new Dialogs.HelpDialog();
                dialog.ShowDialog();
            }
            else if (contactUs)
                MessageBox.Show("Something has gone wrong! Please write an email to support@vendor.example!",
                  "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show("There was a technical error (please send an email to support@vendor.example with your Total Points and your Hands by Round)",
                    "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
            this.sendToSupportCheckBox = new System.Windows.Forms.CheckBox();
            this.sendCopyCheckBox = new System.Windows.Forms.CheckBox();
            this.sendButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.uploadWorker = new System.ComponentModel.BackgroundWorker();
            statusLabel = new System.Windows.Forms.Label();
            loaderPictureBox = new System.Windows.Forms.PictureBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.loaderPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // sendToSupportCheckBox
            // 
            this.sendToSupportCheckBox.AutoSize = true;
            this.sendToSupportCheckBox.Location = new System.Drawing.Point(14, 12);
            this.sendToSupportCheckBox.Name = "sendToSupportCheckBox";
            this.sendToSupportCheckBox.Size = new System.Drawing.Size(151, 17);
            this.sendToSupportCheckBox.TabIndex = 0;
            this.sendToSupportCheckBox.Text = "Send to support@vendor.example";
            this.sendToSupportCheckBox.UseVisualStyleBackColor = true;
            // 
            // sendCopyCheckBox
            // 
            this.sendCopyCheckBox.AutoSize = true;
            this.sendCopyCheckBox.Location = new System.Drawing.Point(14, 35);
            this.sendCopyCheckBox.Name = "sendCopyCheckBox";
            this.sendCopyCheckBox.Size = new System.Drawing.Size(103, 17);
            this.sendCopyCheckBox.TabIndex = 1;
            this.sendCopyCheckBox.Text = "Send a copy to...";
            this.sendCopyCheckBox.UseVisualStyleBackColor = true;
            // 
            // sendButton
            // 
            this.sendButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.sendButton.Location = new System.Drawing.Point(46, 69);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(75, 23);
            this.sendButton.TabIndex = 2;
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(139, 69);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // uploadWorker
            // 
            this.uploadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.uploadWorker_DoWork);
            this.uploadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.uploadWorker_RunWorkerCompleted);
            // 
            // statusLabel
            // 
            statusLabel.AutoSize = true;
            statusLabel.Location = new System.Drawing.Point(87, 47);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new System.Drawing.Size(91, 13);
            statusLabel.TabIndex = 5;
            statusLabel.Text = "Sending image...";
            statusLabel.Visible = false;
            // 
            // loaderPictureBox
            // 
            loaderPictureBox.Image = global::ElbeNex.Properties.Resources.loader;
            loaderPictureBox.Location = new System.Drawing.Point(68, 26);
            loaderPictureBox.Name = "loaderPictureBox";
            loaderPictureBox.Size = new System.Drawing.Size(128, 15);
            loaderPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            loaderPictureBox.TabIndex = 4;
            loaderPictureBox.TabStop = false;
            loaderPictureBox.Visible = false;
            // 
            // Form13
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(258, 99);
            this.Controls.Add(statusLabel);
            this.Controls.Add(loaderPictureBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.sendCopyCheckBox);
            this.Controls.Add(this.sendToSupportCheckBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form13";
            this.StartPosition = FormStartPosition.CenterScreen;
            
            this.Text = "Sending";
            ((System.ComponentModel.ISupportInitialize)(this.loaderPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
