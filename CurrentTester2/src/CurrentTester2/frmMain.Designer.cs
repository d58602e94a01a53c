namespace CurrentTester2
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip_NOTRANS = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveResultsAsPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batteryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signalDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.companyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblName = new Design.PTLabel();
            this.lblID = new Design.PTLabel();
            this.lblKm = new Design.PTLabel();
            this.txtName_NOTRANS = new System.Windows.Forms.TextBox();
            this.txtID_NOTRANS = new System.Windows.Forms.TextBox();
            this.txtKm_NOTRANS = new System.Windows.Forms.TextBox();
            this.txtComment_NOTRANS = new System.Windows.Forms.TextBox();
            this.btnDump = new Design.PTButton();
            this.btnHalt = new Design.PTButton();
            this.lblMode = new Design.PTLabel();
            this.lblModeValue_NOTRANS = new Design.PTLabel();
            this.lblBatt = new Design.PTLabel();
            this.lblBattValue_NOTRANS = new Design.PTLabel();
            this.lblRbattInfo = new Design.PTLabel();
            this.lblStatus_NOTRANS = new Design.PTLabel();
            this.picChart_NOTRANS = new System.Windows.Forms.PictureBox();
            this.chkCurrent_NOTRANS = new ColorCheckBox();
            this.chkVoltage_NOTRANS = new ColorCheckBox();
            this.chkVoltage2_NOTRANS = new ColorCheckBox();
            this.chkVoltage3_NOTRANS = new ColorCheckBox();
            this.chkIgnition_NOTRANS = new ColorCheckBox();
            this.chkRpm_NOTRANS = new ColorCheckBox();
            this.chkFilter_NOTRANS = new ColorCheckBox();
            this.menuStrip_NOTRANS.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_NOTRANS
            // 
            this.menuStrip_NOTRANS.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip_NOTRANS.Location = new System.Drawing.Point(1, 27);
            this.menuStrip_NOTRANS.Size = new System.Drawing.Size(958, 24);
            this.menuStrip_NOTRANS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.functionToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveResultsAsPDFToolStripMenuItem,
            this.printReportToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.saveResultsAsPDFToolStripMenuItem.Name = "saveResultsAsPDFToolStripMenuItem";
            this.saveResultsAsPDFToolStripMenuItem.Click += new System.EventHandler(this.saveResultsAsPDFToolStripMenuItem_Click);
            this.printReportToolStripMenuItem.Name = "printReportToolStripMenuItem";
            this.printReportToolStripMenuItem.Click += new System.EventHandler(this.printReportToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.functionToolStripMenuItem.Name = "functionToolStripMenuItem";
            this.functionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentToolStripMenuItem,
            this.batteryToolStripMenuItem,
            this.signalDeviceToolStripMenuItem,
            this.generatorToolStripMenuItem});
            this.currentToolStripMenuItem.Name = "currentToolStripMenuItem";
            this.currentToolStripMenuItem.Tag = MeasureMode.CURRENT;
            this.currentToolStripMenuItem.Click += new System.EventHandler(this.functionMenuItem_Click);
            this.batteryToolStripMenuItem.Name = "batteryToolStripMenuItem";
            this.batteryToolStripMenuItem.Tag = MeasureMode.BATTERY;
            this.batteryToolStripMenuItem.Click += new System.EventHandler(this.functionMenuItem_Click);
            this.signalDeviceToolStripMenuItem.Name = "signalDeviceToolStripMenuItem";
            this.signalDeviceToolStripMenuItem.Tag = MeasureMode.SIGNALDEVICE;
            this.signalDeviceToolStripMenuItem.Click += new System.EventHandler(this.functionMenuItem_Click);
            this.generatorToolStripMenuItem.Name = "generatorToolStripMenuItem";
            this.generatorToolStripMenuItem.Tag = MeasureMode.GENERATOR;
            this.generatorToolStripMenuItem.Click += new System.EventHandler(this.functionMenuItem_Click);
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.companyDataToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.companyDataToolStripMenuItem.Name = "companyDataToolStripMenuItem";
            this.companyDataToolStripMenuItem.Click += new System.EventHandler(this.companyDataToolStripMenuItem_Click);
            // 
            // vehicle data and comment
            // 
            this.lblName.Name = "lblName";
            this.lblName.Location = new System.Drawing.Point(10, 62);
            this.lblName.Size = new System.Drawing.Size(80, 22);
            this.txtName_NOTRANS.Name = "txtName_NOTRANS";
            this.txtName_NOTRANS.Location = new System.Drawing.Point(95, 60);
            this.txtName_NOTRANS.Size = new System.Drawing.Size(150, 22);
            this.lblID.Name = "lblID";
            this.lblID.Location = new System.Drawing.Point(10, 92);
            this.lblID.Size = new System.Drawing.Size(80, 22);
            this.txtID_NOTRANS.Name = "txtID_NOTRANS";
            this.txtID_NOTRANS.Location = new System.Drawing.Point(95, 90);
            this.txtID_NOTRANS.Size = new System.Drawing.Size(150, 22);
            this.lblKm.Name = "lblKm";
            this.lblKm.Location = new System.Drawing.Point(10, 122);
            this.lblKm.Size = new System.Drawing.Size(80, 22);
            this.txtKm_NOTRANS.Name = "txtKm_NOTRANS";
            this.txtKm_NOTRANS.Location = new System.Drawing.Point(95, 120);
            this.txtKm_NOTRANS.Size = new System.Drawing.Size(150, 22);
            this.txtComment_NOTRANS.Name = "txtComment_NOTRANS";
            this.txtComment_NOTRANS.Multiline = true;
            this.txtComment_NOTRANS.Location = new System.Drawing.Point(10, 152);
            this.txtComment_NOTRANS.Size = new System.Drawing.Size(235, 70);
            // 
            // measuring
            // 
            this.btnDump.Name = "btnDump";
            this.btnDump.Location = new System.Drawing.Point(10, 232);
            this.btnDump.Size = new System.Drawing.Size(112, 32);
            this.btnDump.Click += new System.EventHandler(this.btnDump_Click);
            this.btnHalt.Name = "btnHalt";
            this.btnHalt.Location = new System.Drawing.Point(133, 232);
            this.btnHalt.Size = new System.Drawing.Size(112, 32);
            this.btnHalt.Click += new System.EventHandler(this.btnHalt_Click);
            this.lblMode.Name = "lblMode";
            this.lblMode.Location = new System.Drawing.Point(10, 276);
            this.lblMode.Size = new System.Drawing.Size(80, 22);
            this.lblModeValue_NOTRANS.Name = "lblModeValue_NOTRANS";
            this.lblModeValue_NOTRANS.Location = new System.Drawing.Point(95, 276);
            this.lblModeValue_NOTRANS.Size = new System.Drawing.Size(150, 40);
            this.lblBatt.Name = "lblBatt";
            this.lblBatt.Location = new System.Drawing.Point(10, 322);
            this.lblBatt.Size = new System.Drawing.Size(80, 22);
            this.lblBattValue_NOTRANS.Name = "lblBattValue_NOTRANS";
            this.lblBattValue_NOTRANS.Location = new System.Drawing.Point(95, 322);
            this.lblBattValue_NOTRANS.Size = new System.Drawing.Size(150, 44);
            this.lblRbattInfo.Name = "lblRbattInfo";
            this.lblRbattInfo.Location = new System.Drawing.Point(10, 372);
            this.lblRbattInfo.Size = new System.Drawing.Size(235, 70);
            this.lblStatus_NOTRANS.Name = "lblStatus_NOTRANS";
            this.lblStatus_NOTRANS.Location = new System.Drawing.Point(10, 522);
            this.lblStatus_NOTRANS.Size = new System.Drawing.Size(940, 22);
            // 
            // chart and trace toggles
            // 
            this.picChart_NOTRANS.Name = "picChart_NOTRANS";
            this.picChart_NOTRANS.Location = new System.Drawing.Point(260, 60);
            this.picChart_NOTRANS.Size = new System.Drawing.Size(690, 420);
            this.picChart_NOTRANS.BackColor = System.Drawing.Color.Black;
            this.chkCurrent_NOTRANS.Name = "chkCurrent_NOTRANS";
            this.chkCurrent_NOTRANS.Text = "I [A]";
            this.chkVoltage_NOTRANS.Name = "chkVoltage_NOTRANS";
            this.chkVoltage_NOTRANS.Text = "U [V]";
            this.chkVoltage2_NOTRANS.Name = "chkVoltage2_NOTRANS";
            this.chkVoltage2_NOTRANS.Text = "U2 [V]";
            this.chkVoltage3_NOTRANS.Name = "chkVoltage3_NOTRANS";
            this.chkVoltage3_NOTRANS.Text = "U3 [V]";
            this.chkIgnition_NOTRANS.Name = "chkIgnition_NOTRANS";
            this.chkIgnition_NOTRANS.Text = "Ign";
            this.chkRpm_NOTRANS.Name = "chkRpm_NOTRANS";
            this.chkRpm_NOTRANS.Text = "rpm";
            this.chkFilter_NOTRANS.Name = "chkFilter_NOTRANS";
            this.chkFilter_NOTRANS.Text = "Filter";
            // 
            // frmMain
            // 
            this.Name = "frmMain";
            this.Controls.Add(this.menuStrip_NOTRANS);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName_NOTRANS);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.txtID_NOTRANS);
            this.Controls.Add(this.lblKm);
            this.Controls.Add(this.txtKm_NOTRANS);
            this.Controls.Add(this.txtComment_NOTRANS);
            this.Controls.Add(this.btnDump);
            this.Controls.Add(this.btnHalt);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.lblModeValue_NOTRANS);
            this.Controls.Add(this.lblBatt);
            this.Controls.Add(this.lblBattValue_NOTRANS);
            this.Controls.Add(this.lblRbattInfo);
            this.Controls.Add(this.lblStatus_NOTRANS);
            this.Controls.Add(this.picChart_NOTRANS);
            this.Controls.Add(this.chkCurrent_NOTRANS);
            this.Controls.Add(this.chkVoltage_NOTRANS);
            this.Controls.Add(this.chkVoltage2_NOTRANS);
            this.Controls.Add(this.chkVoltage3_NOTRANS);
            this.Controls.Add(this.chkIgnition_NOTRANS);
            this.Controls.Add(this.chkRpm_NOTRANS);
            this.Controls.Add(this.chkFilter_NOTRANS);
            this.MainMenuStrip = this.menuStrip_NOTRANS;
            this.menuStrip_NOTRANS.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MenuStrip menuStrip_NOTRANS;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveResultsAsPDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batteryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signalDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem companyDataToolStripMenuItem;
        private Design.PTLabel lblName;
        private Design.PTLabel lblID;
        private Design.PTLabel lblKm;
        private System.Windows.Forms.TextBox txtName_NOTRANS;
        private System.Windows.Forms.TextBox txtID_NOTRANS;
        private System.Windows.Forms.TextBox txtKm_NOTRANS;
        private System.Windows.Forms.TextBox txtComment_NOTRANS;
        private Design.PTButton btnDump;
        private Design.PTButton btnHalt;
        private Design.PTLabel lblMode;
        private Design.PTLabel lblModeValue_NOTRANS;
        private Design.PTLabel lblBatt;
        private Design.PTLabel lblBattValue_NOTRANS;
        private Design.PTLabel lblRbattInfo;
        private Design.PTLabel lblStatus_NOTRANS;
        private System.Windows.Forms.PictureBox picChart_NOTRANS;
        private ColorCheckBox chkCurrent_NOTRANS;
        private ColorCheckBox chkVoltage_NOTRANS;
        private ColorCheckBox chkVoltage2_NOTRANS;
        private ColorCheckBox chkVoltage3_NOTRANS;
        private ColorCheckBox chkIgnition_NOTRANS;
        private ColorCheckBox chkRpm_NOTRANS;
        private ColorCheckBox chkFilter_NOTRANS;
    }
}
