using System;
using System.Linq;
using System.Windows.Forms;

namespace ErrorReportChild
{
    /// <summary>
    /// Test helper: starts ExceptionReport as the programs do, answers Yes to its question and dies
    /// of an unhandled exception.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ExceptionReport.ExceptionReport.Start();
            ExceptionReport.ExceptionReport.AddToBaseMessage("ErrorReportChild");
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (s, e) =>
            {
                // The only form is the question's box: answering ends its modal loop with Yes.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.DialogResult = DialogResult.Yes;
            };
            timer.Start();
            throw new InvalidOperationException("unhandled in ErrorReportChild");
        }
    }
}
