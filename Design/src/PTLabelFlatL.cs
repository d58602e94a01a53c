/*
 * Icon label with the shared label colors whose OnPaint skips Label's painting and draws Text in
 * PTFont.fontFlaticonL, left-aligned and vertically centered. TextAlign and later Font changes do
 * not affect drawing, and Paint handlers are not raised.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTLabelFlatL : Label
    {
        public PTLabelFlatL()
        {
            ForeColor = PTColor.LabelNormalFore;
            BackColor = PTColor.LabelNormalBack;
            Font = PTFont.fontFlaticonL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, PTFont.fontFlaticonL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }

    }
}
