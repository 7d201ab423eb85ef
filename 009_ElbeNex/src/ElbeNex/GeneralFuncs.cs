/*
 * Wraps analysis text into lines of about 70 characters, and fits text either into a Label by
 * shrinking its font or into a DotNetBar PanelEx by growing its height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ElbeNex
{
    class GeneralFuncs
    {
        internal static String FormatAnalysisString(String str)
        {
            String[] words = str.Split(' ');

            String text = "";
            String line = "";
            const int maxLength = 70;

            foreach (String word in words)
            {
                // Starts a new line when the word would push the line past 70 characters; e.g. a
                // 65-character line plus a 6-character word gives 71, so that word opens the next
                // line.
                if (line.Length + word.Length > maxLength)
                {
                    text += Environment.NewLine + word;
                    line = word;
                }
                else
                {
                    text += (text.Equals("") ? "": "\uE122") + word;
                    line += (line.Equals("") ? "" : "\uE122") + word;
                }
            }

            return text;
        }

        internal static void ResizeLabel(String str, float size, Label label)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(label.Handle);
            Font newFont = new Font(label.Font.FontFamily, size, label.Font.Style);
            SizeF textSize;
            bool sizeAchieved = false;

            while (!sizeAchieved)
            {
                textSize = g.MeasureString(str, newFont);

                if (label.Width - 10 >= textSize.Width)
                {
                    sizeAchieved = true;
                    break;
                }
                else
                {
                    // Shrinks the font in 0.5-point steps until the text fits the label width less
                    // a 10-pixel margin.
                    size -= 0.5f;
                }

                newFont = new Font(label.Font.FontFamily, size, label.Font.Style);
            }

            // set to font that fits
            label.Font = newFont;
            label.Text = str;
        }

        internal static void ResizeLabel(String str, DevComponents.DotNetBar.PanelEx panel)
        {
            System.Drawing.Graphics g = panel.CreateGraphics();
            Font newFont = panel.Style.Font;
            SizeF textSize;
            bool sizeAchieved = false;

            while (!sizeAchieved)
            {
                // Wraps the text to the panel width less 140 pixels, then grows the panel one
                // pixel per pass until its height holds the wrapped text.
                textSize = g.MeasureString(str, newFont, panel.Width - 140);

                if (panel.Height >= textSize.Height)
                {
                    sizeAchieved = true;
                    break;
                }

                panel.Height += 1;
            }

            panel.Text = str;   
        }
    }
}
