/*
 * Label with the shared label colors that draws its own text. OnPaint skips Label's painting and
 * draws Text with TextRenderer in PTFont.fontDigimono, left-aligned and vertically centered, so
 * TextAlign and later Font changes do not affect the drawing, and Paint handlers are not raised.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Design
{
    public class PTLabelDigimono : Label
    {
        public PTLabelDigimono()
        {
            ForeColor = PTColor.LabelNormalFore;
            BackColor = PTColor.LabelNormalBack;
            Font = PTFont.fontDigimono;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(
                e.Graphics, 
                Text, 
                PTFont.fontDigimono, 
                ClientRectangle, 
                ForeColor, 
                TextFormatFlags.VerticalCenter
            );
        }

    }
}
