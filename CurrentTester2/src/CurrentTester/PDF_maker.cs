/*
 * Builds a one-page A4 PDF report with Spire.Pdf and prints or saves it. The constructor loads
 * fonts, creates the document and its single page, computes margins and draws the header (company
 * details read from the registry) and the footer. Body sections are then drawn top to bottom: each
 * draw method starts at basePostionY and moves it down by its own height plus spacerY, so the
 * order of calls sets the layout. setPhoto must come before drawBeforePhotos, and setVehicleData
 * before drawPartnerData.
 */
using System.Drawing;
using System.IO;

using Spire.Pdf;
using Spire.Pdf.Graphics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using CurrentTester2;

namespace CurrentTester
{
    public class PDF_maker
    {
        private PdfImage imgBeforeBar = null;
        private PdfImage imgBeforeWave = null;
        private PdfImage imgAfterBar = null;
        private PdfImage imgAfterWave = null;

        /// <summary>
        /// Folder two directory levels above the executable, plus "Resources"; set by setAllFonts
        /// and used for the font and logo files.
        /// </summary>
        public string sResourceFolderPath;
        public string sRegularFontPath;
        public string sHeaderFontPath;
        public string sMonoFontPath;
        public string sIconFontPath;
        public string sMiniFontPath;

        // Documents
        public float workWidth;
        public float pageWidth;
        /// <summary>
        /// Running vertical cursor in points: the header sets it first, and each body section reads
        /// it and then advances it.
        /// </summary>
        public float basePostionY;
        public VehicleData vD;

        public PdfDocument doc;
        public PdfPageBase page;
        public PdfUnitConvertor unitCvtr;
        public PdfMargins margin;
        private PTRegistry myReg = new PTRegistry();

        // MARGINS
        public float topMargin = 50;
        public float bottomMargin = 50;
        public float leftMargin = 50;
        public float rightMargin = 50;
        public float spacerY = 10;
        public float spacerX = 10;

        // Images
        public PdfImage footerImage;

        // FONTS
        public PdfTrueTypeFont miniFont;
        public PdfTrueTypeFont robotoFont;
        public PdfTrueTypeFont headerFont;
        public PdfTrueTypeFont monoFont;
        public PdfTrueTypeFont iconFontSmall;
        public PdfTrueTypeFont iconFontBig;

        // STRING FORMATS
        private PdfStringFormat alignJustify;
        private PdfStringFormat alignCenter;
        private PdfStringFormat alignLeft;
        private PdfStringFormat alignRight;

        // BRUSHES
        public PdfSolidBrush myBlackBrush;
        public PdfSolidBrush myWhiteBrush;
        public PdfSolidBrush myGrayBrush;

        public PDF_maker()
        {
            initializeDocument();
        }


        /// <summary>
        /// The order matters: margins must exist before the header and footer, which position
        /// themselves from them. The fonts and string formats must also be ready before anything is
        /// drawn.
        /// </summary>
        public void initializeDocument()
        {
            setAllFonts();
            setAllJustification();

            // INIT DOCUMENT
            doc = new PdfDocument();
            // The page is created with zero margins, so all drawing uses absolute page
            // coordinates, offset by the margin values computed in setPDFMargins.
            page = doc.Pages.Add(PdfPageSize.A4, new PdfMargins(0));
            pageWidth = page.Canvas.ClientSize.Width;
            doc.DocumentInformation.Author = "TelteTix";
            doc.DocumentInformation.Title = "eSync Results";
            doc.DocumentInformation.Producer = doc.DocumentInformation.Author;
            doc.DocumentInformation.Keywords = "Synchornization, Measure result";

            myBlackBrush = new PdfSolidBrush(Color.Black);
            myWhiteBrush = new PdfSolidBrush(Color.White);
            myGrayBrush = new PdfSolidBrush(Color.LightGray);
            unitCvtr = new PdfUnitConvertor();
            setPDFMargins();

            pageFrame();
            drawHeader();
            drawFooter();
        }


        public void setAllJustification()
        {
            alignJustify = new PdfStringFormat(PdfTextAlignment.Justify);
            alignCenter = new PdfStringFormat(PdfTextAlignment.Center);
            alignLeft = new PdfStringFormat(PdfTextAlignment.Left);
            alignRight = new PdfStringFormat(PdfTextAlignment.Right);
        }

