/*
 * Yellow flat button in the 11-point electro font. Its own Paint handler sets the font again on
 * every paint, so a button built before Fonts.SetFonts still picks up the loaded font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA
{
  public class HTBtnElectroM : HTBtnYellow
  {
    public HTBtnElectroM()
    {
      Font = Fonts.fontElectro_M;
      AutoSize = true;
      Paint += myPaint;
    }

    void myPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      Font = Fonts.fontElectro_M;
    }
  }
}
