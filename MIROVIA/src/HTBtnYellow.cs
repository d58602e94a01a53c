/*
 * Base flat button in the shared yellow palette. Colors come from HTColor, hover and press colors
 * come from FlatAppearance with no border, and derived buttons replace the default electro font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA {
  public class HTBtnYellow : Button {
    public HTBtnYellow() {
      BackColor = HTColor.HTButtonBack;
      ForeColor = HTColor.HTButtonFore;
      FlatAppearance.BorderSize = 0;
      FlatAppearance.MouseOverBackColor = HTColor.HTButtonBackHover;
      FlatAppearance.MouseDownBackColor = HTColor.HTButtonBackClick;
      FlatStyle = FlatStyle.Flat;
      Font = Fonts.fontElectro_M;
      // With AutoSize on, the button grows to fit its text but never shrinks below 80 by 30
      // pixels.
      MinimumSize = new Size(80, 30);
      TextAlign = ContentAlignment.MiddleCenter;
      AutoSize = true;
      // This handler is subscribed in the base constructor, so it fires before any handler a
      // derived constructor adds.
      Paint += myPaint;
    }

    protected override void OnControlAdded(ControlEventArgs e) {
      base.OnControlAdded(e);
      // Runs after the base handler each time a child control is added to the button.
      UseVisualStyleBackColor = false;
    }

    void myPaint(object sender, PaintEventArgs e) {
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
    }
  }
}