        /// <summary>
        /// Example: for an executable in root\bin\Debug, GetDirectoryName gives root\bin\Debug,
        /// GetParent gives root\bin, and .Parent gives root, so fonts load from root\Resources.
        /// </summary>
        public void setAllFonts()
        {
            // Fonts
            sResourceFolderPath = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).Parent.FullName, "Resources");

            sRegularFontPath = sResourceFolderPath + "\\font_for_pdf.ttf";
            sHeaderFontPath = sResourceFolderPath + "\\header_for_pdf.ttf";
            sMonoFontPath = sResourceFolderPath + "\\mono_for_pdf.ttf";
            sMiniFontPath = sResourceFolderPath + "\\minifont_for_pdf.ttf";

            miniFont = new PdfTrueTypeFont(sMiniFontPath, 7f);
            headerFont = new PdfTrueTypeFont(sHeaderFontPath, 18f);
            monoFont = new PdfTrueTypeFont(sMonoFontPath, 8f);
            robotoFont = new PdfTrueTypeFont(sRegularFontPath, 10f);
        }

        public void setPhoto(Bitmap beforeBarBitmap)
        {
            imgBeforeBar = PdfImage.FromImage(beforeBarBitmap);
        }

        /// <summary>
        /// Draws a border by filling the full rectangle with myBrush and then filling a white
        /// rectangle inset by iThickness on every side. For example, 100x50 with thickness 1 leaves
        /// a 98x48 white interior at (fX+1, fY+1).
        /// </summary>
        public void makeFrame(float fX, float fY, float fWidth, float fHeight, PdfSolidBrush myBrush = null, int iThickness = 1)
        {
            if (myBrush == null)
            {
                myBrush = myGrayBrush;
            }

            page.Canvas.DrawRectangle(myBrush, fX, fY, fWidth, fHeight);
            page.Canvas.DrawRectangle(myWhiteBrush, fX + iThickness, fY + iThickness, fWidth - 2 * iThickness, fHeight - 2 * iThickness);
        }
        /// <summary>
        /// Converts centimetres to points (72 per inch): 2 cm is about 56.7 pt top and bottom, and
        /// 2.5 cm is about 70.9 pt left and right. On A4 (about 595 pt wide) that leaves a
        /// workWidth of about 453.5 pt.
        /// </summary>
        public void setPDFMargins()
        {
            margin = new PdfMargins();
            margin.Top = unitCvtr.ConvertUnits(2f, PdfGraphicsUnit.Centimeter, PdfGraphicsUnit.Point);
            margin.Bottom = margin.Top;
            margin.Left = unitCvtr.ConvertUnits(2.5f, PdfGraphicsUnit.Centimeter, PdfGraphicsUnit.Point);
            margin.Right = margin.Left;
            workWidth = page.Canvas.Size.Width - margin.Left - margin.Right;
        }
        private void pageFrame()
        {
            float fX = margin.Left - 5;
            float fY = margin.Top - 5;
            float fWidth = page.Size.Width;
            float fHeight = page.Size.Height;
        }
        /// <summary>
        /// Missing registry values come back as empty strings, so the header still draws, just with
        /// blank text.
        /// </summary>
        public void drawHeader()
        {// ******************************* HEADER ***********************************************
            var sCompanyName = myReg.getRegistry("CompanyName");
            var sStreet = myReg.getRegistry("Street");
            var sZIP = myReg.getRegistry("ZIP");
            var sCity = myReg.getRegistry("City");
            var sPhone = myReg.getRegistry("Phone");
            var sEmail = myReg.getRegistry("Email");
            var sWeb = myReg.getRegistry("Web");

            float fPosX = margin.Left;
            float fPosY = margin.Top;
            // The width is kept symmetric using the left margin on both sides, which matches
            // workWidth because the left and right margins are equal.
            float fWidth = page.Size.Width - fPosX * 2;
            float fHeight = 30;

            RectangleF rect = new RectangleF(fPosX, fPosY, fWidth, fHeight);
            page.Canvas.DrawString(sCompanyName, headerFont, myBlackBrush, rect, alignCenter);

            var sFullAddress = sStreet + ", " + sCity + ", " + sZIP;

            rect = new RectangleF(fPosX, fPosY + fHeight, fWidth, fHeight);
            page.Canvas.DrawString(sFullAddress, robotoFont, myBlackBrush, rect, alignCenter);

            // With a 56.7 pt top margin this gives 10 + 56.7 + 30 + 15, about 111.7 pt, as the
            // first body row below the name and address lines.
            basePostionY = spacerY + fPosY + fHeight + 15;
            // *****************************************************************
        }

        public void drawFooter()
        {// ******************************* FOOTER ***********************************************
            var sFooterLeft = "Zalvoza Ltd.\n";
            sFooterLeft += "Sample u. 1\n";
            sFooterLeft += "Exampleville\n";
            sFooterLeft += "1234\n";
            sFooterLeft += "Hungary\n";

            var sFooterRight = "Created with Zalvoza Technology";

            var sLogoPath = sResourceFolderPath + "\\paperhead.png";

            float fFooterHeight = 45;
            float fPosX = margin.Left;
            float fWidth = page.Size.Width - margin.Left * 2;
            float fPosY;
            RectangleF rect;

            // The footer box is anchored to the bottom margin: on A4 (about 842 pt tall) it starts
            // at about 842 - 56.7 - 45 = 740.3 pt.
            fPosY = page.Canvas.Size.Height - margin.Bottom - fFooterHeight;
            rect = new RectangleF(fPosX, fPosY, fWidth, fFooterHeight);
            // Both strings share one rectangle: the multi-line address is right-aligned and the
            // single credit line is left-aligned, so they sit side by side.
            page.Canvas.DrawString(sFooterLeft, miniFont, myBlackBrush, rect, alignRight);
            page.Canvas.DrawString(sFooterRight, miniFont, myBlackBrush, rect, alignLeft);

            PdfImage image = PdfImage.FromFile(sLogoPath);
            fPosY += 10;
            // The logo is drawn 10 pt below the footer top, at half its pixel width and height.
            page.Canvas.DrawImage(image, margin.Left, fPosY, image.Width / 2, image.Height / 2);
            // *****************************************************************
        }



        
        /// <summary>
        /// Requires setPhoto to have been called, since imgBeforeBar is dereferenced directly. The
        /// image is drawn 250 pt tall with its width scaled to keep the aspect ratio, and the
        /// cursor then moves down 260 pt.
        /// </summary>
        public void drawBeforePhotos()
        {
            float fHeight = 250;

            float fWidth = getAspectWidth(imgBeforeBar.PhysicalDimension.Width, imgBeforeBar.PhysicalDimension.Height, fHeight);
            page.Canvas.DrawImage(imgBeforeBar, margin.Left, basePostionY, fWidth, fHeight);

            basePostionY = spacerY + basePostionY + fHeight;

        }


        public void drawCommentBlock()
        {
            float fHeight = 36;
            float fWidthSmall = workWidth / 2;

            // Each column is half of workWidth minus half of spacerX, which leaves a gap of
            // spacerX between the left and right columns.
            RectangleF rec1 = new RectangleF(margin.Left, basePostionY, fWidthSmall - spacerX / 2, fHeight);
            RectangleF rec2 = new RectangleF(margin.Left + fWidthSmall + spacerX / 2, basePostionY, fWidthSmall - spacerX / 2, fHeight);

            string sComment = "Comment: ";

            page.Canvas.DrawString(sComment, robotoFont, myBlackBrush, rec1, alignLeft);

            // Moves the cursor down by the block height plus spacer, 36 + 10 = 46 pt.
            basePostionY = basePostionY + fHeight + spacerY;
        }

        public void setVehicleData(VehicleData pData)
        {
            vD = pData;
        }

        /// <summary>
        /// Requires setVehicleData first, since vD fields are read directly. It writes Name, ID and
        /// Km as three lines in the left column of a 36 pt row.
        /// </summary>
        public void drawPartnerData()
        {
            float fHeight = 36;
            float fWidthSmall = workWidth / 2;

            RectangleF rec1 = new RectangleF(margin.Left, basePostionY, fWidthSmall - spacerX / 2, fHeight);
            RectangleF rec2 = new RectangleF(margin.Left + fWidthSmall + spacerX / 2, basePostionY, fWidthSmall - spacerX / 2, fHeight);

            string sPartnerName = "Name: " + vD.partnerName + "\n";
            sPartnerName += "ID: " + vD.id + "\n";
            sPartnerName += "Km: " + vD.km + "\n";

            page.Canvas.DrawString(sPartnerName, robotoFont, myBlackBrush, rec1, alignLeft);

            basePostionY = basePostionY + fHeight + spacerY;
        }


        /// <summary>
        /// Writes the file only when a document with at least one page exists; otherwise it returns
        /// false and touches nothing.
        /// </summary>
        public bool savePDF(string sPath = "C:\\Users\\User\\Documents\\demo.pdf")
        {
            if (doc != null && doc.Pages.Count > 0)
            {
                doc.SaveToFile(sPath);
                return true;
            }

            return false;
        }

        public bool savePDFDialog()
        {
            return true;
        }

        /// <summary>
        /// Saves d to a temporary file in the app data folder, reloads it as a separate document
        /// and prints that copy through a standard print dialog. It returns true only if the user
        /// confirmed and Print returned normally.
        /// </summary>
        public bool printPDFDialog(PdfDocument d)
        {
            bool bPrinted = false;
            string sTmpFullPath = GlobalVars.sAppDataFolder + "tmp.pdf";
            if (d != null && d.Pages.Count > 0)
            {
                if(!Directory.Exists(GlobalVars.sAppDataFolder))
                {
                    Directory.CreateDirectory(GlobalVars.sAppDataFolder);
                }
                d.SaveToFile(sTmpFullPath);
            }

            PdfDocument t = new PdfDocument();
            try
            {
                // When d has no pages, no file is written here, so this load depends on a temporary
                // file already being on disk.
                t.LoadFromFile(sTmpFullPath);

                System.Drawing.Printing.PrintDocument p1 = t.PrintDocument;

                using (PrintDialog prntDialog = new PrintDialog())
                {
                    prntDialog.UseEXDialog = true;
                    prntDialog.AllowPrintToFile = true;
                    prntDialog.Document = p1;

                    if (prntDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The printer chosen in the dialog is copied to the Spire document before
                        // printing.
                        t.PrinterName = p1.PrinterSettings.PrinterName;
                        p1.Print();

                        bPrinted = true;
                    }
                }
            }
            finally
            {
                t.Close();
                if (System.IO.File.Exists(sTmpFullPath))
                {
                    System.IO.File.Delete(sTmpFullPath);
                }
            }

            return bPrinted;
        }
        private string getPath(string relativePath)
        {
            // This 2-way chain of Regular Expressioning is being employed to escape backslashes.
            // Escbacked-up absolute path to executable
            string pathToRoot = Assembly.GetExecutingAssembly().Location;

            // Group 1 is greedy up to the last backslash, so it captures the executable's
            // directory with a trailing backslash. If the path does not end in "exe", the match
            // fails, group 1 is empty, and relativePath resolves against the current working
            // directory.
            Regex ex = new Regex(@"^(.+\\)(.+exe)$");

            // Absolute path from relative in regex componenents
            return Path.GetFullPath(ex.Match(pathToRoot).Groups[1].Value + relativePath);
        }

        /// <summary>
        /// Scales width by the same factor as height: a 400x300 image at height 250 gives 400 / 300
        /// * 250, about 333.3.
        /// </summary>
        private float getAspectWidth(float fOriginalWidth, float fOriginalHeight, float fDesignatedHeight)
        {
            return fOriginalWidth / fOriginalHeight * fDesignatedHeight;
        }

        /// <summary>
        /// A double beyond float range casts to infinity, so it is clamped to float.MaxValue or
        /// float.MinValue. NaN passes through unchanged.
        /// </summary>
        private float double2float(double dNumToConvert)
        {
            float f = (float)dNumToConvert;
            if (float.IsPositiveInfinity(f))
            {
                f = float.MaxValue;
            }
            else if (float.IsNegativeInfinity(f))
            {
                f = float.MinValue;
            }

            return f;
        }
    }
}
