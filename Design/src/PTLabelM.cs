/*
 * Label with the shared normal label colors and PTFont.fontUbuntuM. Its Paint handler switches the
 * Graphics passed to it to anti-aliased text rendering.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTLabelM : Label
    {
        public PTLabelM()
        {
            ForeColor = PTColor.LabelNormalFore;
            BackColor = PTColor.LabelNormalBack;
            Font = PTFont.fontUbuntuM;
            Paint += new PaintEventHandler(myPaint);
        }

        void myPaint(Object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }
    }
}
