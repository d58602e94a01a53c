/*
 * Builds a one-page A4 report with Spire.Pdf and saves or prints it. The constructor loads fonts
 * from a Resources folder beside the entry executable, creates the document and its page, and sets
 * 2 cm top/bottom and 2.5 cm side margins. Callers supply vehicle data, comment, time and the bar
 * image through the setters. drawPdf then places the header and fixes basePostionY below it,
 * stacks the body blocks downward by moving basePostionY past each one, and draws the footer at a
 * fixed bottom position. The result is written with savePDF or printed through printPDFDialog,
 * which goes through a temporary file.
 */
using Spire.Pdf;
using Spire.Pdf.Graphics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Reflection;

using System.Text.RegularExpressions;

using Helper;
using Design;


namespace CurrentTester2
{
    public class PDF_maker
    {
        // font file to be used
        public string sResourceFolderPath;
        public string sRegularFontPath;
        public string sHeaderFontPath;
        public string sMonoFontPath;
        public string sIconFontPath;
        public string sMiniFontPath;
        PdfImage imgBeforeBar;
        PdfImage imgBeforeWave;
        PdfImage imgAfterBar;
        PdfImage imgAfterWave;

        // Margins top-left-down-right
        public float topMargin = 50;
        public float bottomMargin = 50;
        public float leftMargin = 50;
        public float rightMargin = 50;
        /// <summary>
        /// Vertical gap added after each body block; spacerX is the gap subtracted from the
        /// half-width boxes.
        /// </summary>
        public float spacerY = 10;
        public float spacerX = 10;
        
        // Page geometry
        public float workWidth;
        public float pageWidth;

        // Drawing postion
        public float basePostionY = 0;

        //Data
        public VehicleData vD;
        public string sMeasureComment = "";
        public string sMeasureTime = "";
        
        //Registry
        PTRegistry myReg = new PTRegistry();

        // Colors
        public Spire.Pdf.Graphics.PdfSolidBrush myBlackBrush;
        public Spire.Pdf.Graphics.PdfSolidBrush myWhiteBrush;
        public Spire.Pdf.Graphics.PdfSolidBrush myGrayBrush;

        // Fonts
        public Spire.Pdf.Graphics.PdfTrueTypeFont miniFont;
        public Spire.Pdf.Graphics.PdfTrueTypeFont robotoFont;
        public Spire.Pdf.Graphics.PdfTrueTypeFont headerFont;
        public Spire.Pdf.Graphics.PdfTrueTypeFont monoFont;
        public Spire.Pdf.Graphics.PdfTrueTypeFont iconFontSmall;
        public Spire.Pdf.Graphics.PdfTrueTypeFont iconFontBig;
        /// <summary>
        /// String formats created by setAllJustification; each draw call picks one per string.
        /// </summary>
        PdfStringFormat alignJustify;
        PdfStringFormat alignCenter;
        PdfStringFormat alignLeft;
        PdfStringFormat alignRight;

        // Global doc configuration stuff
        public PdfDocument doc;
        public PdfPageBase page;
        public PdfUnitConvertor unitCvtr;
        /// <summary>
        /// Set by setPDFMargins. The page itself has zero margins, so every draw method positions
        /// from this object.
        /// </summary>
        public PdfMargins margin;
        public PdfImage footerImage;

        public PDF_maker()
        {
            initializeDocument();

        }
        /// <summary>
        /// Order matters: fonts and formats come first, the page must exist before pageWidth is
        /// read, and setPDFMargins needs both the page and unitCvtr.
        /// </summary>
        public void initializeDocument()
        {

            setAllFonts();                              // load our fonts
            setAllJustification();                      // instantiate string format aligners (left, right, center, justified)
            doc = new PdfDocument();                    // initialize a pdf document object to work with
            // Zero page margins make the canvas span the whole A4 sheet, about 595 × 842 pt;
            // margins are applied by hand through margin.
            page = doc.Pages.Add(Spire.Pdf.PdfPageSize.A4, new PdfMargins(0));
            pageWidth = page.Canvas.ClientSize.Width;


            
            doc.DocumentInformation.Author = "TelteTix";
            doc.DocumentInformation.Title = "eSync Results";
            doc.DocumentInformation.Producer = doc.DocumentInformation.Author;
            doc.DocumentInformation.Keywords = "Synchornization, Measure result";

            myBlackBrush = new Spire.Pdf.Graphics.PdfSolidBrush(Color.Black);
            myWhiteBrush = new Spire.Pdf.Graphics.PdfSolidBrush(Color.White);
            myGrayBrush = new Spire.Pdf.Graphics.PdfSolidBrush(Color.LightGray);

            unitCvtr = new PdfUnitConvertor();

            setPDFMargins();
            pageFrame();

            

        }

