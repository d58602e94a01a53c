/*
 * Yellow flat button in the 11-point icon font. Reading the field again on each paint picks up the
 * font once Fonts.SetFonts has built it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA
{
  public class HTBtnIconS : HTBtnYellow
  {
    public HTBtnIconS()
    {
      Font = Fonts.fontIcon_S;
      AutoSize = true;
      Paint += myPaint;
    }

    void myPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      Font = Fonts.fontIcon_S;
    }
  }
}
