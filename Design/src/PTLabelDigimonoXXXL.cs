/*
 * Label with the shared label colors whose OnPaint skips Label's painting and draws Text in
 * PTFont.fontDigimonoXXXL, left-aligned and vertically centered. TextAlign and later Font changes
 * do not affect drawing, and Paint handlers are not raised.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTLabelDigimonoXXXL : Label
    {
        public PTLabelDigimonoXXXL()
        {
            ForeColor = PTColor.LabelNormalFore;
            BackColor = PTColor.LabelNormalBack;
            Font = PTFont.fontDigimonoXXXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, PTFont.fontDigimonoXXXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }

    }
}
