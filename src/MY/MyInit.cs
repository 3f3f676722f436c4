/*
 * Prepares a per-user folder under Documents named after the assembly and fills it with the help,
 * license and signature image files embedded in the assembly. The *_FILE fields start as bare
 * names, and InitVars rewrites them to full paths in that folder. InitVars must therefore run
 * before InitEmbeddedFiles and before the argument handlers that open these files. The matching
 * *_RES fields are manifest resource names formed by prefixing the assembly name.
 */
using System.IO;
using System.Reflection;
using System;
using static MY.MyLog;
using static MY.MyConsole;
using static MY.MyUpdate;

namespace MY
{
    public class MyInit
    {
        // file di documentazione e firma estratti dalle risorse
        public static string cAppName = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Name ?? "signpades";
        /// <summary>
        /// Computed again in InitVars.
        /// </summary>
        public static string cDocAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), cAppName);
        public static string appresprefix = cAppName;
        public static string readmehtm_FILE = "README.html";
        public static string readmehtm_RES = appresprefix + ".README.html";
        public static string leggimihtm_FILE = "LEGGIMI.html";
        public static string leggimihtm_RES = appresprefix + ".LEGGIMI.html";
        public static string licenza_FILE = "licenza.txt";
        public static string licenza_RES = appresprefix + ".licenza.txt";
        public static string license_FILE = "license.txt";
        public static string license_RES = appresprefix + ".license.txt";
        public static string sign_FILE = "sign.png"; // il nome del file su disco DEVE essere minuscolo altrimenti non usa mai quelle risorse !!!
        public static string sign_RES = appresprefix + ".sign.png";

        public static void InitVars()
        {
            // verifica esistenza cartella in mydoc per le risorse
            cDocAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), cAppName);
            try
            {
                // crea directory se non esiste
                if (!Directory.Exists(cDocAppPath))
                {
                    Directory.CreateDirectory(cDocAppPath);
                }
            }
            catch (System.Exception ex)
            {
                WriteError(STRINGS.Main_BLOCKINGERRORCREATINGDIRCTORY + cDocAppPath + Environment.NewLine + ex.ToString());
                // After a failure the error is shown and the run pauses for Enter, then continues
                // with paths inside the folder that could not be created.
                Console.ReadLine();
            }

            readmehtm_FILE = Path.Combine(cDocAppPath, "README.html");
            leggimihtm_FILE = Path.Combine(cDocAppPath, "LEGGIMI.html");
            licenza_FILE = Path.Combine(cDocAppPath, "licenza.txt");
            license_FILE = Path.Combine(cDocAppPath, "license.txt");
            sign_FILE = Path.Combine(cDocAppPath, "sign.png");
        }

        public static void InitLanguage()
        {
            // Only an Italian installed UI language switches the strings; any other language keeps
            // the defaults in STRINGS.
            if (System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it")
                STRINGS.SetLangIta();
        }

        public static bool CopyResourceStreamToFileIfNeeded(string sDestFile, string sResourceName)
        {
            // esegue il resourec steream del dll in un file se non esiste
            if (!File.Exists(sDestFile))
            {
                try
                {
                    using var streamWithDllFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName);
                    // A missing resource is logged and still leads to true, like an existing file
                    // or a successful copy. Only an exception returns false.
                    if (streamWithDllFile != null)
                    {
                        // esegue la copia del resource stream del dll al nuovo file
                        using (FileStream outputFileStream = File.Create(sDestFile))
                        {
                            streamWithDllFile.CopyTo(outputFileStream);
                            MyLog.Logger.Info("OK copy " + sDestFile);
                            return true;
                        }
                    }
                    else
                        MyLog.Logger.Error(STRINGS.FileGenericError + sDestFile);
                }
                catch (System.Exception ex)
                {
                    MyLog.Logger.Error(STRINGS.FileGenericError + sDestFile + Environment.NewLine + ex.ToString());
                    return false;
                }
            }
            return true;
        }

        public static bool InitEmbeddedFiles()
        {
            bool result = false;
            // The non-short-circuit | makes every copy run even after one succeeds. The result is
            // true when any call returned true.
            result = (result | CopyResourceStreamToFileIfNeeded(readmehtm_FILE, readmehtm_RES));
            result = (result | CopyResourceStreamToFileIfNeeded(leggimihtm_FILE, leggimihtm_RES));
            result = (result | CopyResourceStreamToFileIfNeeded(license_FILE, license_RES));
            result = (result | CopyResourceStreamToFileIfNeeded(licenza_FILE, licenza_RES));
            result = (result | CopyResourceStreamToFileIfNeeded(sign_FILE, sign_RES));
            return result;
        }

    }
}
