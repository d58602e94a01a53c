/*
 * Edits the service company's address held in PTRegistry. The constructor builds a fixed dialog
 * with one label and one text box per registry key, paired by index, and fills each box from the
 * registry. Clicking Save, or pressing Enter through AcceptButton, writes every box back under its
 * key and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CurrentTester2
{
    /// <summary>
    /// Shows and stores the service company's address in PTRegistry, where the PDF header reads it.
    /// </summary>
    class CompanyBox : Form
    {
        /// <summary>
        /// Parallel to saLabels: entry i of each array forms row i, so both must keep the same
        /// length and order.
        /// </summary>
        static readonly string[] saKeys = { "CompanyName", "Street", "ZIP", "City", "Phone", "Email", "Web" };
        static readonly string[] saLabels = { "labelCCompany", "labelCStreet", "labelCZIP", "labelCCity", "labelCPhone", "labelCEmail", "labelCWeb" };

        PTRegistry myReg = new PTRegistry();
        TextBox[] txtValues = new TextBox[saKeys.Length];

        public CompanyBox(LabelTrans lTrans)
        {
            this.Name = "CompanyBox";
            this.Text = lTrans.getValue(GlobalVars.sDefaultLang, "CompanyBoxBoxTitle");
            this.ClientSize = new Size(420, 290);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;

            Label labelCTitle = new Label();
            labelCTitle.Name = "labelCTitle";
            labelCTitle.Location = new Point(10, 10);
            labelCTitle.Size = new Size(400, 22);
            this.Controls.Add(labelCTitle);
            for (int i = 0; i < saKeys.Length; i++)
            {
                Label label = new Label();
                label.Name = saLabels[i];
                // Row i starts at y = 42 + 30·i, so the seventh row (i = 6) sits at y = 222 and
                // ends above the Save button at y = 252.
                label.Location = new Point(10, 42 + i * 30);
                label.Size = new Size(140, 22);
                this.Controls.Add(label);
                this.txtValues[i] = new TextBox();
                // The _NOTRANS suffix keeps the translation from overwriting the value loaded from
                // the registry, as with frmMain's frame buttons.
                this.txtValues[i].Name = "txt" + saKeys[i] + "_NOTRANS";
                this.txtValues[i].Location = new Point(155, 40 + i * 30);
                this.txtValues[i].Size = new Size(255, 22);
                this.txtValues[i].Text = this.myReg.getRegistry(saKeys[i]);
                this.Controls.Add(this.txtValues[i]);
            }
            Button btnSave = new Button();
            btnSave.Name = "btnSave";
            btnSave.Location = new Point(310, 252);
            btnSave.Size = new Size(100, 28);
            btnSave.Click += btnSave_Click;
            this.Controls.Add(btnSave);
            this.AcceptButton = btnSave;
            // This runs last because it sets the title label, the row labels and the Save button
            // by control name, and those controls get no text of their own here.
            lTrans.AutoTranslateForm(this);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Every key is written, including unchanged or empty boxes.
            for (int i = 0; i < saKeys.Length; i++)
                this.myReg.setRegistry(saKeys[i], this.txtValues[i].Text);
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
