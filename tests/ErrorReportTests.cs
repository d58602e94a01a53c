/*
 * Runs the error-report path end to end in separate processes. A free loopback port is chosen, and
 * a Python error server is started on it that writes each received report into a fresh temporary
 * folder. The ErrorReportChild helper then runs under mono with http_proxy pointing at that port,
 * so HTTP requests that honour the proxy variable reach the local server. After the child exits,
 * exactly one report must exist, holding the base message, the exception text and the throwing
 * frame.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    public class ErrorReportTests
    {
        [Fact]
        public void AnsweredYesTheReportReachesTheErrorServerAndTheProcessEnds()
        {
            string sDir = Path.GetDirectoryName(typeof(ErrorReportTests).Assembly.Location);
            string sReports = Path.Combine(Path.GetTempPath(), "reports" + Path.GetRandomFileName());
            // Binding to port 0 makes the OS choose a free port; the listener is stopped at once
            // so the server can take the port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int iPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            using (Process server = Process.Start(new ProcessStartInfo("python3", "errorserver.py " + sReports + " " + iPort) { UseShellExecute = false, WorkingDirectory = sDir }))
            {
                try
                {
                    // A fixed pause gives the server time to start listening before the child
                    // sends its report.
                    Thread.Sleep(1000);
                    ProcessStartInfo psi = new ProcessStartInfo("mono", "ErrorReportChild.exe") { UseShellExecute = false, WorkingDirectory = sDir };
                    psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + iPort;
                    using (Process child = Process.Start(psi))
                    {
                        // The child must end within 20 seconds; if it hangs in its question box,
                        // this fails instead of blocking the run.
                        Assert.True(child.WaitForExit(20000));
                    }
                    string[] saReports = Directory.GetFiles(sReports);
                    Assert.Single(saReports);
                    string sReport = File.ReadAllText(saReports[0]);
                    Assert.StartsWith("ErrorReportChild", sReport);
                    Assert.Contains("unhandled in ErrorReportChild", sReport);
                    Assert.Contains("at ErrorReportChild.Program.Main", sReport);
                }
                finally
                {
                    // Killing the server in finally stops it even when an assertion above fails.
                    server.Kill();
                }
            }
        }
    }
}
