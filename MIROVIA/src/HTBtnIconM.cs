/*
 * Yellow flat button in the 16-point icon font. The font is set in the constructor and again in
 * the Paint handler, which runs after HTBtnYellow's handler.
 */
using System.Drawing;
using System.Windows.Forms;


namespace MIROVIA
{
  public class HTBtnIconM : HTBtnYellow
  {
    public HTBtnIconM()
    {
      Font = Fonts.fontIcon_M;
      AutoSize = true;
      Paint += myPaint;
    }
    void myPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      Font = Fonts.fontIcon_M;
    }
  }
}
