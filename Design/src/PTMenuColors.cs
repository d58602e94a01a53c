/*
 * Dark theme for menus and tool strips. PTMenuRenderer is a ToolStripProfessionalRenderer built on
 * the PTMenuColors table, and it is applied by assigning an instance to a ToolStrip's Renderer or
 * to ToolStripManager.Renderer. The table makes bars, drop-downs and image margins flat black,
 * selected menu items a solid blue with white borders, and selected or pressed buttons flat light
 * blues. Several properties return other members of the table instead of literal colors, so
 * changing one value can recolor several parts.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Design
{
    public class PTMenuRenderer : ToolStripProfessionalRenderer
    {
        public PTMenuRenderer() : base(new PTMenuColors())
        {
        }

        /// <summary>
        /// Only arrows on menu items, such as submenu arrows, are forced to white; arrows on other
        /// item types keep the base renderer's color, and the base call still does the drawing.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (e.Item is ToolStripMenuItem)
            {
                e.ArrowColor = Color.White;
            }

            base.OnRenderArrow(e);
        }
    }

    public class  PTMenuColors : ProfessionalColorTable
    {
        /// <summary>
        /// The three highlight colors chain to gradient middles in this table: selected resolves to
        /// 194,224,255, pressed to 153,204,255, and checked to the fully transparent checked
        /// middle. Changing a gradient middle therefore also changes its highlight.
        /// </summary>
        public override Color ButtonSelectedHighlight
        {
            get
            {
                return ButtonSelectedGradientMiddle;
            }
        }

        /// <summary>
        /// Four border properties resolve to ButtonSelectedBorder. This one,
        /// ButtonCheckedHighlightBorder and ButtonPressedBorder read it directly, and
        /// ButtonPressedHighlightBorder reads it through ButtonPressedBorder, so editing
        /// ButtonSelectedBorder recolors all four.
        /// </summary>
        public override Color ButtonSelectedHighlightBorder
        {
            get
            {
                return ButtonSelectedBorder;
            }
        }

        public override Color ButtonPressedHighlight
        {
            get
            {
                return ButtonPressedGradientMiddle;
            }
        }

        public override Color ButtonPressedHighlightBorder
        {
            get
            {
                return ButtonPressedBorder;
            }
        }

        public override Color ButtonCheckedHighlight
        {
            get
            {
                return ButtonCheckedGradientMiddle;
            }
        }

        public override Color ButtonCheckedHighlightBorder
        {
            get
            {
                return ButtonSelectedBorder;
            }
        }

        public override Color ButtonPressedBorder
        {
            get
            {
                return ButtonSelectedBorder;
            }
        }       

        /// <summary>
        /// A named system color, so the border follows the Windows color settings rather than a
        /// fixed value.
        /// </summary>
        public override Color ButtonSelectedBorder
        {
            get
            {
                return Color.FromName("Highlight");
            }
        }

        /// <summary>
        /// Alpha 0 on all three stops means checked buttons get no fill at all.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get
            {
                return Color.FromArgb(0, 0, 0, 0);
            }
        }

        public override Color ButtonCheckedGradientMiddle
        {
            get
            {
                return Color.FromArgb(0, 0, 0, 0);
            }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get
            {
                return Color.FromArgb(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Begin, middle and end share one opaque light blue, so the selected fill is flat; the
        /// pressed stops below use a darker flat blue.
        /// </summary>
        public override Color ButtonSelectedGradientBegin
        {
            get
            {
                return Color.FromArgb(255, 194, 224, 255);
            }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get
            {
                return Color.FromArgb(255, 194, 224, 255);
            }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get
            {
                return Color.FromArgb(255, 194, 224, 255);
            }
        }

        public override Color ButtonPressedGradientBegin
        {
            get
            {
                return Color.FromArgb(255, 153, 204, 255);
            }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get
            {
                return Color.FromArgb(255, 153, 204, 255);
            }
        }

        public override Color ButtonPressedGradientEnd
        {
            get
            {
                return Color.FromArgb(255, 153, 204, 255);
            }
        }
 
        /// <summary>
        /// Background behind check marks in menus, a slightly different blue (196,225,255) from the
        /// selected button fill; selected and pressed checks use the pressed-button blue.
        /// </summary>
        public override Color CheckBackground
        {
            get
            {
                return Color.FromArgb(255, 196, 225, 255);
            }
        }

        public override Color CheckSelectedBackground
        {
            get
            {
                return Color.FromArgb(255, 153, 204, 255);
            }
        }

        public override Color CheckPressedBackground
        {
            get
            {
                return Color.FromArgb(255, 153, 204, 255);
            }
        }

        /// <summary>
        /// Grip dots use a fixed grey, with the system Window color as their light half.
        /// </summary>
        public override Color GripDark
        {
            get
            {
                return Color.FromArgb(255, 184, 184, 184);
            }
        }

        public override Color GripLight
        {
            get
            {
                return Color.FromName("Window");
            }
        }

        /// <summary>
        /// Image margins of drop-down menus are black in both normal and revealed states, matching
        /// the black drop-down background set further down.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ImageMarginRevealedGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ImageMarginRevealedGradientMiddle
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ImageMarginRevealedGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        /// <summary>
        /// The menu strip bar itself is a flat black.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }
     
        /// <summary>
        /// FromArgb with three arguments gives an opaque color; the same blue is also used for both
        /// ends of the selected-item gradient, and item and menu borders are white.
        /// </summary>
        public override Color MenuItemSelected
        {
            get
            {
                return (Color.FromArgb(0, 78, 140));
            }
        }

        public override Color MenuItemBorder
        {
            get
            {
                return Color.White;
            }
        }

        public override Color MenuBorder
        {
            get
            {
                return Color.White;
            }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return Color.FromArgb(0, 78, 140);
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return Color.FromArgb(0, 78, 140);
            }
        }

        /// <summary>
        /// Pressed top-level menu items stay flat black, the same as the bar.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        /// <summary>
        /// Rafting containers blend from the system ButtonFace color to near-white.
        /// </summary>
        public override Color RaftingContainerGradientBegin
        {
            get
            {
                return Color.FromName("ButtonFace");
            }
        }

        public override Color RaftingContainerGradientEnd
        {
            get
            {
                return Color.FromArgb(255, 252, 252, 252);
            }
        }

        /// <summary>
        /// Separator lines pair a mid grey with the system ButtonHighlight color.
        /// </summary>
        public override Color SeparatorDark
        {
            get
            {
                return Color.FromArgb(255, 189, 189, 189);
            }
        }

        public override Color SeparatorLight
        {
            get
            {
                return Color.FromName("ButtonHighlight");
            }
        }

        /// <summary>
        /// The status strip gradient runs from a PTColor value to near-white (252,252,252).
        /// </summary>
        public override Color StatusStripGradientBegin
        {
            get
            {
                return PTColor.zalvozalogoColor;
            }
        }

        public override Color StatusStripGradientEnd
        {
            get
            {
                return Color.FromArgb(255, 252, 252, 252);
            }
        }

        /// <summary>
        /// Light grey border drawn around tool strips.
        /// </summary>
        public override Color ToolStripBorder
        {
            get
            {
                return Color.FromArgb(255, 242, 242, 242);
            }
        }
       
        /// <summary>
        /// The drop-down background and every tool strip, content panel and panel gradient from
        /// here down to the overflow button are flat black.
        /// </summary>
        public override Color ToolStripDropDownBackground
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripContentPanelGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripContentPanelGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        /// <summary>
        /// The overflow button blends from black through light grey (242) to the system
        /// ButtonShadow color.
        /// </summary>
        public override Color OverflowButtonGradientBegin
        {
            get
            {
                return Color.FromName("Black");
            }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get
            {
                return Color.FromArgb(255, 242, 242, 242);
            }
        }

        public override Color OverflowButtonGradientEnd
        {
            get
            {
                return Color.FromName("ButtonShadow");
            }
        }
    }
}
