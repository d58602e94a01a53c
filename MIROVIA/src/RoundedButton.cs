/*
 * A Button drawn as a rounded rectangle. On each paint, Button first draws normally; the code then
 * builds a path with 10 px corner arcs, sets it as the control's Region so clicks and drawing are
 * clipped to it, and traces it with a white 1.75 px pen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MIROVIA
{
    public class RoundedButton : Button
    {
        private GraphicsPath GetRoundPath(RectangleF Rect, int radius)
        {
            float r2 = radius / 2f;
            GraphicsPath gp = new GraphicsPath();

            gp.AddArc(Rect.X, Rect.Y, radius, radius, 180, 90);
            // Width and Height serve as the right and bottom coordinates, which holds because
            // OnPaint passes a rectangle at (0,0); with a radius of 10, r2 is 5 and each arc sits
            // in a 10x10 corner box.
            gp.AddLine(Rect.X + r2, Rect.Y, Rect.Width - r2, Rect.Y);
            gp.AddArc(Rect.X + Rect.Width - radius, Rect.Y, radius, radius, 270, 90);
            gp.AddLine(Rect.Width, Rect.Y + r2, Rect.Width, Rect.Height - r2);
            gp.AddArc(Rect.X + Rect.Width - radius, Rect.Y + Rect.Height - radius, radius, radius, 0, 90);
            gp.AddLine(Rect.Width - r2, Rect.Height, Rect.X + r2, Rect.Height);
            gp.AddArc(Rect.X, Rect.Y + Rect.Height - radius, radius, radius, 90, 90);
            gp.AddLine(Rect.X, Rect.Height - r2, Rect.X, Rect.Y + r2);
            gp.CloseFigure();


            return gp;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF Rect = new RectangleF(0, 0, this.Width, this.Height);
            GraphicsPath GraphPath = GetRoundPath(Rect, 10);
            this.Region = new Region(GraphPath);

            using (Pen pen = new Pen(Color.White, 1.75F))
            {
                
                // Inset keeps the stroke inside the path, so the Region just set does not clip it
                // away.
                pen.Alignment = PenAlignment.Inset;
                e.Graphics.DrawPath(pen, GraphPath);
            }
            GraphPath.Dispose();

        }
    }
}
