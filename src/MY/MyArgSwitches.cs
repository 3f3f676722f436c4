/*
 * Applies command-line switches in the order given, before any file is signed. Each argument is
 * lowercased and tested against every switch, so a file path matches none and passes through
 * unchanged. Informational switches open a file or print output and then end the process, so later
 * arguments are never handled. Most option switches set the MyOptions field used for this run and
 * also persist it with AddOrUpdateAppSettings for later runs, then echo the stored value read back
 * through the MyOptions getters.
 */
using static MY.MyConsole;
using static MY.MyCertificates;
using static MY.STRINGS;
using static MY.MyInit;
using static MY.MyLog;
using static MY.MyOptions;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;

namespace MY
{
    public class MyArgSwitches
    {
        public static void ProcessSwitches(string[] args)
        {
            foreach (var arg1 in args)
            {
                // Lowercasing makes switches case-insensitive. The value-carrying switches below
                // parse this same lowercased text.
                var arg = arg1.ToLower();

                // verifica help e licenze
                if (arg.Equals("--help") || arg.Equals("-h"))
                { ShowHelp(); ExitAppWithMsg(""); }

                // Opens the log file with the shell and exits. If the log is absent, the run ends
                // with an error and exit code -1.
                if (arg == "--log")
                {
                    if (System.IO.File.Exists(theLogFileName))
                        LaunchFileAndExitApp(theLogFileName);
                    else
                        ExitAppWithErrorMsg($"{FileNotExists}{theLogFileName}");
                }

                if (arg.Equals("--license") || arg.Equals("-l"))
                {
                    // The Italian file is chosen only when the installed UI language is Italian;
                    // every other language gets the English one. These paths are absolute because
                    // InitVars has already run.
                    var hfile = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it"
                        ? licenza_FILE : license_FILE;
                    if (System.IO.File.Exists(hfile))
                        LaunchFileAndExitApp(hfile);
                    else
                        ExitAppWithErrorMsg($"{FileNotExists}{hfile}");
                }

                if (arg.Equals("--readme") || arg.Equals("-r"))
                {
                    var hfile = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it"
                        ? leggimihtm_FILE : readmehtm_FILE;
                    if (System.IO.File.Exists(hfile))
                        LaunchFileAndExitApp(hfile);
                    else
                        ExitAppWithErrorMsg($"{FileNotExists}{hfile}");
                }

                // Opens the per-user configuration file that InitConfig builds.
                if (arg == "--openopt" || arg == "-oo")
                {
                    var hfile = theConfigFileName;
                    if (System.IO.File.Exists(hfile))
                        LaunchFileAndExitApp(hfile);
                    else
                        ExitAppWithErrorMsg($"{FileNotExists}{hfile}");
                }

                // verifica parametri specifici 
                if (arg == "--silent" || arg == "-s")
                {
                    // bSilent is set first, so the confirming WriteLine below reaches only the
                    // log, not the console.
                    bSilent = true;
                    AddOrUpdateAppSettings("Silent", "1");
                    WriteLine($"Auto silent => {GetAutoSilentState()}");
                }
                else if (arg == "--verbose" || arg == "-v")
                {
                    bSilent = false;
                    AddOrUpdateAppSettings("Silent", "0");
                    WriteLine($"Auto silent => {GetAutoSilentState()}");
                }

                if (arg == "--printcert" || arg == "-p")
                {
                    PrintAllCertificates();
                    ExitAppWithMsg("");
                }
                // The certificate number holds for this run only and is never written to the
                // settings.
                if (arg.StartsWith("--cert=") || arg.StartsWith("-c="))
                {
                    // The value is everything after the first '=': "--cert=2" gives "2". A value
                    // that does not parse is ignored without any message.
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    if (int.TryParse(t, out var n))
                    { NumCertificate = n; }
                }

                // If both --toppage and --bottompage appear, the later argument wins, because each
                // argument is handled in turn.
                if (arg == "--toppage" || arg == "-tp")
                {
                    bBottomPage = false;
                    AddOrUpdateAppSettings("BottomPage", "0");
                    WriteLine(OptionsBottomPage + GetBottomPageState());
                }
                else if (arg == "--bottompage" || arg == "-bp")
                {
                    bBottomPage = true;
                    AddOrUpdateAppSettings("BottomPage", "1");
                    WriteLine(OptionsBottomPage + GetBottomPageState());
                }

                if (arg == "--firstpage" || arg == "-fp")
                {
                    // --firstpage stores 0 and --lastpage stores -1; PDFSigner receives iPage as
                    // it is.
                    iPage = 0;
                    AddOrUpdateAppSettings("Page", "0");
                    WriteLine(OptionsPage + GetPage().ToString());
                }
                else if (arg == "--lastpage" || arg == "-lp")
                {
                    iPage = -1;
                    AddOrUpdateAppSettings("Page", "-1");
                    WriteLine(OptionsPage + GetPage().ToString());
                }

                if (arg.StartsWith("--page=") || arg.StartsWith("-pg="))
                {
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    if (int.TryParse(t, out var n))
                    {
                        // Accepted values run from -1 to 99998. "-pg=100000" is reported as an
                        // error and leaves the previous page in place.
                        if (n > -2 && n < 99999)
                        {
                            iPage = n;
                            AddOrUpdateAppSettings("Page", n.ToString());
                            WriteLine(OptionsPage + GetPage().ToString());
                        }
                        else
                        {
                            WriteError(OptionsValueError + "(-1/999): " + arg);
                        }
                    }
                }


                if (arg == "--drawgraphics" || arg == "-dg")
                {
                    bHideGraphics = false;
                    AddOrUpdateAppSettings("HideGraphics", "0");
                    WriteLine(OptionsHideGraphics + GetHideGraphicsState());
                }
                else if (arg == "--hidegraphics" || arg == "-hg")
                {
                    bHideGraphics = true;
                    AddOrUpdateAppSettings("HideGraphics", "1");
                    WriteLine(OptionsHideGraphics + GetHideGraphicsState());
                }

                if (arg.StartsWith("--imagesize=") || arg.StartsWith("-is="))
                {
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    if (int.TryParse(t, out var n))
                    {
                        // Sizes outside 18 to 256 are reported, and both the field and the stored
                        // setting stay as they were.
                        if ((n >= MyOptions.c_IMAGE_MINIMUM) && (n <= MyOptions.c_IMAGE_MAXIMUM))
                        {
                            iImageSize = n;
                            AddOrUpdateAppSettings("ImageSize", n.ToString());
                            WriteLine(OptionsImageSize + GetImageSize().ToString());
                        }
                        else
                        {
                            WriteError(OptionsValueError
                            + $"({MyOptions.c_IMAGE_MINIMUM}/{MyOptions.c_IMAGE_MAXIMUM}): " + arg);
                        }
                    }
                }

                if (arg.StartsWith("--textsize=") || arg.StartsWith("-ts="))
                {
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    if (int.TryParse(t, out var n))
                    {
                        // Text size must lie between c_TEXT_MINIMUM (6) and c_TEXT_MAXIMUM (64);
                        // "-ts=5", for example, is rejected.
                        if (n >= c_TEXT_MINIMUM && (n <= c_TEXT_MAXIMUM))
                        {
                            iTextSize = n;
                            AddOrUpdateAppSettings("TextSize", n.ToString());
                            WriteLine(OptionsTextSize + GetTextSize().ToString());
                        }
                        else
                        {
                            WriteError(OptionsValueError
                            + $"({c_TEXT_MINIMUM}/{c_TEXT_MAXIMUM}): " + arg);
                        }
                    }
                }

                if (arg.StartsWith("--marginsize=") || arg.StartsWith("-ms="))
                {
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    if (int.TryParse(t, out var n))
                    {
                        // Margins from 0 to 999 are accepted.
                        if ((n >= 0) && (n <= 999))
                        {
                            iMarginSize = n;
                            AddOrUpdateAppSettings("MarginSize", n.ToString());
                            WriteLine(OptionsMarginSize + GetMarginSize().ToString());
                        }
                        else
                        {
                            WriteError(OptionsValueError + "(0/999): " + arg);
                        }
                    }
                }

                if (arg.StartsWith("--signfile=") || arg.StartsWith("-sf="))
                {
                    var t = arg[(arg.IndexOf('=') + 1)..];
                    // The sign file must exist when the switch is read. A missing file is reported
                    // and the previous setting is kept.
                    if (System.IO.File.Exists(t))
                    {
                        sSignFile = t;
                        AddOrUpdateAppSettings("SignFile", t);
                        WriteLine(OptionsSignFile + sSignFile);
                    }
                    else
                    {
                        WriteError(FileNotExists + t);
                    }
                }



            }
        }
    }
}