        public void setAllJustification()
        {
            alignJustify = new PdfStringFormat(Spire.Pdf.Graphics.PdfTextAlignment.Justify);
            alignCenter = new PdfStringFormat(Spire.Pdf.Graphics.PdfTextAlignment.Center);
            alignLeft = new PdfStringFormat(Spire.Pdf.Graphics.PdfTextAlignment.Left);
            alignRight = new PdfStringFormat(Spire.Pdf.Graphics.PdfTextAlignment.Right);
        }
        public void setAllFonts()
        {
            // Fonts are loaded from a Resources folder beside the entry executable, not from the
            // working directory.
            sResourceFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Resources");

            sRegularFontPath = sResourceFolderPath + "\\font_for_pdf.ttf";
            sHeaderFontPath = sResourceFolderPath + "\\header_for_pdf.ttf";
            sMonoFontPath = sResourceFolderPath + "\\mono_for_pdf.ttf";

            sMiniFontPath = sResourceFolderPath + "\\minifont_for_pdf.ttf";

            // Sizes are in points: 7 for the footer, 18 for the company name, 8 for mono and 10
            // for body text.
            miniFont = new PdfTrueTypeFont(sMiniFontPath, 7);
            headerFont = new PdfTrueTypeFont(sHeaderFontPath, 18);
            monoFont = new PdfTrueTypeFont(sMonoFontPath, 8);
            robotoFont = new PdfTrueTypeFont(sRegularFontPath, 10);


        }
        /// <summary>
        /// Only the before-bar image is stored; drawBeforePhotos reads it, so this must be called
        /// before drawPdf.
        /// </summary>
        public void setPhoto(System.Drawing.Bitmap beforeBarBitmap)
        {
            imgBeforeBar = PdfImage.FromImage(beforeBarBitmap);
        }
        /// <summary>
        /// Draws a border by filling the outer rectangle with myBrush and then a white rectangle
        /// inset by iThickness on every side. 100 × 50 at thickness 1 leaves a white 98 × 48 at
        /// (fX+1, fY+1).
        /// </summary>
        public void makeFrame(float fX
                            , float fY
                            , float fWidth          // cannot be changed after we added it to the page
                            , float fHeight         // cannot be changed after we added it to the page
                            , Spire.Pdf.Graphics.PdfSolidBrush myBrush = null
                            , int iThickness = 1)
        {
            // A null brush falls back to the gray one.
            if (myBrush == null)
            {
                myBrush = myGrayBrush;
            }

            page.Canvas.DrawRectangle(myBrush, fX, fY, fWidth, fHeight);
            page.Canvas.DrawRectangle(myWhiteBrush, fX + iThickness, fY + iThickness, fWidth - 2 * iThickness, fHeight - 2 * iThickness);
        }
        public void setPDFMargins()
        {
            margin = new PdfMargins();
            // 2 cm top and bottom is about 56.7 pt; 2.5 cm left and right is about 70.9 pt.
            margin.Top = unitCvtr.ConvertUnits((2f), Spire.Pdf.Graphics.PdfGraphicsUnit.Centimeter, PdfGraphicsUnit.Point);
            margin.Bottom = margin.Top;
            margin.Left = unitCvtr.ConvertUnits((2.5f), Spire.Pdf.Graphics.PdfGraphicsUnit.Centimeter, PdfGraphicsUnit.Point);
            margin.Right = margin.Left;
            // Usable width between the side margins: about 595.3 - 2 × 70.9 ≈ 453.5 pt on A4.
            workWidth = page.Canvas.Size.Width - margin.Left - margin.Right;
        }
        private void pageFrame()
        {
            float pageX = margin.Left - 5;
            float pageY = margin.Top - 5;
            float pageWidth = page.Size.Width;
            float pageHeight = page.Size.Height;
        }

        
        /// <summary>
        /// Drawing the header on the page.
        /// </summary>
        public void drawHeader()
        {
            
            //Setting up strings.
            string sCompanyName = myReg.getRegistry("CompanyName");
            // Values come straight from the registry and a missing one is an empty string, so an
            // empty street and city still print the separating commas.
            string sStreet      = myReg.getRegistry("Street");
            string sZIP         = myReg.getRegistry("ZIP");
            string sCity        = myReg.getRegistry("City");
            string sPhone       = myReg.getRegistry("Phone");
            string sEmail       = myReg.getRegistry("Email");
            string sWeb         = myReg.getRegistry("Web");

            float startx;
            float starty;
            float widthx;
            float spane = 30;

            //-------------------1-----------------------
            startx = margin.Left;
            starty = margin.Top;
            // Equals workWidth because the side margins are the same.
            widthx = page.Size.Width - startx * 2;
           



            RectangleF lineRect;
            lineRect = new RectangleF(startx, starty, widthx, spane);
            page.Canvas.DrawString(sCompanyName, headerFont, myBlackBrush, lineRect, alignCenter);
            //-------------------2-----------------------
            string sFullAddress = sStreet + ", " + sCity + ", " + sZIP;
            lineRect = new RectangleF(startx,
                                      starty+spane,
                                      widthx,
                                      spane);
            page.Canvas.DrawString(sFullAddress, robotoFont, myBlackBrush, lineRect, alignCenter);
            //-------------------3-----------------------
            string sPE = sPhone + "  " + sEmail;
            lineRect = new RectangleF(startx,
                                      starty + spane + 14,
                                      widthx,
                                      spane);
            page.Canvas.DrawString(sPE, robotoFont, myBlackBrush, lineRect, alignCenter);

            // Sets basePostionY rather than adding to it, which places the first body block at
            // about 10 + 56.7 + 30 + 25 ≈ 121.7 pt.
            basePostionY = spacerY + starty + spane + 25;

        }
        /// <summary>
        /// Drawn at a fixed place above the bottom margin, independent of basePostionY.
        /// </summary>
        public void drawFooter()
        {
            string sCompany = "Zalvoza Ltd.\n";
                   sCompany += "Sample u. 1\n";
                   sCompany += "Sampletown\n";
                   sCompany += "1000\n";
                   sCompany += "Hungary\n";

            string sDescription =  "Created with Zalvoza Technology";

            string sPapersHeadPath = sResourceFolderPath + "\\paperhead.png";
            float fontSize = 45;
            float  fWidth = page.Size.Width - margin.Left * 2;
            // The footer top is the canvas height minus the bottom margin minus 45, about 841.9 -
            // 56.7 - 45 ≈ 740.2 pt on A4.
            float  fHeight = page.Canvas.Size.Height - margin.Bottom - fontSize;
            
            RectangleF commentRect = new RectangleF(margin.Left,
                                                    fHeight,
                                                    fWidth,
                                                    10);
            // The measurement time is centered in a 10 pt strip at the footer top.
            page.Canvas.DrawString(this.sMeasureTime, miniFont, myBlackBrush, commentRect, alignCenter);
            RectangleF pageCompanyRect = new RectangleF(margin.Left,
                                                        fHeight,
                                                        fWidth,
                                                        fontSize);
            // Company block and description share one 45 pt box, right- and left-aligned, so they
            // sit side by side.
            page.Canvas.DrawString(sCompany, miniFont, myBlackBrush, pageCompanyRect, alignRight);

            RectangleF pageDescriptionRect = pageCompanyRect;
            page.Canvas.DrawString(sDescription, miniFont, myBlackBrush, pageDescriptionRect, alignLeft);
            
            //load our logo image
            PdfImage logoImage = PdfImage.FromFile(sPapersHeadPath);

            float fOffsetY = fHeight + 10;

            // The logo comes from Resources\paperhead.png and is drawn 10 pt below the footer top
            // at half its Width and Height values.
            page.Canvas.DrawImage(logoImage, margin.Left, fOffsetY, logoImage.Width / 2, logoImage.Height / 2);
        }
        /// <summary>
        /// The image fills workWidth and its height follows the aspect ratio: 1600 × 900 at 453.5
        /// wide gives 255.1 high. basePostionY then moves past it plus spacerY.
        /// </summary>
        public void drawBeforePhotos()
        {
            float fWidth = (workWidth);
            float fHeight = getAspectHeight(imgBeforeBar.PhysicalDimension.Width, imgBeforeBar.PhysicalDimension.Height, fWidth);

            page.Canvas.DrawImage(imgBeforeBar, margin.Left, basePostionY, fWidth, fHeight);
            basePostionY = spacerY + basePostionY + fHeight;
                        
        }
        public void drawCommentBlock()
        {
            // SetUp comment section
            float commentBlockHeigth = 56;
            float comentSectionHeigth = 250;
            float fHalfWidth = workWidth / 2;

            // The title sits in a half-width box at basePostionY; the comment text goes in a
            // full-width 250 pt box 15 pt lower.
            RectangleF commentRectSmall = new RectangleF(margin.Left,
                                                basePostionY,
                                                fHalfWidth - spacerX / 2,
                                                commentBlockHeigth);
            RectangleF commentRectLarge = new RectangleF(margin.Left,
                                                         basePostionY + 15,
                                                         workWidth,
                                                         comentSectionHeigth);

            string sMeasureCommentTitle = "Comment: ";
            page.Canvas.DrawString(sMeasureCommentTitle, robotoFont, myBlackBrush, commentRectSmall, alignLeft);
            page.Canvas.DrawString(this.sMeasureComment, robotoFont, myBlackBrush, commentRectLarge, alignLeft);
            // Advances by the box height plus spacerY, 260 pt, counted from the title line.
            basePostionY = basePostionY + comentSectionHeigth + spacerY;
        }
        public void setVehicleData(VehicleData pData)
        {
            vD = pData;
        }
        
        
        public void setMeasureComment(string sComment)
        {
            sMeasureComment = sComment;
        }
        internal void setMeasureTime(string sTime)
        {
            sMeasureTime = sTime;
        }
        
        
        /// <summary>
        /// drawHeader must run first because it sets basePostionY; the body blocks then stack
        /// downward in call order. drawFooter uses fixed coordinates, so its place in the sequence
        /// doesn't matter. vD and the bar image must be set first.
        /// </summary>
        public void drawPdf()           // piece-per-piece
        {
            
            drawHeader();
            drawFooter();
            
            drawPartnerData();
            drawBeforePhotos();
            drawCommentBlock();
            
        }
        public void drawPartnerData()
        {
            // SetUp partner section
            float authorBlockHeigth = 36;
            float fHalfWidth = workWidth / 2;

            RectangleF authorRectLeft = new RectangleF(margin.Left,
                                                       basePostionY,
                                                       fHalfWidth - spacerX / 2,
                                                       authorBlockHeigth);
            // Three lines from vD (partner name, id, km) in a 36 pt box sized for three lines of
            // 10 pt text.
            string sAuthorLeft = "Name: " + vD.partnerName + "\n";
            sAuthorLeft = sAuthorLeft + "ID: " + vD.id + "\n";
            sAuthorLeft = sAuthorLeft + "Km: " + vD.km + "\n";


            page.Canvas.DrawString(sAuthorLeft, robotoFont, myBlackBrush, authorRectLeft, alignLeft);
            // The next block starts 46 pt lower.
            basePostionY = basePostionY + authorBlockHeigth + spacerY;


        }



