/*
 * Application entry point: sets WinForms rendering defaults, starts exception reporting with
 * hardware info attached, then runs the main form's message loop until it closes.
 */
using Helper;
using System;
using System.Windows.Forms;

namespace CurrentTester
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
            ExceptionReport.ExceptionReport.Start();
            HWInfo.SetHWInfoToErrorReport();
            Application.Run(new frmMain());
        }
    }
}
