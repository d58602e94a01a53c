/*
 * Gives tool strips and menus a dark theme with white accents. HTMenuRenderer hands an
 * HTMenuColors table to ToolStripProfessionalRenderer, whose drawing code then reads its gradient,
 * border and background colors from that table. The renderer itself overrides only two steps: the
 * arrow color and the check mark. A strip picks this up when an HTMenuRenderer instance is
 * assigned to its Renderer or to ToolStripManager.Renderer.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MIROVIA
{
    public class HTMenuRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// The color table is supplied once through the base constructor, and the base renderer
        /// queries its properties as it paints.
        /// </summary>
        public HTMenuRenderer()
            : base(new HTMenuColors())
        {
        }
        /// <summary>
        /// Only arrows on ToolStripMenuItem instances are forced to white; arrows on other item
        /// types keep the color they arrive with, and the base method still does the drawing.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (e.Item is ToolStripMenuItem)
            {
                e.ArrowColor = Color.White;
            }
            base.OnRenderArrow(e);
        }
        /// <summary>
        /// Base is not called, so nothing the base method would draw for a checked item appears,
        /// only a white three-point tick inside the item's image area.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle imageRectangle = new Rectangle(e.ImageRectangle.Location, e.ImageRectangle.Size);
            // Shrinks the area by 6 px on the left and right and 8 px on the top and bottom; for
            // example, a 28x32 area at (0,0) becomes 16x16 at (6,8). Inflate works in place, which
            // is why it runs on a local copy.
            imageRectangle.Inflate(-6, -8);


            Pen pn = new Pen(Color.White);
            // The stroke width scales with the box through integer division: a height of 16 gives
            // 16/6 = 2, and any height below 6 gives 0.
            pn.Width = imageRectangle.Height / 6;

            // The tick runs from the left edge at mid-height, down to the bottom a third of the
            // way across, then up to the top-right corner; for the 16x16 box at (6,8) the points
            // are (6,16), (11,24) and (22,8).
            e.Graphics.DrawLines(pn, new Point[]{
                new Point(imageRectangle.Left, imageRectangle.Bottom - imageRectangle.Height / 2),
                new Point(imageRectangle.Left + imageRectangle.Width/3, imageRectangle.Bottom),
                new Point(imageRectangle.Right, imageRectangle.Top)
            });
            pn.Dispose();
        }
    }
    /// <summary>
    /// Most begin, middle and end gradient stops below return the same color, which turns those
    /// gradients into solid fills of HTColor.HTGrayDark or white.
    /// </summary>
    public class HTMenuColors : ProfessionalColorTable
    {
        /// <summary>
        /// The highlight properties forward to other properties of this table instead of holding
        /// colors, so changing a gradient middle or a border also changes its highlight; for
        /// example, ButtonPressedHighlightBorder leads to ButtonPressedBorder, then
        /// ButtonSelectedBorder, then the system Highlight color.
        /// </summary>
        public override Color ButtonSelectedHighlight
        {
            get { return ButtonSelectedGradientMiddle; }
        }
        public override Color ButtonSelectedHighlightBorder
        {
            get { return ButtonSelectedBorder; }
        }
        public override Color ButtonPressedHighlight
        {
            get { return ButtonPressedGradientMiddle; }
        }
        public override Color ButtonPressedHighlightBorder
        {
            get { return ButtonPressedBorder; }
        }
        public override Color ButtonCheckedHighlight
        {
            get { return ButtonCheckedGradientMiddle; }
        }
        /// <summary>
        /// Checked buttons borrow the selected border, so the selected, pressed and checked states
        /// all outline in the same color.
        /// </summary>
        public override Color ButtonCheckedHighlightBorder
        {
            get { return ButtonSelectedBorder; }
        }
        public override Color ButtonPressedBorder
        {
            get { return ButtonSelectedBorder; }
        }
        public override Color ButtonSelectedBorder
        {
            // Color.FromName with a known system color name yields that system color, so this
            // border follows the user's Windows color scheme.
            get { return Color.FromName("Highlight"); }
        }
        public override Color ButtonCheckedGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ButtonCheckedGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ButtonCheckedGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override System.Drawing.Color ButtonSelectedGradientBegin
        {
            get { return Color.White; }
        }
        public override System.Drawing.Color ButtonSelectedGradientMiddle
        {
            get { return Color.White; }
        }
        public override System.Drawing.Color ButtonSelectedGradientEnd
        {
            get { return Color.White; }
        }
        /// <summary>
        /// All three pressed stops return the same fixed opaque ARGB value, so pressed buttons get
        /// a solid fill.
        /// </summary>
        public override System.Drawing.Color ButtonPressedGradientBegin
        {
            get { return Color.FromArgb(255, 153, 204, 255); }
        }
        public override System.Drawing.Color ButtonPressedGradientMiddle
        {
            get { return Color.FromArgb(255, 153, 204, 255); }
        }
        public override System.Drawing.Color ButtonPressedGradientEnd
        {
            get { return Color.FromArgb(255, 153, 204, 255); }
        }
        /// <summary>
        /// The OnRenderItemCheck override above draws its tick without reading any of these three
        /// check background colors.
        /// </summary>
        public override Color CheckBackground
        {
            get { return Color.White;}
        }
        public override Color CheckSelectedBackground
        {
            get { return Color.White; }
        }
        public override Color CheckPressedBackground
        {
            get { return Color.White;}
        }
        public override Color GripDark
        {
            get { return HTColor.HTGrayDark;}
        }
        public override Color GripLight
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginRevealedGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginRevealedGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ImageMarginRevealedGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuStripGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuStripGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemSelected
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemBorder
        {
            get { return Color.White; }
        }
        public override Color MenuBorder
        {
            get { return Color.White; }
        }
        public override Color MenuItemSelectedGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemSelectedGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemPressedGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemPressedGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color MenuItemPressedGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        /// <summary>
        /// Unlike most entries, rafting containers blend from the system ButtonFace color into
        /// HTGrayDark, so they show a real gradient.
        /// </summary>
        public override Color RaftingContainerGradientBegin
        {
            get { return Color.FromName("ButtonFace"); }
        }
        public override Color RaftingContainerGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        /// <summary>
        /// The dark separator line is a fixed opaque gray, and the light line follows the system
        /// ButtonHighlight color.
        /// </summary>
        public override Color SeparatorDark
        {
            get { return Color.FromArgb(255, 189, 189, 189); }
        }
        public override Color SeparatorLight
        {
            get { return Color.FromName("ButtonHighlight"); }
        }
        /// <summary>
        /// Status strips blend from pure red at the start into HTGrayDark at the end.
        /// </summary>
        public override Color StatusStripGradientBegin
        {
            get { return Color.Red; }
        }
        public override Color StatusStripGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripBorder
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripDropDownBackground
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripContentPanelGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripContentPanelGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripPanelGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color ToolStripPanelGradientEnd
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color OverflowButtonGradientBegin
        {
            get { return HTColor.HTGrayDark; }
        }
        public override Color OverflowButtonGradientMiddle
        {
            get { return HTColor.HTGrayDark; }
        }
        /// <summary>
        /// The overflow button's gradient runs from HTGrayDark into the system ButtonShadow color.
        /// </summary>
        public override Color OverflowButtonGradientEnd
        {
            get { return Color.FromName("ButtonShadow"); }
        }
    }
}
