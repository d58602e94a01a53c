// Stand-in for the Spire.PDF library's drawing types (Spire.Pdf.Graphics), with only the members
// that PDF_maker calls. The drawing is done by PDFsharp (MIT).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;

namespace Spire.Pdf.Graphics
{
    /// <summary>
    /// Only centimetres and points exist here; Spire.PDF's PdfGraphicsUnit also has inches,
    /// millimetres, pixels and others.
    /// </summary>
    public enum PdfGraphicsUnit
    {
        Centimeter,
        Point
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public class PdfUnitConvertor
    {
        public float ConvertUnits(float fValue, PdfGraphicsUnit from, PdfGraphicsUnit to)
        {
            return fValue * pointsPer(from) / pointsPer(to);
        }

        private static float pointsPer(PdfGraphicsUnit unit)
        {
            return unit == PdfGraphicsUnit.Centimeter ? 72f / 2.54f : 1f;
        }
    }

    public class PdfMargins
    {
        public float Top { get; set; }
        public float Bottom { get; set; }
        public float Left { get; set; }
        public float Right { get; set; }

        public PdfMargins()
        {
        }

        public PdfMargins(float fAll)
        {
            Top = Bottom = Left = Right = fAll;
        }
    }

    public class PdfSolidBrush
    {
        internal XSolidBrush brush;

        public PdfSolidBrush(Color color)
        {
            this.brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
        }
    }

    public class PdfStringFormat
    {
        internal PdfTextAlignment alignment;

        public PdfStringFormat(PdfTextAlignment pAlignment)
        {
            this.alignment = pAlignment;
        }
    }

    /// <summary>
    /// A TrueType font read from its file; the file's path is its family name for PDFsharp.
    /// </summary>
    public class PdfTrueTypeFont
    {
        internal XFont font;

        public PdfTrueTypeFont(string sPath, float fSize)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FileFontResolver();
            this.font = new XFont(PdfPath.local(sPath), fSize);
        }

        private class FileFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string sFamilyName, bool bIsBold, bool bIsItalic)
            {
                return File.Exists(sFamilyName) ? new FontResolverInfo(sFamilyName) : null;
            }

            public byte[] GetFont(string sFaceName)
            {
                return File.ReadAllBytes(sFaceName);
            }
        }
    }

    public class PdfImage
    {
        internal XImage image;
        private Size size;

        private PdfImage(XImage pImage, Size pSize)
        {
            this.image = pImage;
            this.size = pSize;
        }

        public static PdfImage FromImage(Image img)
        {
            MemoryStream ms = new MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            ms.Position = 0;
            return new PdfImage(XImage.FromStream(ms), img.Size);
        }

        public static PdfImage FromFile(string sPath)
        {
            using (Image img = Image.FromFile(PdfPath.local(sPath)))
            {
                return FromImage(img);
            }
        }

        public int Width { get { return this.size.Width; } }
        public int Height { get { return this.size.Height; } }
        public SizeF PhysicalDimension { get { return this.size; } }
    }

    /// <summary>
    /// A page's drawing surface, in points from the top left corner.
    /// </summary>
    public class PdfCanvas
    {
        private XGraphics gfx;
        private SizeF size;
        private PdfMargins margins;

        internal PdfCanvas(XGraphics pGfx, SizeF pSize, PdfMargins pMargins)
        {
            this.gfx = pGfx;
            this.size = pSize;
            this.margins = pMargins;
        }

        public SizeF Size { get { return this.size; } }

        public SizeF ClientSize
        {
            get { return new SizeF(this.size.Width - margins.Left - margins.Right, this.size.Height - margins.Top - margins.Bottom); }
        }

        /// <summary>
        /// Text aligned inside the rectangle; it breaks at its newlines and wraps at the width.
        /// </summary>
        public void DrawString(string sText, PdfTrueTypeFont font, PdfSolidBrush brush, RectangleF rect, PdfStringFormat format)
        {
            XTextFormatter tf = new XTextFormatter(this.gfx);
            XParagraphAlignment[] xaAlign = { XParagraphAlignment.Left, XParagraphAlignment.Center, XParagraphAlignment.Right, XParagraphAlignment.Justify };
            tf.Alignment = xaAlign[(int)format.alignment];
            tf.DrawString(sText ?? "", font.font, brush.brush, new XRect(rect.X, rect.Y, rect.Width, rect.Height), XStringFormats.TopLeft);
        }

        public void DrawRectangle(PdfSolidBrush brush, float x, float y, float width, float height)
        {
            this.gfx.DrawRectangle(brush.brush, x, y, width, height);
        }

        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            this.gfx.DrawImage(image.image, x, y, width, height);
        }

        internal void Dispose()
        {
            this.gfx.Dispose();
        }
    }

    internal static class PdfPath
    {
        /// <summary>
        /// The code joins paths with backslashes; on Unix they are folder separators.
        /// </summary>
        internal static string local(string sPath)
        {
            return Path.DirectorySeparatorChar == '/' ? sPath.Replace('\\', '/') : sPath;
        }
    }
}
