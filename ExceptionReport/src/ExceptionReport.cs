/*
 * Installs process-wide handlers for unhandled exceptions. When one occurs, the user gets a yes/no
 * prompt, and on yes a plain-text POST is sent with the accumulated base message, the exception
 * message and the stack trace. The process is then killed. Start wires the handlers, and
 * AddToBaseMessage can add context lines at any time before a failure.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Threading;



namespace ExceptionReport
{
    public class ExceptionReport
    {
        /// <summary>
        /// Context text put before every report; it only grows and is never cleared.
        /// </summary>
        static String basemessage="";

        public static void AddToBaseMessage(String s)
        {
            // Each call appends one line, so "A" then "B" gives "A", newline, "B", newline.
            basemessage += s;
            basemessage += Environment.NewLine;
        }

        public static void Start()
        {
            // WinForms requires this before any window or control is created, or it throws.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            Application.ThreadException += new ThreadExceptionEventHandler(OnGuiUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
                HandleUnhandledException(e.ExceptionObject);
        }

        private static void OnGuiUnhandledException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }


        private static void HandleUnhandledException(object o)
        {
            // A thrown object that is not an Exception skips the prompt and the kill.
            Exception ex = o as Exception;
            if (ex != null)
            {
                DialogResult dr =MessageBox.Show("Küldhetem a szervernek?","Error",MessageBoxButtons.YesNo);
                  if (dr==DialogResult.Yes)
                  {  HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://errors.example:8080/posterror");
                req.ContentType = "text/plain";
                req.Method = "POST";
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(req.GetRequestStream()))
                    {
                        String content = basemessage+ex.Message+ Environment.NewLine +ex.StackTrace;
                        streamWriter.Write(content);
                        streamWriter.Flush();
                        streamWriter.Close();

                    }
                    // Waits for the server's reply and discards it; any failure here or in sending
                    // is swallowed.
                    using (StreamReader sr = new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()))
                    {
                        sr.ReadToEnd();
                    }
                }
                catch (Exception)
                {

                }
                  }

                // Runs whether the user chose No, the send failed, or it succeeded.
                Process.GetCurrentProcess().Kill();
            }
        }
    }
}
