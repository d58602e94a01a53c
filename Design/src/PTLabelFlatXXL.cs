/*
 * Icon label with the shared label colors whose OnPaint skips Label's painting and draws Text in
 * PTFont.fontFlaticonXXL, left-aligned and vertically centered. TextAlign and later Font changes
 * do not affect drawing, and Paint handlers are not raised.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTLabelFlatXXL : Label
    {
        public PTLabelFlatXXL()
        {
            ForeColor = PTColor.LabelNormalFore;
            BackColor = PTColor.LabelNormalBack;
            Font = PTFont.fontFlaticonXXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, PTFont.fontFlaticonXXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }

    }
}
