// Stand-in for the Spire.PDF library's document types (Spire.Pdf), with only the members that
// PDF_maker calls. PDFsharp (MIT) writes the file; printing hands the rendering of the loaded
// file's pages to poppler's pdftoppm.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using PdfSharp.Drawing;
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    public static class PdfPageSize
    {
        public static readonly SizeF A4 = new SizeF(595f, 842f);
    }

    public class PdfDocumentInformation
    {
        public string Author { get; set; }
        public string Title { get; set; }
        public string Producer { get; set; }
        public string Keywords { get; set; }
    }

    public class PdfPageBase
    {
        public SizeF Size { get; private set; }
        public PdfCanvas Canvas { get; private set; }

        internal PdfPageBase(SizeF pSize, PdfCanvas pCanvas)
        {
            Size = pSize;
            Canvas = pCanvas;
        }
    }

    public class PdfPageCollection
    {
        private PdfSharp.Pdf.PdfDocument document;
        internal List<PdfPageBase> pages = new List<PdfPageBase>();

        internal PdfPageCollection(PdfSharp.Pdf.PdfDocument pDocument)
        {
            this.document = pDocument;
        }

        public int Count { get { return this.pages.Count; } }

        public PdfPageBase Add(SizeF size, PdfMargins margins)
        {
            PdfSharp.Pdf.PdfPage page = this.document.AddPage();
            page.Width = XUnit.FromPoint(size.Width);
            page.Height = XUnit.FromPoint(size.Height);
            PdfPageBase pageBase = new PdfPageBase(size, new PdfCanvas(XGraphics.FromPdfPage(page), size, margins));
            this.pages.Add(pageBase);
            return pageBase;
        }
    }

    public class PdfDocument
    {
        private PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
        private string sLoadedPath;
        private List<string> lPageImages = new List<string>();
        private PrintDocument printDocument;

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this.document);
            DocumentInformation = new PdfDocumentInformation();
        }

        public PdfPageCollection Pages { get; private set; }
        public PdfDocumentInformation DocumentInformation { get; private set; }

        public void SaveToFile(string sPath)
        {
            foreach (PdfPageBase page in Pages.pages)
                page.Canvas.Dispose();
            this.document.Info.Author = DocumentInformation.Author ?? "";
            this.document.Info.Title = DocumentInformation.Title ?? "";
            this.document.Info.Keywords = DocumentInformation.Keywords ?? "";
            this.document.Save(PdfPath.local(sPath));
        }

        /// <summary>
        /// Only the path is kept, unlike Spire.PDF, which parses the file; a missing or broken file
        /// first shows when printing begins.
        /// </summary>
        public void LoadFromFile(string sPath)
        {
            this.sLoadedPath = PdfPath.local(sPath);
        }

        public string PrinterName
        {
            set { PrintDocument.PrinterSettings.PrinterName = value; }
        }

        /// <summary>
        /// Prints the loaded file's pages, each rendered to an image by pdftoppm when printing
        /// begins.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                if (this.printDocument == null)
                {
                    int iPage = 0;
                    this.printDocument = new PrintDocument();
                    // Spire.PDF renders pages itself; here each print run calls pdftoppm, which
                    // must be on the PATH, and a pdftoppm failure throws IOException from
                    // BeginPrint.
                    this.printDocument.BeginPrint += (s, e) => { renderPages(); iPage = 0; };
                    this.printDocument.PrintPage += (s, e) =>
                    {
                        using (Image img = Image.FromFile(this.lPageImages[iPage]))
                        {
                            e.Graphics.DrawImage(img, e.PageBounds);
                        }
                        iPage++;
                        e.HasMorePages = iPage < this.lPageImages.Count;
                    };
                }
                return this.printDocument;
            }
        }

        private void renderPages()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "pdfpages" + Process.GetCurrentProcess().Id + "_" + Environment.TickCount);
            Directory.CreateDirectory(sFolder);
            ProcessStartInfo psi = new ProcessStartInfo("pdftoppm", "-r 150 -png \"" + this.sLoadedPath + "\" \"" + Path.Combine(sFolder, "page") + "\"");
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new IOException("pdftoppm could not render " + this.sLoadedPath);
            }
            this.lPageImages = new List<string>(Directory.GetFiles(sFolder, "page*.png"));
            this.lPageImages.Sort();
        }

        /// <summary>
        /// Deletes only the rendered page images and leaves their folder; Spire.PDF's Close
        /// releases the document.
        /// </summary>
        public void Close()
        {
            foreach (string sImage in this.lPageImages)
                File.Delete(sImage);
        }
    }
}
