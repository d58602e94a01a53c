/*
 * Checks the static Logger at level WARN: an error is written to debugging.log in the set folder,
 * and an info message is not. A log path that does not exist must not throw. The path and level
 * are reset at the end because Logger state is shared across tests.
 */
using System.IO;
using GenericLogger;
using Xunit;

namespace Tests
{
    public class LoggerTests
    {
        [Fact]
        public void MessageReachesFileAtItsLevelAndLowerLevelsWriteNothing()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "loggertest" + Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            Logger.setLogPath(sDir);
            // WARN allows error but suppresses info, which sits below it.
            Logger.setLogLevel((uint)Logger.LOGLEVEL.WARN);

            Logger.error("decoding fault");
            Logger.info("not written");

            // A folder that is not there: the messages go on without the file.
            Logger.setLogPath(Path.Combine(sDir, "missing"));
            Logger.error("no file");

            Logger.setLogPath(Path.GetTempPath());
            string sLog = File.ReadAllText(Path.Combine(sDir, "debugging.log"));
            // The written line contains the level and the message between semicolons.
            Assert.Contains(";;ERROR;decoding fault", sLog);
            Assert.DoesNotContain("not written", sLog);
            Logger.setLogLevel((uint)Logger.LOGLEVEL.DEBUG);
        }
    }
}
