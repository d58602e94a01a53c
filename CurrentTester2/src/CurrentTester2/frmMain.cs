/*
 * Main window of the USB measuring tool. The constructor builds the UI, loads translations and
 * starts the device. While bMeasuring is set, USB messages append to lbaRawPackets under a lock.
 * That list is the single record of a measurement: Halt, opening a file and toggling a trace all
 * run showMeasurement, which decodes it again, draws the chart and shows the battery result.
 * Saving writes the same list. Dump must precede Save because it creates hdrMeasurement. Reports
 * use the last chart bitmap as their photo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Design;
using Helper;
using Helper.Registry;
using NC;
using USBBase;

namespace CurrentTester2
{
    /// <summary>
    /// Main window: measures with the USB device, charts the samples and shows the battery result.
    /// </summary>
    public partial class frmMain : PTForm
    {
        private Translations trans;
        private USBHardware usb;
        /// <summary>
        /// Fed live while measuring, but showMeasurement resets it and replays lbaRawPackets, so
        /// only that replay determines what is shown.
        /// </summary>
        private MessageManager mm = new MessageManager();
        private ChartProperties chartProps = new ChartProperties();

        /// <summary>
        /// The menu selection, which the next Dump uses; measuredMode stays fixed for the data
        /// already held.
        /// </summary>
        private MeasureMode measureMode = MeasureMode.CURRENT;
        // The mode the shown measurement was measured (or saved) in.
        private MeasureMode measuredMode = MeasureMode.CURRENT;
        // Raw 64-byte packets of the last measurement, kept for saving.
        private List<byte[]> lbaRawPackets = new List<byte[]>();
        /// <summary>
        /// Set on the UI thread and read in usb_RaiseMsgEvent, which decides whether an incoming
        /// packet is kept.
        /// </summary>
        private volatile bool bMeasuring = false;
        private DateTime dtMeasureTime;
        /// <summary>
        /// Null until the first Dump or successful open, and the Save menu does nothing while it is
        /// null.
        /// </summary>
        private MeasurementDataSaveHeader hdrMeasurement;
        private bool bConnected = false;
        /// <summary>
        /// Owned by this form: drawChart replaces it and disposes the old one. While it is null,
        /// PDF export and printing do nothing.
        /// </summary>
        private Bitmap bmpChart;

        public frmMain() : base("CurrentTester2")
        {
            // The themed controls read the PTFont fields in their constructors.
            PTFont.setFonts();
            InitializeComponent();
            // The frame's buttons show icon glyphs: the translation leaves them alone.
            this.buttonClose.Name = "buttonClose_NOTRANS";
            this.buttonMinimize.Name = "buttonMinimize_NOTRANS";

            this.menuStrip_NOTRANS.Renderer = new PTMenuRenderer();
            this.menuStrip_NOTRANS.ForeColor = PTColor.LabelNormalFore;
            initChartToggles();

            Asm asm = new Asm();
            // Translations and the saved language come from a registry store keyed by the
            // assembly's company and product.
            this.trans = new Translations(new RegistryHandler(asm.AssemblyCompany, asm.AssemblyProduct));
            this.trans.lTrans.loadDefaultLang();
            foreach (string sNative in this.trans.lTrans.getAllNative())
            {
                ToolStripMenuItem item = new ToolStripMenuItem(sNative);
                // The item keeps its native-language text because of the suffix, and
                // languageMenuItem_Click maps that text back to the English name.
                item.Name = "lang" + sNative + "_NOTRANS";
                item.Click += languageMenuItem_Click;
                this.languageToolStripMenuItem.DropDownItems.Add(item);
            }
            setMeasureMode(MeasureMode.CURRENT);
            // This runs after the language items exist so the menu is translated, and it resets
            // the mode label to the translated item text.
            translate();

            this.usb = new USBHardware(new NetCom());
            // Handlers are attached before Start so no connect or message event is missed.
            this.usb.RaiseConnectEvent += usb_RaiseConnectEvent;
            this.usb.RaiseMsgEvent += usb_RaiseMsgEvent;
            this.usb.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.usb.Stop();
            base.OnFormClosed(e);
        }

        private string text(string sKey)
        {
            return this.trans.lTrans.getValue(GlobalVars.sDefaultLang, sKey);
        }

        /// <summary>
        /// Texts of the form, its menu and the values shown in the saved language.
        /// </summary>
        private void translate()
        {
            this.trans.lTrans.AutoTranslateForm(this);
            this.trans.lTrans.AutoTranslateMenuStrip(this.menuStrip_NOTRANS);
            this.lblModeValue_NOTRANS.Text = modeMenuItem(this.measureMode).Text;
            showStatus();
        }

        #region device

        private void usb_RaiseConnectEvent(object sender, ConnectEventArgs e)
        {
            // The device counts as connected only when it is also authenticated.
            this.bConnected = e.Connected && e.Authenticated;
            // BeginInvoke needs a window handle. Before one exists, only bConnected is updated,
            // and the next showStatus call displays it.
            if (IsHandleCreated)
                BeginInvoke((Action)showStatus);
        }

        private void showStatus()
        {
            if (this.bConnected)
                this.lblStatus_NOTRANS.Text = this.usb.getProduct() + "  SN " + this.usb.getSN() + "  FW " + this.usb.getVersion();
            else
                this.lblStatus_NOTRANS.Text = text("unplugged");
        }

        private void usb_RaiseMsgEvent(object sender, MessageEventArgs e)
        {
            // Packets outside a Dump–Halt window are dropped.
            if (!this.bMeasuring)
                return;
            // The UI thread also reads and replaces this list, so every access takes the same
            // lock.
            lock (this.lbaRawPackets)
            {
                this.lbaRawPackets.Add(e.Msg);
            }
            this.mm.AddMsg(e.Msg);
        }

        #endregion

        #region measuring

        private ToolStripMenuItem modeMenuItem(MeasureMode mode)
        {
            // This indexes by the enum's numeric value, so the array order must match
            // MeasureMode's values. It differs from the menu order.
            return new ToolStripMenuItem[] { currentToolStripMenuItem, signalDeviceToolStripMenuItem, batteryToolStripMenuItem, generatorToolStripMenuItem }[(int)mode];
        }

        private static MessageManager.MeasureType measureType(MeasureMode mode)
        {
            // CURRENT and BATTERY both decode as D, which is the only type for which
            // showMeasurement reports battery resistance.
            switch (mode)
            {
                case MeasureMode.SIGNALDEVICE:
                    return MessageManager.MeasureType.S;
                case MeasureMode.GENERATOR:
                    return MessageManager.MeasureType.G;
                default:
                    return MessageManager.MeasureType.D;
            }
        }

        private void setMeasureMode(MeasureMode mode)
        {
            this.measureMode = mode;
            foreach (ToolStripMenuItem item in this.functionToolStripMenuItem.DropDownItems)
                item.Checked = (MeasureMode)item.Tag == mode;
            this.lblModeValue_NOTRANS.Text = modeMenuItem(mode).Text;
        }

        private void functionMenuItem_Click(object sender, EventArgs e)
        {
            setMeasureMode((MeasureMode)((ToolStripMenuItem)sender).Tag);
        }

        private void btnDump_Click(object sender, EventArgs e)
        {
            if (!this.bConnected)
                return;
            lock (this.lbaRawPackets)
            {
                this.lbaRawPackets.Clear();
            }
            this.mm.Reset();
            // The mode is frozen here so that changing the menu during or after measuring does not
            // change how these packets are decoded.
            this.measuredMode = this.measureMode;
            this.mm.measureType = measureType(this.measuredMode);
            this.dtMeasureTime = DateTime.Now;
            this.hdrMeasurement = new MeasurementDataSaveHeader();
            this.hdrMeasurement.device.Name = this.usb.getProduct();
            this.hdrMeasurement.device.Serial = this.usb.getSN();
            this.hdrMeasurement.device.Firmware = this.usb.getVersion();
            // The flag is set before Dump so the first packets the device sends are kept. The
            // command byte is the first letter of the type name, for example 'G' (71) for
            // GENERATOR.
            this.bMeasuring = true;
            this.usb.Dump((byte)this.mm.measureType.ToString()[0]);
        }

        private void btnHalt_Click(object sender, EventArgs e)
        {
            if (!this.bMeasuring)
                return;
            this.usb.Halt();
            // Packets already under way still arrive.
            Thread.Sleep(100);
            this.bMeasuring = false;
            showMeasurement();
        }

        /// <summary>
        /// Decodes the raw packets again, so an opened file and packets that came after Stop are
        /// in it, and shows the battery result and the chart.
        /// </summary>
        private void showMeasurement()
        {
            this.mm.Reset();
            this.mm.measureType = measureType(this.measuredMode);
            lock (this.lbaRawPackets)
            {
                foreach (byte[] baMsg in this.lbaRawPackets)
                    this.mm.AddMsg(baMsg);
            }
            List<MeasureStruct> lSamples = this.mm.getNativeList();
            if (this.mm.measureType == MessageManager.MeasureType.D)
                this.lblBattValue_NOTRANS.Text = string.Format("{0:F1} mOhm" + Environment.NewLine + "{1:F2} V", 1000 * this.mm.getRbatt(), this.mm.getTerminalVoltage());
            else
                this.lblBattValue_NOTRANS.Text = "-";
            if (this.chartProps.getFilterUsage())
                lSamples = this.mm.getButterworthList();
            drawChart(lSamples);
        }

        #endregion

        #region chart

        private void initChartToggles()
        {
            // The three arrays are parallel, with seven entries each. Toggle i sits at x = 260 +
            // 98·i, so the last one spans 848–943, inside the chart's 260–950.
            ColorCheckBox[] chks = { chkCurrent_NOTRANS, chkVoltage_NOTRANS, chkVoltage2_NOTRANS, chkVoltage3_NOTRANS, chkIgnition_NOTRANS, chkRpm_NOTRANS, chkFilter_NOTRANS };
            Color[] colors = { Color.Red, Color.Yellow, Color.Cyan, Color.Magenta, Color.White, Color.LimeGreen, Color.LightGray };
            bool[] bChecked = { chartProps.getCurrentIsVisible(), chartProps.getVoltageIsVisible(), chartProps.getVoltage2IsVisible(),
                                chartProps.getVoltage3IsVisible(), chartProps.getIgnitionIsVisible(), chartProps.getRPMIsVisible(), chartProps.getFilterUsage() };
            for (int i = 0; i < chks.Length; i++)
            {
                chks[i].Location = new Point(260 + i * 98, 488);
                chks[i].Size = new Size(95, 24);
                chks[i].ForeColor = colors[i];
                chks[i].BackColor = PTColor.Background;
                chks[i].Checked = bChecked[i];
                chks[i].CheckedChanged += chartToggle_CheckedChanged;
            }
        }

        private void chartToggle_CheckedChanged(object sender, EventArgs e)
        {
            this.chartProps.setCurrentIsVisible(chkCurrent_NOTRANS.Checked);
            this.chartProps.setVoltageIsVisible(chkVoltage_NOTRANS.Checked);
            this.chartProps.setVoltage2IsVisible(chkVoltage2_NOTRANS.Checked);
            this.chartProps.setVoltage3IsVisible(chkVoltage3_NOTRANS.Checked);
            this.chartProps.setIgnitionIsVisible(chkIgnition_NOTRANS.Checked);
            this.chartProps.setRPMIsVisible(chkRpm_NOTRANS.Checked);
            this.chartProps.setFilterUsage(chkFilter_NOTRANS.Checked);
            // Any toggle stores all seven states and redraws held data, but not during a
            // measurement.
            if (!this.bMeasuring && this.lbaRawPackets.Count > 0)
                showMeasurement();
        }

        /// <summary>
        /// Each visible trace is scaled to its own range; time runs along the x axis.
        /// </summary>
        private void drawChart(List<MeasureStruct> lSamples)
        {
            Bitmap bmp = new Bitmap(picChart_NOTRANS.Width, picChart_NOTRANS.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8))
            {
                g.Clear(Color.Black);
                // For the 690×420 picture box this gives a 640×380 plot, with margins for the time
                // labels below it.
                Rectangle plot = new Rectangle(40, 10, bmp.Width - 50, bmp.Height - 40);
                using (Pen gridPen = new Pen(Color.FromArgb(60, 60, 60)))
                {
                    // Eleven lines each way divide the plot into a 10×10 grid.
                    for (int i = 0; i <= 10; i++)
                    {
                        g.DrawLine(gridPen, plot.Left + plot.Width * i / 10, plot.Top, plot.Left + plot.Width * i / 10, plot.Bottom);
                        g.DrawLine(gridPen, plot.Left, plot.Top + plot.Height * i / 10, plot.Right, plot.Top + plot.Height * i / 10);
                    }
                }
                // Traces are drawn only with two or more samples, because x positions divide by
                // the span t1 − t0.
                if (lSamples.Count > 1)
                {
                    double t0 = lSamples[0].timeStamp, t1 = lSamples[lSamples.Count - 1].timeStamp;
                    g.DrawString(t0.ToString("F1") + " ms", font, Brushes.Gray, plot.Left, plot.Bottom + 4);
                    g.DrawString(t1.ToString("F1") + " ms", font, Brushes.Gray, plot.Right - 60, plot.Bottom + 4);

                    // Counts the traces actually drawn, so each legend shifts 130 px right of the
                    // previous one.
                    int iLegend = 0;
                    drawTrace(g, font, plot, lSamples, t0, t1, chartProps.getCurrentIsVisible(), s => s.current, Color.Red, "A", ref iLegend);
                    drawTrace(g, font, plot, lSamples, t0, t1, chartProps.getVoltageIsVisible(), s => s.voltage, Color.Yellow, "V", ref iLegend);
                    drawTrace(g, font, plot, lSamples, t0, t1, chartProps.getVoltage2IsVisible(), s => s.voltage2, Color.Cyan, "V", ref iLegend);
                    drawTrace(g, font, plot, lSamples, t0, t1, chartProps.getVoltage3IsVisible(), s => s.voltage3, Color.Magenta, "V", ref iLegend);
                    if (chartProps.getRPMIsVisible())
                    {
                        // rpm is only set on some samples: the last value holds until the next.
                        double dRpm = 0;
                        // Carries the last nonzero rpm forward. For example, 0, 900, 0, 0, 950
                        // becomes 0, 900, 900, 900, 950; leading zeros stay 0.
                        List<MeasureStruct> lRpm = lSamples.Select(s => { if (s.rpm != 0) dRpm = s.rpm; MeasureStruct m = s; m.rpm = dRpm; return m; }).ToList();
                        drawTrace(g, font, plot, lRpm, t0, t1, true, s => s.rpm, Color.LimeGreen, "rpm", ref iLegend);
                    }
                    if (chartProps.getIgnitionIsVisible())
                    {
                        // Each sample with a nonzero cylinder value gets a 12 px white tick at the
                        // bottom, at its time position.
                        foreach (MeasureStruct s in lSamples.Where(s => s.cylinder != 0))
                        {
                            float x = (float)(plot.Left + (s.timeStamp - t0) / (t1 - t0) * plot.Width);
                            g.DrawLine(Pens.White, x, plot.Bottom - 12, x, plot.Bottom);
                        }
                    }
                }
            }
            // The new bitmap is shown before the old one is disposed, so the picture box never
            // holds a disposed image.
            Bitmap bmpOld = this.bmpChart;
            this.bmpChart = bmp;
            this.picChart_NOTRANS.Image = bmp;
            if (bmpOld != null)
                bmpOld.Dispose();
        }

        private static void drawTrace(Graphics g, Font font, Rectangle plot, List<MeasureStruct> lSamples, double t0, double t1,
                                      bool bVisible, Func<MeasureStruct, double> value, Color color, string sUnit, ref int iLegend)
        {
            double dMin = lSamples.Min(value), dMax = lSamples.Max(value);
            // A trace that this measurement type does not fill stays off the chart.
            if (!bVisible || (dMin == 0 && dMax == 0))
                return;
            // A flat trace gets a range of 1 to avoid dividing by zero. For example, a constant
            // 12.0 is scaled over 12..13 and drawn along the bottom edge.
            if (dMax - dMin < 1e-9)
                dMax = dMin + 1;
            PointF[] points = new PointF[lSamples.Count];
            for (int i = 0; i < lSamples.Count; i++)
            {
                // dMin maps to the bottom and dMax to the top. For example, a value of 6 in the
                // range 4..8 with a plot height of 380 lands 190 px above the bottom.
                points[i] = new PointF((float)(plot.Left + (lSamples[i].timeStamp - t0) / (t1 - t0) * plot.Width),
                                       (float)(plot.Bottom - (value(lSamples[i]) - dMin) / (dMax - dMin) * plot.Height));
            }
            using (Pen pen = new Pen(color))
                g.DrawLines(pen, points);
            using (Brush brush = new SolidBrush(color))
                g.DrawString(string.Format("{0:F1} .. {1:F1} {2}", dMin, dMax, sUnit), font, brush, plot.Left + 4 + 130 * iLegend, plot.Top + 2);
            iLegend++;
        }

        #endregion

        #region menu

        private void languageMenuItem_Click(object sender, EventArgs e)
        {
            // The menu shows native names, so the text is converted to the English name before it
            // is saved as the default language.
            this.trans.lTrans.saveDefaultLang(this.trans.lTrans.getEnglisByNative(((ToolStripMenuItem)sender).Text));
            translate();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private VehicleData vehicleData()
        {
            VehicleData vd = new VehicleData();
            vd.partnerName = this.txtName_NOTRANS.Text;
            vd.id = this.txtID_NOTRANS.Text;
            vd.km = this.txtKm_NOTRANS.Text;
            return vd;
        }

        private string chooseFile(FileDialog dlg, string sFilter)
        {
            dlg.Filter = sFilter;
            // Returns null when the dialog is cancelled, and callers then do nothing.
            return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A SaveFileDialog opens only after a measurement exists, because saveMeasurement
            // fills hdrMeasurement.
            string sPath = this.hdrMeasurement == null ? null : chooseFile(new SaveFileDialog(), MeasurementFile.sFilter);
            if (sPath != null)
                saveMeasurement(sPath);
        }

        /// <summary>
        /// Writes the measurement with the vehicle data, comment and company address shown now.
        /// </summary>
        public bool saveMeasurement(string sPath)
        {
            // This expects hdrMeasurement to be set. The vehicle fields, comment and company
            // address are taken as they are now, not as they were at measuring time.
            this.hdrMeasurement.vehicle = vehicleData();
            this.hdrMeasurement.company = MeasurementFile.companyFromRegistry();
            this.hdrMeasurement.measurement.Type = this.measuredMode.ToString();
            this.hdrMeasurement.measurement.DateTime = this.dtMeasureTime;
            this.hdrMeasurement.measurement.Comment = this.txtComment_NOTRANS.Text;
            this.hdrMeasurement.app.Name = Application.ProductName;
            this.hdrMeasurement.app.Version = Application.ProductVersion;
            // Holding the lock stops packets from being added or replaced while the file is
            // written. The result is whatever MeasurementFile.save returns.
            lock (this.lbaRawPackets)
            {
                return MeasurementFile.save(sPath, this.hdrMeasurement, this.lbaRawPackets);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sPath = chooseFile(new OpenFileDialog(), MeasurementFile.sFilter);
            if (sPath != null)
                openMeasurement(sPath);
        }

        /// <summary>
        /// Shows a saved measurement as it was measured.
        /// </summary>
        public bool openMeasurement(string sPath)
        {
            List<byte[]> lPackets = new List<byte[]>();
            // Loads into a separate list, so a failed load (null header) returns false and leaves
            // the current measurement untouched.
            MeasurementDataSaveHeader hdr = MeasurementFile.load(sPath, lPackets);
            if (hdr == null)
                return false;
            this.hdrMeasurement = hdr;
            this.txtName_NOTRANS.Text = hdr.vehicle.partnerName;
            this.txtID_NOTRANS.Text = hdr.vehicle.id;
            this.txtKm_NOTRANS.Text = hdr.vehicle.km;
            this.txtComment_NOTRANS.Text = hdr.measurement.Comment;
            this.dtMeasureTime = hdr.measurement.DateTime;
            // Reverses the ToString written by saveMeasurement. An unknown name makes Enum.Parse
            // throw.
            this.measuredMode = (MeasureMode)Enum.Parse(typeof(MeasureMode), hdr.measurement.Type);
            // This also selects the menu item, so the next Dump uses the opened file's mode.
            setMeasureMode(this.measuredMode);
            lock (this.lbaRawPackets)
            {
                this.lbaRawPackets.Clear();
                this.lbaRawPackets.AddRange(lPackets);
            }
            showMeasurement();
            return true;
        }

        /// <summary>
        /// The report of the measurement shown, with the chart as its photo.
        /// </summary>
        public PDF_maker makeReport()
        {
            PDF_maker pdf = new PDF_maker();
            pdf.setVehicleData(vehicleData());
            pdf.setMeasureComment(this.txtComment_NOTRANS.Text);
            pdf.setMeasureTime(this.dtMeasureTime.ToString("yyyy.MM.dd HH:mm:ss"));
            // The photo is the last drawn chart, which may reflect trace toggles changed since
            // measuring.
            pdf.setPhoto(this.bmpChart);
            pdf.drawPdf();
            return pdf;
        }

        private void saveResultsAsPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Export needs a drawn chart, because the report uses it as its photo.
            string sPath = this.bmpChart == null ? null : chooseFile(new SaveFileDialog(), "PDF|*.pdf");
            if (sPath != null)
                makeReport().savePDF(sPath);
        }

        private void printReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.bmpChart != null)
            {
                PDF_maker pdf = makeReport();
                pdf.printPDFDialog(pdf.doc);
            }
        }

        private void companyDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edits go straight to the registry, and saveMeasurement reads them at the next save
            // through companyFromRegistry.
            using (CompanyBox box = new CompanyBox(this.trans.lTrans))
            {
                box.ShowDialog(this);
            }
        }

        #endregion
    }
}
