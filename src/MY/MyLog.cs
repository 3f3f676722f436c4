/*
 * Sends log output to a file in the per-user Documents folder; MyConsole writes every message
 * through the shared Logger.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using System;

namespace MY
{
    public class MyLog
    {
        /// <summary>
        /// Holds a bare name until InitLog sets the full path, which the --log switch then opens.
        /// </summary>
        public static string theLogFileName = "log.txt";
        public static Logger Logger = LogManager.GetCurrentClassLogger();
        public static void InitLog()
        {
            var aAppName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name ?? "signpades";
            // preferisco la cartella documenti per visibilità del file anziché la temp
            theLogFileName = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), aAppName), aAppName + "_log.txt");

            var config = new LoggingConfiguration();
            // The file is archived once it passes 99999 bytes and also daily, keeping three
            // archives. CreateDirs lets logging start before InitVars has made the folder.
            var logfile = new FileTarget("logfile")
            {
                FileName = theLogFileName,
                MaxArchiveFiles = 3,
                ArchiveAboveSize = 99999,
                CreateDirs = true,
                KeepFileOpen = true,
                MaxArchiveDays = 3,
                ArchiveEvery = NLog.Targets.FileArchivePeriod.Day
            };

            // Every level from Debug through Fatal goes to the file.
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile);

            // Apply config
            LogManager.Configuration = config;
        }
    }
}
