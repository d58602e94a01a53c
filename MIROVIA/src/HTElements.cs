/*
 * A family of WinForms Label subclasses that each fix a transparent background, a foreground color
 * and one font from Fonts in the constructor. Headings use HTColor.HTYellow, HTLabelS uses white,
 * and the rest use HTColor.HTGrayText. Every class overrides OnPaint to draw its Text with
 * TextRenderer in the same hard-wired font, vertically centered in the client area, instead of
 * letting Label paint. OnPaint never calls base, so the Font property and TextAlign do not steer
 * the drawn text, and handlers attached to the Paint event are not raised.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace MIROVIA
{
    /// <summary>
    /// Font is still assigned in the constructor because Label measures its AutoSize and preferred
    /// size from the Font property, even though painting reads Fonts.fontHeading_XL directly.
    /// </summary>
    public class HTHeadingXL : Label
    {
        public HTHeadingXL()
        {
            // OnPaint passes ForeColor to DrawText, so reassigning it later does recolor the text,
            // unlike reassigning Font.
            this.ForeColor = HTColor.HTYellow;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontHeading_XL;
        }
        /// <summary>
        /// Text starts at the left edge of ClientRectangle, because no horizontal flag is given and
        /// Left is the zero default; Padding is not applied.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontHeading_XL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// The font is named twice, here and in OnPaint, and both must change together to keep the
    /// measured size and the drawn text in step.
    /// </summary>
    public class HTHeadingXXL : Label
    {
        public HTHeadingXXL()
        {
            this.ForeColor = HTColor.HTYellow;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontHeading_XXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontHeading_XXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// DrawText is called without a background color, so whatever was painted behind the label,
    /// here the transparent BackColor, shows between the glyphs.
    /// </summary>
    public class HTHeadingXXXXXXL : Label
    {
        public HTHeadingXXXXXXL()
        {
            this.ForeColor = HTColor.HTYellow;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontHeading_XXXXXXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontHeading_XXXXXXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// Icon labels draw the characters in Text with an icon font, so the glyph shown depends
    /// entirely on Text and on the character set of Fonts.fontIcon_L.
    /// </summary>
    public class HTIconL : Label
    {
        public HTIconL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_L;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_L, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// Icon labels default to HTColor.HTGrayText rather than the heading color, and the color can
    /// be reassigned after construction.
    /// </summary>
    public class HTIconM : Label
    {
        public HTIconM()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_M;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_M, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// An Image or ImageAlign set on this label is never drawn, because the base Label painting
    /// that handles images is skipped.
    /// </summary>
    public class HTIconS : Label
    {
        public HTIconS()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_S;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_S, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// Setting Font in the designer changes only the measured size, never the glyphs that OnPaint
    /// draws.
    /// </summary>
    public class HTIconXL : Label
    {
        public HTIconXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_XL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_XL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// The constructor and OnPaint have the same shape as every other class here; only the Fonts
    /// member and the color differ.
    /// </summary>
    public class HTIconXXL : Label
    {
        public HTIconXXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_XXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_XXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    public class HTIconXXXL : Label
    {
        public HTIconXXXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_XXXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_XXXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// If AutoSize is off, the label's bounds come from layout alone, and DrawText clips the larger
    /// icon glyph to ClientRectangle.
    /// </summary>
    public class HTIconXXXXL : Label
    {
        public HTIconXXXXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontIcon_XXXXL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontIcon_XXXXL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// The bold labels (L, M, S, XL) share HTColor.HTGrayText with the plain labels, so only the
    /// font tells the two families apart.
    /// </summary>
    public class HTLabelBoldL : Label
    {
        public HTLabelBoldL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabelBold_L;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabelBold_L, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    public class HTLabelBoldM : Label
    {
        public HTLabelBoldM()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabelBold_M;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabelBold_M, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// Because OnPaint redraws completely on every paint, changing Text triggers a repaint that
    /// uses the fixed bold font.
    /// </summary>
    public class HTLabelBoldS : Label
    {
        public HTLabelBoldS()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabelBold_S;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabelBold_S, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    public class HTLabelBoldXL : Label
    {
        public HTLabelBoldXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabelBold_XL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabelBold_XL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// The plain labels use the same drawing pattern as the bold ones.
    /// </summary>
    public class HTLabelL : Label
    {
        public HTLabelL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabel_L;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabel_L, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    public class HTLabelM : Label
    {
        public HTLabelM()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabel_M;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabel_M, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    /// <summary>
    /// Unlike every other label in this group, the small label defaults to Color.White instead of
    /// HTColor.HTGrayText.
    /// </summary>
    public class HTLabelS : Label
    {
        public HTLabelS()
        {
            this.ForeColor = Color.White;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabel_S;
        }
        /// <summary>
        /// DrawText always uses ForeColor, so when Enabled is false the text is not drawn in the
        /// grayed style that base Label painting applies.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabel_S, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
    public class HTLabelXL : Label
    {
        public HTLabelXL()
        {
            this.ForeColor = HTColor.HTGrayText;
            BackColor = System.Drawing.Color.Transparent;
            Font = Fonts.fontLabel_XL;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            // Vertical centering is measured against the full ClientRectangle height, so text in a
            // tall label stays in the middle.
            TextRenderer.DrawText(e.Graphics, Text, Fonts.fontLabel_XL, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
}
