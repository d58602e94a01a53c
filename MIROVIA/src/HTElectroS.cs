/*
 * Transparent label in HTGrayText using the 8-point electro font. The text is drawn on one line,
 * vertically centered, and TextAlign has no effect.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MIROVIA
{
  public class HTElectroS : Label
  {
    public HTElectroS()
    {
      ForeColor = HTColor.HTGrayText;
      BackColor = Color.Transparent;
      Font = Fonts.fontElectro_S;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      TextRenderer.DrawText(e.Graphics, Text, Fonts.fontElectro_S, this.ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
    }
  }
}