        /// <summary>
        /// Returns false when there is no page to save.
        /// </summary>
        public bool savePDF(string sPath = @"C:\Users\User\Documents\demo.pdf" /* Testing purpose */)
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
        public bool printPDFDialog(PdfDocument d)
        {
            bool bResult = false;
            
            // Folder and file name are joined without a separator, so sAppDataFolder must end with
            // one.
            string fileName = GlobalVars.sAppDataFolder + "tmp.pdf";
            // With d null or without pages nothing is written, and the load below then finds a
            // tmp.pdf only if one already exists.
            if (d != null && d.Pages.Count > 0)
            {
                if (!Directory.Exists(GlobalVars.sAppDataFolder))
                {
                   Directory.CreateDirectory(GlobalVars.sAppDataFolder);
                }
                d.SaveToFile(fileName);
            }

            // Printing works from a fresh document loaded from the temp file; its PrintDocument is
            // what the dialog configures.
            PdfDocument dd = new PdfDocument();
            try
            {
                dd.LoadFromFile(fileName);

                //Use the doc.PrintDocument to get the System.Drawing.Printing.PrintDocument object
                System.Drawing.Printing.PrintDocument print = dd.PrintDocument;
                using (PrintDialog PD = new PrintDialog())
                {
                    PD.UseEXDialog = true;

                    PD.AllowPrintToFile = true;
                    // Attached before the dialog opens, so the printer and settings picked in it are
                    // the document's.
                    PD.Document = print;

                    // Only OK prints; cancelling leaves bResult false.
                    if (PD.ShowDialog() == DialogResult.OK)
                    {
                        //Set printer 
                        dd.PrinterName = print.PrinterSettings.PrinterName;
                        //Calling the Print method to print the file
                        print.Print();

                        bResult = true;    // SUCCESS
                    }
                }
            }
            finally
            {
                // Runs even when loading or printing throws, so the document is closed and the
                // temp file removed before any exception leaves the method.
                dd.Close();

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }

            return bResult;
        }

        
        // ----------------------------------------------------------------
        //                  UTILITY SECTION
        // ----------------------------------------------------------------



