/*
 * Transparent yellow label in the 32-point italic digit font. It paints the text itself with
 * TextRenderer, left aligned and vertically centered in the client rectangle.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MIROVIA
{
  public class HTDigitXXXL : Label
  {
    public HTDigitXXXL()
    {
      ForeColor = HTColor.HTYellow;
      BackColor = Color.Transparent;
      Font = Fonts.fontDigit_XXXL;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      TextRenderer.DrawText(e.Graphics, Text, Fonts.fontDigit_XXXL, this.ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
    }
  }
}
