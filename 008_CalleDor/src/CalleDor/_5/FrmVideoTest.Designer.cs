namespace CalleDor._5
{
    partial class FrmVideoTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vlcPlayer = new VideoPlayer();
            this.btnTest = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // vlcPlayer
            // 
            this.vlcPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlcPlayer.Location = new System.Drawing.Point(0, 0);
            this.vlcPlayer.Name = "vlcPlayer";
            this.vlcPlayer.Size = new System.Drawing.Size(697, 449);
            this.vlcPlayer.TabIndex = 0;
            // 
            // button2
            // 
            this.btnTest.Location = new System.Drawing.Point(0, 12);
            this.btnTest.Name = "button2";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 1;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // VideoTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(697, 449);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.vlcPlayer);
            this.Name = "VideoTest";
            this.Text = "VideoTest";
            this.Load += new System.EventHandler(this.FrmVideoTest_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private VideoPlayer vlcPlayer;
        private System.Windows.Forms.Button btnTest;
    }
}
