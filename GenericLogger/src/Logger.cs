/*
 * Writes timestamped, semicolon-separated log lines to files and raises the Logging event with the
 * same text. Each severity method checks the configured level and then calls log, which appends
 * through one shared StreamWriter. That writer is opened by setLogPath, or on the first message if
 * it is still null, and every line is flushed. debug4hour instead goes through log4hour, which
 * opens, appends to and closes a file named for the current hour on every call. When log hits an
 * IOException, the message goes to the console and the event is still raised.
 */
using System;
using System.Text;
using System.IO;

namespace GenericLogger
{
    public static class Logger
    {
        /// <summary>
        /// A message passes when the configured level is at least its severity's value. For
        /// example, WARN=3 lets FATAL, ERROR and WARN through, while ALL=6 lets every severity
        /// through.
        /// </summary>
        public enum LOGLEVEL : uint
        {
            OFF=0,
            FATAL=1,
            ERROR=2,
            WARN=3,
            INFO=4,
            DEBUG=5,
            ALL=6,
        }

        // Logging events handler
        public delegate void LoggingHandler(string log);
        /// <summary>
        /// Handlers get the same line that goes to the file, except that it has no trailing
        /// newline.
        /// </summary>
        public static event LoggingHandler Logging;

        static string logFilePath = "";				            // log path
        static string logFileName = "debugging.log";            // log file name
        private static StreamWriter fileWrite;			        // output file stream
        /// <summary>
        /// setLogLevel stores any uint unchecked, so values above 6 act like ALL.
        /// </summary>
        static uint logLevel= (uint) LOGLEVEL.DEBUG;            // log szint

        private static void log(string sLogLevel, string sMessage)
        {
            if (logLevel != (uint) LOGLEVEL.OFF)
            {
                // The timestamp is taken once so the file line and the event text carry the same
                // time.
                String Date = DateTime.Now.ToString("yyyy.MM.dd.HH:mm:ss.fff");
                try
                {
                    // The writer is null if setLogPath was never called or its open failed, so the
                    // first message retries the open in append mode.
                    if (fileWrite==null)
                    {
                        fileWrite = new StreamWriter(Path.Combine(logFilePath, logFileName), true, Encoding.UTF8);
                    }
                    // The line format is time, an empty field, level and message, as in
                    // "<time>;;INFO;text".
                    fileWrite.Write(Date + ";;" + sLogLevel + ";" + sMessage + Environment.NewLine);
                    // Each line is flushed so it reaches the file even though this code never
                    // closes the writer itself.
                    fileWrite.Flush();
                }
                catch (IOException)
                {
                    // Nem lehet fájlba írni
                    Console.WriteLine("Cannot write to logfile... --->" + sMessage + " <---  ");
                }
                if (Logging != null)
                {
                    Logging(Date + ";;" + sLogLevel + ";" + sMessage);
                }       
            }
        }

        /// <summary>
        /// The file name changes with the hour, so lines roll into a new file each hour and no
        /// handle stays open between calls.
        /// </summary>
        private static void log4hour(string sLogLevel, string sMessage)
        {
            if (logLevel != (uint)LOGLEVEL.OFF)
            {
                string Date = DateTime.Now.ToString("yyyy.MM.dd.HH:mm:ss.fff");
                string fileName = DateTime.Now.ToString("yyyyMMddHH") + ".log"; //2009112611.log
                string DirStr = logFilePath + @"LOG\";

                try
                {
                    if (!Directory.Exists(DirStr))
                        Directory.CreateDirectory(DirStr);
                    StreamWriter sw = new StreamWriter(DirStr + fileName, true, Encoding.UTF8);
                    // The file line uses a single ';' after the time, while the event text below
                    // uses ';;'.
                    sw.Write(Date + ";" + sLogLevel + ";" + sMessage + Environment.NewLine);
                    sw.Close();
                }
                catch
                {
                    // Nem lehet fájlba írni
                    Console.WriteLine("Logging error... --->" + sMessage + " <---  ");
                }
                if (Logging != null)
                {
                    Logging(Date + ";;" + sLogLevel + ";" + sMessage);
                }
            }
        }
        
        private static String callerCalculator(String stackTraceString)
        {
            String[] array = stackTraceString.Split('\n');
            String[] arrayPathParts = array[2].Split('\\');
            return arrayPathParts[arrayPathParts.Length - 1].Replace('\r', ' ').Replace(',', ';').Replace("sor", "Line").Replace(" ", "");
        }

        public static void setLogPath(String logPath)
        {
            logFilePath = logPath;
            try
            {
                if (fileWrite != null)
                {
                    // The old writer is closed first so the old file is released before the new
                    // one opens; if the new one can't be opened, the next message tries again.
                    fileWrite.Close();
                    fileWrite = null;
                }
                // The file opens in append mode, so an existing log at the new path keeps its
                // earlier lines.
                fileWrite = new StreamWriter(Path.Combine(logFilePath, logFileName), true, Encoding.UTF8);
            }
            catch (IOException)
            {
                // Nem lehet létrehozni a fájlt
                Console.WriteLine("Cannot create logfile... --->" + logFileName + " <---  ");
            }
        }

        public static void setLogLevel(uint logLevelSetting)
        {
            logLevel = logLevelSetting;
        }
        
        public static void fatal(String message)
        {
            // FATAL passes at every level except OFF.
            if (logLevel >= (uint) LOGLEVEL.FATAL)
            {
                log("FATAL", message);
            }
        }
        public static void error(String message)
        {
            if (logLevel >= (uint)LOGLEVEL.ERROR)
            {
                log("ERROR", message);
            }
        }
        public static void warn(String message)
        {
            if (logLevel >= (uint)LOGLEVEL.WARN)
            {
                log("WARN", message);
            }
        }
        public static void info(String message)
        {
            if (logLevel >= (uint)LOGLEVEL.INFO)
            {
                log("INFO", message);
            }
        }
        public static void debug(String message)
        {
            if (logLevel >= (uint)LOGLEVEL.DEBUG)
            {
                log("DEBUG", message);
            }
        }

        /// <summary>
        /// Only the OFF check in log4hour applies here, and logType is written as the level field
        /// exactly as given.
        /// </summary>
        public static void debug4hour(string logType, String message)
        {
            log4hour(logType, message);
        }
    }
}
