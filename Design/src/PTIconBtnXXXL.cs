/*
 * Icon button at least 30×30 using PTFont.fontFlaticonXXXL. Its paint handler sets anti-aliased
 * text rendering and reassigns that font, so a font set after construction is replaced.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTIconBtnXXXL : PTButton
    {
        public PTIconBtnXXXL()
        {
            Font = PTFont.fontFlaticonXXXL;
            MinimumSize = new Size(30, 30);
            Paint += new PaintEventHandler(myPaint);
        }

        void myPaint(Object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            Font = PTFont.fontFlaticonXXXL;
        }
    }
}
