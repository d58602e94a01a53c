/*
 * Yellow flat button in the 40-point icon font. Like the other icon buttons, it reassigns Font on
 * each paint to pick up fonts loaded after construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA
{
  public class HTBtnIconXXL : HTBtnYellow
  {
    public HTBtnIconXXL()
    {
      Font = Fonts.fontIcon_XXL;
      AutoSize = true;
      Paint += myPaint;
    }

    void myPaint(object sender, PaintEventArgs e)
    {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
      Font = Fonts.fontIcon_XXL;
    }
  }
}
