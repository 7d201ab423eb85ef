using System.IO;
using System.Windows.Forms;

namespace ResultViews
{
    /// <summary>Shows one hand: the hand file's text when given a file, else the text and its detail.</summary>
    internal class ResultPanel : UserControl
    {
        internal TextBox HandText = new TextBox();

        public ResultPanel()
        {
            HandText.Multiline = true;
            HandText.ReadOnly = true;
            HandText.ScrollBars = ScrollBars.Both;
            HandText.Dock = DockStyle.Fill;
            Controls.Add(HandText);
        }

        internal void ShowHand(string text, string detail, bool isFile)
        {
            string path = text == null ? null : text.Replace('\\', Path.DirectorySeparatorChar);
            HandText.Text = (isFile && File.Exists(path)) ? File.ReadAllText(path) : text + (detail == null ? "" : "\r\n" + detail);
        }

        internal void ClearHand()
        {
            HandText.Text = "";
        }
    }
}
