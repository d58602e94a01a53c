/*
 * Icon button at least 30×30 using PTFont.fontFlaticonXL. Its paint handler sets anti-aliased text
 * rendering and reassigns that font, replacing any font set after construction.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTIconBtnXL : PTButton
    {
        public PTIconBtnXL()
        {
            Font = PTFont.fontFlaticonXL;
            MinimumSize = new Size(30, 30);

            Paint += new PaintEventHandler(myPaint);
        }

        void myPaint(Object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            Font = PTFont.fontFlaticonXL;
        }
    }
}
