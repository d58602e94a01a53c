/*
 * Yellow flat button in the 60-point icon font, the largest of the icon buttons. Its Paint handler
 * sets that font again on each paint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA
{
  public class HTBtnIconXXXL : HTBtnYellow
  {
    public HTBtnIconXXXL()
    {
      Font = Fonts.fontIcon_XXXL;
      AutoSize = true;
      Paint += myPaint;
    }

    void myPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      Font = Fonts.fontIcon_XXXL;
    }
  }
}
