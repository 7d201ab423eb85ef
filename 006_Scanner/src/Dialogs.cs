// Two small dialogs Form1 uses, missing from the repository: the Ongame install-folder prompt and a
// message box that answers with its default button once its timeout passes.
using System;
using System.Drawing;
using System.Windows.Forms;
using OnGame;

namespace Scanner
{
    public class GetInstallPath : Form
    {
        private TextBox tbFolder = new TextBox { Location = new Point(10, 10), Width = 300 };

        public GetInstallPath(OngameSkin skin)
        {
            Text = "Ongame install folder (skin " + (int)skin + ")";
            ClientSize = new Size(320, 75);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 40) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 40) };
            Controls.AddRange(new Control[] { tbFolder, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Folder { get { return tbFolder.Text; } }
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, int timeout)
        {
            DialogResult[] answers = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.OK };
            DialogResult byDefault = answers[Math.Min(defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0, answers.Length - 1)];
            using (Form box = new Form { Text = caption, ClientSize = new Size(420, 130), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
            using (Timer timer = new Timer { Interval = timeout })
            {
                box.Controls.Add(new Label { Text = text, Location = new Point(10, 10), Size = new Size(400, 80) });
                for (int i = 0; i < answers.Length; i++)
                    box.Controls.Add(new Button { Text = answers[i].ToString(), DialogResult = answers[i], Location = new Point(10 + 85 * i, 98) });
                timer.Tick += delegate { box.DialogResult = byDefault; };
                timer.Start();
                return box.ShowDialog();
            }
        }
    }
}
