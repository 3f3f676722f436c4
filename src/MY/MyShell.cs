/*
 * Hands a file to the desktop's default application (on Linux, xdg-open).
 */
using System.Diagnostics;
using static MY.MyConsole;

namespace MY
{
    public class MyShell
    {
        public static void ShellOpen(string file)
        {
            try
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (System.Exception ex)
            {
                WriteError(STRINGS.FileGenericError + file + " " + ex.Message);
            }
        }
    }
}
