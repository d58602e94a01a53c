/*
 * Shows one form from each of two UI libraries and pumps messages once, so load-time code runs.
 * Then it checks that the static font holders are filled and that controls use them. Assert.Same
 * compares references, so a control must hold the very font instance the holder exposes, not an
 * equal copy.
 */
using System.Linq;
using System.Windows.Forms;
using Design;
using MIROVIA;
using Xunit;

namespace Tests
{
    public class FormTests
    {
        class TestForm : PTForm
        {
            public TestForm() : base("Test") { }
        }

        [Fact]
        public void PTFormLoadsFontsAndBuildsItsFrame()
        {
            using (TestForm form = new TestForm())
            {
                form.Show();
                // DoEvents lets the messages queued by Show, including Load, run before anything
                // is checked.
                Application.DoEvents();
                Assert.NotNull(PTFont.fontUbuntu);
                Assert.NotNull(PTFont.fontFlaticonS);
                // The close and minimize buttons must be direct children of the form, not nested
                // in another container.
                Assert.Contains(form.buttonClose, form.Controls.Cast<Control>());
                Assert.Contains(form.buttonMinimize, form.Controls.Cast<Control>());
                Assert.Same(PTFont.fontFlaticonS, form.buttonClose.Font);
                form.Close();
            }
        }

        [Fact]
        public void MiroviaForm1ShowsItsControlsInTheLoadedFonts()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Application.DoEvents();
                Assert.NotNull(Fonts.fontHeading_L);
                HTTextBox textBox = form.Controls.OfType<HTTextBox>().Single();
                Assert.Same(Fonts.fontLabel_M, textBox.Font);
                Assert.Same(Fonts.fontElectro_M, form.Controls.OfType<HTBtnElectroM>().Single().Font);
                // Every yellow button must stay under 100 pixels high after layout in the loaded
                // fonts.
                Assert.True(form.Controls.OfType<HTBtnYellow>().All(b => b.Height < 100));
                // The main menu must draw through the custom renderer rather than the default one.
                Assert.IsType<HTMenuRenderer>(form.MainMenuStrip.Renderer);
                form.Close();
            }
        }
    }
}
