using System;
using System.Windows.Forms;

namespace CurrentTester2
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The exception reporter is started before the main form so that errors in form
            // construction are reported too.
            ExceptionReport.ExceptionReport.Start();

            Application.Run(new frmMain());
        }
    }
}
