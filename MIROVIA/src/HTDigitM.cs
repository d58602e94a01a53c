/*
 * Transparent yellow label in the 11-point italic digit font. OnPaint reads Fonts.fontDigit_M at
 * each paint, so a label built before Fonts.SetFonts still draws with the loaded font.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MIROVIA
{
  public class HTDigitM : Label
  {
    public HTDigitM()
    {
      ForeColor = HTColor.HTYellow;
      BackColor = Color.Transparent;
      Font = Fonts.fontDigit_M;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      TextRenderer.DrawText(e.Graphics, Text, Fonts.fontDigit_M, this.ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
    }
  }
}
