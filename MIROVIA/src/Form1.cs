/*
 * Fills the main window with a sample of the themed controls: once the base form has loaded, it
 * adds a menu strip with File and Exit, and eleven controls in a two-column grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIROVIA
{
    /// <summary>
    /// Main window: one of each of the part's own controls on the HTForm background.
    /// </summary>
    public class Form1 : HTForm
    {
        public Form1() : base("MIROVIA")
        {
            // Sized for the grid below: the second column ends at x 320 + 260 = 580, and the sixth
            // row ends at y 340 + 40 = 380.
            this.ClientSize = new Size(640, 420);
        }

        /// <summary>
        /// The controls are made after base.OnLoad, which loads the fonts they read in their
        /// constructors.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            MenuStrip menuStrip = new MenuStrip();
            menuStrip.Renderer = new HTMenuRenderer();
            menuStrip.ForeColor = HTColor.HTGrayText;
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("File");
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, a) => this.Close()));
            menuStrip.Items.Add(fileMenu);
            // MainMenuStrip only marks the strip as the form's menu; adding it to Controls at the
            // end shows it.
            this.MainMenuStrip = menuStrip;

            Control[] controls =
            {
                new HTHeadingL { Text = "Heading" },
                new HTLabelM { Text = "Label" },
                new HTLabelBoldM { Text = "Bold label" },
                new HTDigitL { Text = "12.60" },
                new HTElectroM { Text = "Electro" },
                new HTIconM { Text = "a" },
                new HTTextBox { Text = "Text box" },
                new HTBtnYellow { Text = "Yellow" },
                new HTBtnIconM { Text = "a" },
                new HTBtnElectroM { Text = "Electro" },
                new RoundedButton { Text = "Rounded" },
            };
            for (int i = 0; i < controls.Length; i++)
            {
                // Six rows per column, 60 apart from y 40, and columns 300 apart from x 20: index
                // 7 gives column 1, row 1, so (320, 100).
                controls[i].Location = new Point(20 + (i / 6) * 300, 40 + (i % 6) * 60);
                controls[i].Size = new Size(260, 40);
                this.Controls.Add(controls[i]);
            }
            this.Controls.Add(menuStrip);
        }
    }
}
