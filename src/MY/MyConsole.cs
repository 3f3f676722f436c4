/*
 * Routes all user-facing output. Messages go to the console unless silent mode is on, and they are
 * always written to the log. The exit helpers print a message and end the process with a fixed
 * code.
 */
namespace MY
{
    using System;
    using static MY.STRINGS;
    using static MY.MyShell;

    public class MyConsole
    {
        public static void ExitAppWithErrorMsg(string anExitMsg)
        {
            WriteError(anExitMsg);
            // Exit code -1 marks failure; ExitAppWithMsg and LaunchFileAndExitApp exit with 0.
            Environment.Exit(-1);
        }

        public static void ExitAppWithMsg(string anExitMsg)
        {
            WriteLine(anExitMsg);
            Environment.Exit(0);
        }

        public static void LaunchFileAndExitApp(string aFileName)
        {
            ShellOpen(aFileName);
            Environment.Exit(0);
        }

        public static void ShowTitle()
        {
            // Falls back to fixed text when the assembly name or version is unavailable.
            var aVersion = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString() ?? "1.0.0";
            var aAppName = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Name ?? "signpades";
            WriteLine("**************************************************************************************");
            WriteLine($"*** {aAppName} - {aVersion}");
            WriteLine(STRINGS.ConsoleCopyright);
            WriteLine("**************************************************************************************");
        }

        public static void ShowHelp()
        {
            // Writes straight to the console, so help appears even in silent mode and is not
            // logged. The values shown are the persisted settings.
            Console.WriteLine(STRINGS.ConsoleHelp);
            Console.WriteLine(STRINGS.OptionsSilent + MyOptions.GetAutoSilentState());
            Console.WriteLine(STRINGS.OptionsBottomPage + MyOptions.GetBottomPageState());
            Console.WriteLine(STRINGS.OptionsPage + MyOptions.GetPage().ToString());
            Console.WriteLine(STRINGS.OptionsTextSize + MyOptions.GetTextSize().ToString());
            Console.WriteLine(STRINGS.OptionsImageSize + MyOptions.GetImageSize().ToString());
            Console.WriteLine(STRINGS.OptionsMarginSize + MyOptions.GetMarginSize().ToString());
            Console.WriteLine(STRINGS.OptionsSignFile + MyOptions.GetSignFile());
            Console.WriteLine(STRINGS.ConsoleLanguage + System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName);
        }

        public static void WriteLine(string s)
        {
            if (!MyOptions.bSilent)
                Console.WriteLine(s);
            MyLog.Logger.Info(s);
        }

        public static void WriteError(string s)
        {
            if (!MyOptions.bSilent)
                Console.Error.WriteLine(STRINGS.ConsoleError + StringExt.HeadAndTail(s, 60));
            MyLog.Logger.Error(s);
        }

        public static void WritePaddedError(string s)
        {
            if (!MyOptions.bSilent)
                Console.Error.WriteLine(@"       " + STRINGS.ConsoleError + s);
            MyLog.Logger.Error(s);
        }
    }
}
