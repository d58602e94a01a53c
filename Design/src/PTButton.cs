/*
 * Gives a WinForms button the theme's flat look, with PTColor fills, lighter hover and press
 * shades and the small Ubuntu font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Design
{
    /// <summary>
    /// Flat themed button, the base of the PTIconBtn classes.
    /// </summary>
    public class PTButton : Button
    {
        public PTButton()
        {
            BackColor = PTColor.Header;
            ForeColor = PTColor.LabelNormalFore;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = PTColor.Frame;
            FlatAppearance.MouseOverBackColor = PTColor.HeadButtonHover;
            FlatAppearance.MouseDownBackColor = PTColor.HeadButtonClick;
            // Null until PTFont.setFonts has run, so buttons made earlier miss the Ubuntu font.
            Font = PTFont.fontUbuntu;
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }
}
