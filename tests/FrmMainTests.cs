/*
 * Drives the main form against the UsbHidDevice class, which reads its device from the folder
 * named by USBHID_DEVICE. showForm sets that variable before building the form, so each test
 * chooses the sample folder or no device at all. Device packets are raised on a background thread,
 * so tests wait with waitFor, which keeps the message loop pumping. The tests then read results
 * through named controls and menu items. Measurements are also saved to and loaded from temporary
 * .ctm files, and a PDF report is checked through pdftotext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CurrentTester2;
using Helper;
using Helper.Registry;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, which matters because USBHID_DEVICE
    /// and the registry language are process-wide.
    /// </summary>
    [Collection("device")]
    public class FrmMainTests
    {
        static frmMain showForm(string sDevice)
        {
            // The variable must be set before the form is built, because the device reads the
            // folder when it connects; null means nothing is plugged in.
            Environment.SetEnvironmentVariable("USBHID_DEVICE", sDevice);
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Polls done while pumping messages and stops on success or at the time limit, without
        /// failing; the caller asserts afterwards. waitFor(() =&gt; false, n) is therefore a plain
        /// pumped delay of n ms.
        /// </summary>
        static void waitFor(Func<bool> done, int iMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < iMs)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static Control control(Form form, string sName)
        {
            // Looks only at the form's direct children by Name; a nested control gives null here.
            return form.Controls[sName];
        }

        /// <summary>
        /// Collects every menu item at every depth: the list grows while it is walked, so each
        /// item's drop-down children are appended and visited in turn.
        /// </summary>
        static ToolStripMenuItem menuItem(frmMain form, string sName)
        {
            List<ToolStripMenuItem> items = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().ToList();
            for (int i = 0; i < items.Count; i++)
                items.AddRange(items[i].DropDownItems.OfType<ToolStripMenuItem>());
            // Single throws if no item, or more than one, has the name.
            return items.Single(i => i.Name == sName);
        }

        [Fact]
        public void MeasurementFromStartToStopDrawsTheChartAndShowsRbatt()
        {
            using (frmMain form = showForm(USBHardwareTests.SampleFolder))
            {
                // The status text shows the product once the device has connected; the serial is
                // expected to be shown alongside it.
                waitFor(() => control(form, "lblStatus_NOTRANS").Text.Contains("Mototest 1200"), 10000);
                Assert.Contains("MT1200-000001", control(form, "lblStatus_NOTRANS").Text);

                ((Button)control(form, "btnDump")).PerformClick();
                // About 1.5 s of pumped time lets the streamed D recording reach the form before
                // Stop halts the stream.
                waitFor(() => false, 1500);
                ((Button)control(form, "btnHalt")).PerformClick();

                Assert.NotNull(((PictureBox)control(form, "picChart_NOTRANS")).Image);
                // The sample battery has 8 mOhm inside.
                string sBatt = control(form, "lblBattValue_NOTRANS").Text;
                // The value must start with 8.x or 9.x mOhm and also contain the terminal voltage
                // 12.6.
                Assert.Matches(@"^[89]\.\d mOhm", sBatt);
                Assert.Contains("12.6", sBatt);

                // A trace toggle draws the chart anew.
                PictureBox chart = (PictureBox)control(form, "picChart_NOTRANS");
                System.Drawing.Image imgBefore = chart.Image;
                ((CheckBox)control(form, "chkFilter_NOTRANS")).Checked = true;
                // A new Image instance proves the chart was redrawn, not just invalidated.
                Assert.NotSame(imgBefore, chart.Image);

                // The Function menu picks the next measurement's mode: the shown one stays D.
                menuItem(form, "generatorToolStripMenuItem").PerformClick();
                ((CheckBox)control(form, "chkFilter_NOTRANS")).Checked = false;
                // The battery text is unchanged after the mode switch and the filter toggle, so
                // the loaded result is not recomputed for the new mode.
                Assert.Equal(sBatt, control(form, "lblBattValue_NOTRANS").Text);
                form.Close();
            }
        }

        [Fact]
        public void UnpluggedDeviceShowsTheUnpluggedText()
        {
            Asm asm = new Asm();
            // Stores English first so the unplugged text matches, whatever language an earlier
            // test stored.
            new RegistryHandler(asm.AssemblyCompany, asm.AssemblyProduct).setRegString(Constant.Reg_DefLang, "English");
            using (frmMain form = showForm(null))
            {
                waitFor(() => false, 300);
                // 300 ms of pumping gives the form time to show its status with no device present.
                Assert.Equal("Device is unplugged", control(form, "lblStatus_NOTRANS").Text);
                // With no device Start measures nothing, so Stop has nothing to halt.
                ((Button)control(form, "btnDump")).PerformClick();
                ((Button)control(form, "btnHalt")).PerformClick();
                // The status text must be unchanged after Start and Stop.
                Assert.Equal("Device is unplugged", control(form, "lblStatus_NOTRANS").Text);
                form.Close();
            }
        }

        [Fact]
        public void LanguageSwitchTranslatesFormAndMenuAndIsKept()
        {
            using (frmMain form = showForm(null))
            {
                ToolStripMenuItem language = menuItem(form, "languageToolStripMenuItem");
                // The language menu must list exactly these two entries, in this order.
                Assert.Equal(new[] { "English", "Magyar" }, language.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                language.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Magyar").PerformClick();
                // Switching translates labels, menu items and the _NOTRANS status label's text at
                // once, without reopening the form.
                Assert.Equal("Név", control(form, "lblName").Text);
                Assert.Equal("Fájl", menuItem(form, "fileToolStripMenuItem").Text);
                Assert.Equal("Nincs csatlakoztatva az eszköz", control(form, "lblStatus_NOTRANS").Text);
                // The close button's text must be "a" after the switch.
                Assert.Equal("a", form.buttonClose.Text);
                form.Close();
            }
            Asm asm = new Asm();
            // The choice is stored as the language's English name, not its menu text.
            Assert.Equal("Hungarian", new RegistryHandler(asm.AssemblyCompany, asm.AssemblyProduct).getRegString(Constant.Reg_DefLang, ""));
            // A new form opens straight in the stored language; switching back then gives English
            // labels again.
            using (frmMain form = showForm(null))
            {
                Assert.Equal("Név", control(form, "lblName").Text);
                menuItem(form, "languageToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "English").PerformClick();
                Assert.Equal("Name", control(form, "lblName").Text);
                form.Close();
            }
        }

        [Fact]
        public void FunctionMenuPicksTheDumpModeOfTheMeasurement()
        {
            using (frmMain form = showForm(USBHardwareTests.SampleFolder))
            {
                waitFor(() => control(form, "lblStatus_NOTRANS").Text.Contains("Mototest 1200"), 10000);
                menuItem(form, "generatorToolStripMenuItem").PerformClick();
                // The Function menu items act as a radio group: checking the generator item
                // unchecks the current item.
                Assert.True(menuItem(form, "generatorToolStripMenuItem").Checked);
                Assert.False(menuItem(form, "currentToolStripMenuItem").Checked);
                Assert.Equal("Alternator", control(form, "lblModeValue_NOTRANS").Text);

                ((Button)control(form, "btnDump")).PerformClick();
                // One second of pumped time lets the G recording stream in before Stop.
                waitFor(() => false, 1000);
                ((Button)control(form, "btnHalt")).PerformClick();
                // The device sent its G recording: no battery result for it.
                Assert.Equal("-", control(form, "lblBattValue_NOTRANS").Text);
                // A random name in the temp folder keeps separate runs from reading each other's
                // files.
                string sPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ctm");
                Assert.True(form.saveMeasurement(sPath));
                List<byte[]> packets = new List<byte[]>();
                Assert.Equal("GENERATOR", MeasurementFile.load(sPath, packets).measurement.Type);
                // packets[0] is compared with the second line of G.txt; the bytes are written as
                // lowercase hex without dashes to match the file's text.
                Assert.Equal(File.ReadAllLines(Path.Combine(USBHardwareTests.SampleFolder, "G.txt"))[1], BitConverter.ToString(packets[0]).Replace("-", "").ToLower());
                form.Close();
            }
        }

        /// <summary>
        /// A saved file of the sample D recording with vehicle data and a comment.
        /// </summary>
        static string sampleFile()
        {
            // Lines starting with # are skipped, as the device does, and each remaining hex line
            // becomes one packet.
            List<byte[]> packets = File.ReadAllLines(Path.Combine(USBHardwareTests.SampleFolder, "D.txt"))
                .Where(l => !l.StartsWith("#")).Select(l => Helper.USB.ByteHelper.StringToByteArray(l)).ToList();
            MeasurementDataSaveHeader header = new MeasurementDataSaveHeader();
            header.vehicle.partnerName = "Kovacs Bela";
            header.vehicle.id = "ABC-123";
            header.vehicle.km = "45000";
            header.measurement.Type = "BATTERY";
            // A fixed timestamp makes the round-trip comparison of DateTime below exact.
            header.measurement.DateTime = new DateTime(2026, 12, 1, 10, 30, 0);
            header.measurement.Comment = "Starter check";
            string sPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ctm");
            Assert.True(MeasurementFile.save(sPath, header, packets));
            return sPath;
        }

        [Fact]
        public void SaveThenOpenRestoresHeaderAndSamples()
        {
            string sPath = sampleFile();
            using (frmMain form = showForm(null))
            {
                // Opening fills the vehicle fields, the comment and the mode menu from the header,
                // and recomputes the battery value from the stored samples.
                Assert.True(form.openMeasurement(sPath));
                Assert.Equal("ABC-123", control(form, "txtID_NOTRANS").Text);
                Assert.Equal("Starter check", control(form, "txtComment_NOTRANS").Text);
                Assert.True(menuItem(form, "batteryToolStripMenuItem").Checked);
                Assert.Matches(@"^[89]\.\d mOhm", control(form, "lblBattValue_NOTRANS").Text);

                string sPath2 = sPath + "2";
                control(form, "txtKm_NOTRANS").Text = "46000";
                // The edited km and the menu switch come before saving, to show which of them
                // reach the new file.
                menuItem(form, "generatorToolStripMenuItem").PerformClick();
                Assert.True(form.saveMeasurement(sPath2));
                List<byte[]> l1 = new List<byte[]>(), l2 = new List<byte[]>();
                MeasurementFile.load(sPath, l1);
                MeasurementDataSaveHeader h2 = MeasurementFile.load(sPath2, l2);
                Assert.Equal("46000", h2.vehicle.km);
                // The saved type stays BATTERY even though the menu now shows generator, while the
                // edited km is saved.
                Assert.Equal("BATTERY", h2.measurement.Type);
                Assert.Equal("Kovacs Bela", h2.vehicle.partnerName);
                Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), h2.measurement.DateTime);
                // The samples are written back byte for byte: every packet of both files gives the
                // same hex string.
                Assert.Equal(l1.Select(b => BitConverter.ToString(b)), l2.Select(b => BitConverter.ToString(b)));
                form.Close();
            }
            // Loading a file that does not exist returns null rather than throwing.
            Assert.Null(MeasurementFile.load(sPath + "missing", new List<byte[]>()));
        }

        [Fact]
        public void CompanyDialogValuesVehicleDataCommentAndChartReachThePdf()
        {
            string sPath = sampleFile();
            using (frmMain form = showForm(null))
            {
                Assert.True(form.openMeasurement(sPath));
                // The company box takes its translations from a separate registry store, and Save
                // keeps the typed company values for the report.
                using (CompanyBox box = new CompanyBox(new Translations(new RegistryHandler("t", "t")).lTrans))
                {
                    box.Show();
                    box.Controls["txtCompanyName_NOTRANS"].Text = "Sample Garage Ltd";
                    box.Controls["txtCity_NOTRANS"].Text = "Szeged";
                    ((Button)box.Controls["btnSave"]).PerformClick();
                }
                string sPdf = sPath + ".pdf";
                // makeReport builds its report from the open measurement and the saved company
                // values.
                Assert.True(form.makeReport().savePDF(sPdf));
                // pdftotext prints the PDF's text to standard output, and the whole output is read
                // before waiting for the process to exit.
                Process p = Process.Start(new ProcessStartInfo("pdftotext", sPdf + " -") { UseShellExecute = false, RedirectStandardOutput = true });
                string sText = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Contains("Sample Garage Ltd", sText);
                Assert.Contains("Szeged", sText);
                Assert.Contains("ABC-123", sText);
                Assert.Contains("Starter check", sText);
                // An image object in the raw PDF shows that the chart was embedded.
                Assert.Contains("/Subtype/Image", File.ReadAllText(sPdf));
                form.Close();
            }
        }
    }
}
