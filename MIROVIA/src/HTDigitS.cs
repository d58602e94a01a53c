/*
 * Transparent yellow label in the 8-point italic digit font. The text stays on one line and
 * TextAlign is ignored, since VerticalCenter is the only format flag and no word break is
 * requested.
 */
using System.Drawing;

namespace MIROVIA
{
  public class HTDigitS : System.Windows.Forms.Label
  {
    public HTDigitS()
    {
      ForeColor = HTColor.HTYellow;
      BackColor = Color.Transparent;
      Font = Fonts.fontDigit_S;
    }
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      System.Windows.Forms.TextRenderer.DrawText(e.Graphics, Text, Fonts.fontDigit_S, this.ClientRectangle, ForeColor, System.Windows.Forms.TextFormatFlags.VerticalCenter);
    }
  }
}
