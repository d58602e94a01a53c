/*
 * Transparent label in HTGrayText using the 11-point electro font. Each paint reads
 * Fonts.fontElectro_M afresh, so fonts loaded after construction still appear.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MIROVIA
{
  public class HTElectroM : Label
  {
    public HTElectroM()
    {
      ForeColor = HTColor.HTGrayText;
      BackColor = Color.Transparent;
      Font = Fonts.fontElectro_M;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      TextRenderer.DrawText(e.Graphics, Text, Fonts.fontElectro_M, this.ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
    }
  }
}
