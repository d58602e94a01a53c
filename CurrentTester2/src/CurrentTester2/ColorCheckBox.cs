/*
 * A checkbox that paints itself: a 16-pixel square on the left, filled dark slate blue when
 * checked and only outlined when not, with its caption to the right and a dotted frame when it has
 * focus. The constructor turns off the standard box and border, so only this custom drawing shows.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CurrentTester2
{
    class ColorCheckBox : CheckBox
    {
        public ColorCheckBox()
        {
            this.Appearance = Appearance.Button;
            this.FlatStyle = FlatStyle.Flat;  // hides box
            this.TextAlign = ContentAlignment.MiddleRight;
            this.FlatAppearance.BorderSize = 0;
            this.AutoSize = false;
            this.Height = 16;
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The base painting is not called, so clearing first erases whatever was drawn before.
            pevent.Graphics.Clear(this.BackColor);
            const int boxSize = 16, boxPad = 4;
            using (SolidBrush txtBrush = new SolidBrush(this.ForeColor))
                pevent.Graphics.DrawString(this.Text, this.Font, txtBrush, boxSize + 3 * boxPad - 1, boxPad);
            Point boxPoint = new Point(boxPad, boxPad); // same as orig top/bottom pad
            Rectangle boxRect = new Rectangle(boxPoint, new Size(boxSize, boxSize));
            pevent.Graphics.FillRectangle(Brushes.Beige, boxRect);
            if (this.Checked)
                pevent.Graphics.FillRectangle(Brushes.DarkSlateBlue, boxRect);
            else
                pevent.Graphics.DrawRectangle(Pens.DarkSlateBlue, boxRect);
            // set up for "focus" selection
            Rectangle focusRect = this.ClientRectangle;
            if (this.Focused)
            {
                // Shrinking by one pixel keeps the dotted frame's right and bottom edges inside
                // the control.
                focusRect.Inflate(-1, -1);
                Pen focusPen = new Pen(Brushes.Gray);
                focusPen.DashStyle = DashStyle.Dot;
                using (Pen p2 = focusPen)
                    pevent.Graphics.DrawRectangle(p2, focusRect);
            }



        }

    }
}
