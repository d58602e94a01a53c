/*
 * Small icon button for header-style rows, at least 25×25, using PTFont.fontFlaticonS in
 * PTColor.Frame. On every paint it sets anti-aliased text and reassigns that font, replacing any
 * font set elsewhere.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTIconBtnCaption : PTButton
    {
        public PTIconBtnCaption()
        {
            Font      = PTFont.fontFlaticonS;
            ForeColor = PTColor.Frame;
            MinimumSize = new Size(25, 25);
            Paint += new PaintEventHandler(myPaint);
        }

        void myPaint(Object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            Font = PTFont.fontFlaticonS;
        }
    }
}
