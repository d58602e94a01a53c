/*
 * A borderless TextBox preset with the HTColor textbox background and foreground colors and
 * Fonts.fontLabel_M, whose Paint handler switches the Graphics to antialiased text rendering.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace MIROVIA
{
    public class HTTextBox : TextBox
    {
        public HTTextBox()
        {
            BackColor = HTColor.HTTextboxBg;
            ForeColor = HTColor.HTTextboxFore;
            Font = Fonts.fontLabel_M;
            this.BorderStyle = BorderStyle.None;
            this.Paint += new PaintEventHandler(myPaint);
        }
        private void myPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }
    }
}