        private string getPath(string relativePath)
        {
            string exePath = Assembly.GetExecutingAssembly().Location;
            // Group 1 is the folder with its trailing backslash and group 2 a file name ending in
            // exe. If the path doesn't match, group 1 is empty and the result resolves against the
            // working directory.
            Regex appPathMatcher = new Regex(@"^(.+\\)(.+exe)$", RegexOptions.None);                     // folder of the executable
            // C:\App\Tool.exe with Resources\a.png gives C:\App\Resources\a.png; GetFullPath also
            // resolves any .. segments.
            return Path.GetFullPath(appPathMatcher.Match(exePath).Groups[1].Value + relativePath);        // file path relative to that folder
        }
        /// <summary>
        /// Width that keeps the original aspect ratio at the given height: 1600 × 900 at height 450
        /// gives 800.
        /// </summary>
        private float getAspectWidth(float fOriginalWidth, float fOriginalHeight, float fDesignatedHeight)
        {
            return (fDesignatedHeight * fOriginalWidth / fOriginalHeight);
        }
        /// <summary>
        /// Height that keeps the original aspect ratio at the given width: 1600 × 900 at width 800
        /// gives 450.
        /// </summary>
        private float getAspectHeight(float fOriginalWidth, float fOriginalHeight, float fDesignatedWidth)
        {
            return (fDesignatedWidth * fOriginalHeight / fOriginalWidth);
        }
        /// <summary>
        /// Narrowing to float turns values outside its range into infinity, and these are clamped
        /// to float.MaxValue or float.MinValue; 1e39 becomes float.MaxValue. NaN passes through
        /// unchanged.
        /// </summary>
        private float double2float(double dNumToConvert)
        {
            float fNumResult = (float)dNumToConvert;
            if (float.IsPositiveInfinity(fNumResult))
            {
                fNumResult = float.MaxValue;
            }
            else if (float.IsNegativeInfinity(fNumResult))
            {
                fNumResult = float.MinValue;
            }
            return fNumResult;
        }

    }
}
