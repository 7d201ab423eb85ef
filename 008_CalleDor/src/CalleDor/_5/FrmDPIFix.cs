/*
 * This is a base form that turns off framework auto-scaling and, on `Load`, divides each control's
 * font size by the ratio of the screen DPI to 96. `FindAllControls` walks the control tree and
 * collects leaf controls. It also collects `PanelEx` panels whose children are all labels as
 * single items, without descending into them. `ScaleFontsForDpi` rescales each collected control
 * once, and it also rescales a panel's style font. `_originalCtrl` records the controls it has
 * already handled, so later calls skip them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace CalleDor._5
{
    public class FrmDPIFix : Form
    {
        /// <summary>
        /// This holds the controls whose font has already been divided; without it, a second call
        /// would shrink the same font again.
        /// </summary>
        private List<Control> _originalCtrl = new List<Control>();

        private IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmDPIFix()
        {
            components = null;
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Control> FindAllControls(Control container)
        {
            List<Control> list = new List<Control>();
            FindAllControls(container, list);
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindAllControls(Control e, IList<Control> ctrlList)
        {
            // `flag` marks that the current control was collected whole and must not be recursed
            // into. `flag2` stays true only while every child is a `Label`.
            bool flag = default(bool);
            bool flag2 = default(bool);
            foreach (Control control in e.Controls)
            {
                if (control.Controls.Count == 0)
                {
                    ctrlList.Add(control);
                    continue;
                }
                flag = false;
                // A `PanelEx` with no children never reaches this point, because the leaf branch
                // above already added it.
                if (control is PanelEx)
                {
                    flag2 = true;
                    foreach (Control control2 in control.Controls)
                    {
                        if (!(control2 is Label))
                        {
                            flag2 = false;
                            break;
                        }
                    }
                    if (flag2)
                    {
                        ctrlList.Add(control);
                        flag = true;
                    }
                }
                if (!flag)
                {
                    FindAllControls(control, ctrlList);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ScaleFontsForDpi()
        {
            // Here is a worked example: at 120 DPI the divisor is 120/96 = 1.25, so a 10 pt font
            // becomes 8 pt; at 96 DPI, sizes stay unchanged.
            float dpiX = CreateGraphics().DpiX;
            foreach (Control item in FindAllControls(this))
            {
                if (_originalCtrl.Contains(item))
                {
                    continue;
                }
                _originalCtrl.Add(item);
                // The font is kept from before the replacement so that a panel style without its
                // own font falls back to the unshrunk size rather than shrinking twice.
                Font oldFont = item.Font;
                item.Font = new Font(item.Font.FontFamily, item.Font.SizeInPoints / (dpiX / 96f), item.Font.Style);
                if (!(item is PanelEx))
                {
                    continue;
                }
                PanelEx panelEx = item as PanelEx;
                Font font = ((panelEx.Style.Font != null) ? panelEx.Style.Font : oldFont);
                panelEx.Style.Font = new Font(font.FontFamily, font.SizeInPoints / (dpiX / 96f), font.Style);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmDPIFix_Load(object sender, EventArgs e)
        {
            // This runs at `Load`, after derived constructors have built their controls, so those
            // controls are included in the walk.
            ScaleFontsForDpi();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            SuspendLayout();
            base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FrmDPIFix";
            base.Load += new System.EventHandler(FrmDPIFix_Load);
            ResumeLayout(false);
        }
    }
}
