/*
 * Holds the run's settings in static fields and keeps them in a per-user XML config file read
 * through ConfigurationManager. InitConfig creates that file with starting values if it is absent,
 * points the application domain at it, and loads each setting; invalid numbers are reset to
 * defaults and the correction is stored. The Get* methods reread the stored value for display and
 * refresh the matching field when the value is in range. AddOrUpdateAppSettings writes a single
 * key and refreshes the section, so later reads see the change.
 */
using System;
using static MY.STRINGS;
using static MY.MyConsole;

using System.Configuration;

namespace MY
{
    public class MyOptions
    {
        /// <summary>
        /// Main passes these fields to PDFSigner; InitConfig and the switches overwrite the initial
        /// values.
        /// </summary>
        public static bool bSilent = false;

        public static int iPage = 0;
        public const int c_TEXT_MINIMUM = 6;
        public const int c_TEXT_DEFAULT = 12;
        public const int c_TEXT_MAXIMUM = 64;

        public static bool bBottomPage = false;
        public static bool bHideGraphics = false;

        public static int iImageSize = c_IMAGE_DEFAULT;
        public const int c_IMAGE_MINIMUM = 18;
        public const int c_IMAGE_DEFAULT = 32;
        public const int c_IMAGE_MAXIMUM = 256;
        public static int iTextSize = c_TEXT_DEFAULT;
        public static int iMarginSize = c_MARGIN_DEFAULT;
        public const int c_MARGIN_DEFAULT = 6;

        public static string sSignFile = c_SIGNFILE_DEFAULT;
        public const string c_SIGNFILE_DEFAULT = "sign.png";

        public static string theConfigFileName = "";
        public static void InitConfig()
        {
            // compone il path della configurazione SECONDO il formato NET CORE
            // in Documenti\YourAppName\YourAppName.dll.config
            theConfigFileName = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), MyInit.cAppName), MyInit.cAppName + ".dll.config");
            // The file is written into the folder that InitVars creates, so InitVars has to run
            // first.
            if (!System.IO.File.Exists(theConfigFileName))
            {
                // la scrive senza il level e senza le versioni !! così:
                string monoconfigfile = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n"
                    + "<configuration>\r\n"
                    + "    <appSettings>\r\n"
                    + "        <add key=\"TextSize\" value=\"6\" />\r\n"
                    + "        <add key=\"ImageSize\" value=\"18\" />\r\n"
                    + "        <add key=\"BottomPage\" value=\"0\" />\r\n"
                    + "        <add key=\"MarginSize\" value=\"5\" />\r\n"
                    + "        <add key=\"Page\" value=\"0\" />\r\n"
                    + "        <add key=\"Silent\" value=\"0\" />\r\n"
                    + "        <add key=\"SignFile\" value=\"avatar.jpg\" />\r\n"
                    + "    </appSettings>\r\n"
                    + "</configuration>";
                System.IO.File.WriteAllText(theConfigFileName, monoconfigfile);
            }

            // il file di configurazione
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", theConfigFileName);

            // usa le configurazioni utente
            bSilent = ConfigurationManager.AppSettings.Get("Silent") == "1";
            // Only the exact value "1" turns a flag on; a missing key or any other text leaves it
            // off.
            bBottomPage = ConfigurationManager.AppSettings.Get("BottomPage") == "1";
            bHideGraphics = ConfigurationManager.AppSettings.Get("HideGraphics") == "1";

            // lettura dimensioni fonti
            iPage = My.MyInt.StrToInt(ConfigurationManager.AppSettings.Get("Page"), 1);
            if (iPage < -1 || iPage > 99999)
            {
                iPage = 0;
                AddOrUpdateAppSettings("Page", "0");
            }
            // Text size falls back to 12 when it is unreadable or outside 6 to 64, and the
            // fallback is stored.
            iTextSize = My.MyInt.StrToInt(ConfigurationManager.AppSettings.Get("TextSize"), c_TEXT_DEFAULT);
            if (iTextSize < c_TEXT_MINIMUM || iTextSize > MyOptions.c_TEXT_MAXIMUM)
            {
                iTextSize = c_TEXT_DEFAULT;
                AddOrUpdateAppSettings("TextSize", c_TEXT_DEFAULT.ToString());
            }
            // An absent ImageSize yields 128, which lies within 18 to 256 and is kept without
            // being stored. An out-of-range value becomes 32 and is stored.
            iImageSize = My.MyInt.StrToInt(ConfigurationManager.AppSettings.Get("ImageSize"), 128);
            if (iImageSize < MyOptions.c_IMAGE_MINIMUM || iImageSize > c_IMAGE_MAXIMUM)
            {
                iImageSize = c_IMAGE_DEFAULT;
                AddOrUpdateAppSettings("ImageSize", c_IMAGE_DEFAULT.ToString());
            }
            // An absent MarginSize yields 8. Only values outside 0 to 999 are replaced by 6 and
            // stored.
            iMarginSize = My.MyInt.StrToInt(ConfigurationManager.AppSettings.Get("MarginSize"), 8);
            if (iMarginSize < 0 || iMarginSize > 999)
            {
                iMarginSize = c_MARGIN_DEFAULT;
                AddOrUpdateAppSettings("MarginSize", c_MARGIN_DEFAULT.ToString());
            }

            // A sign file that does not exist on disk is replaced by the bare name sign.png, and
            // the stored setting is left unchanged.
            sSignFile = ConfigurationManager.AppSettings.Get("SignFile") ?? "";
            if (!System.IO.File.Exists(sSignFile))
            {
                sSignFile = c_SIGNFILE_DEFAULT;
            }


        }

        public static string GetSignFile()
        {
            // Shows the stored path only while that file exists.
            if (System.IO.File.Exists(ConfigurationManager.AppSettings.Get("SignFile")))
                return (ConfigurationManager.AppSettings.Get("SignFile") ?? "");
            return (c_SIGNFILE_DEFAULT);
        }

        public static int GetMarginSize()
        {
            // A missing key reads as "8". The parsed value is returned as it is, and int.TryParse
            // leaves 0 for non-numeric text.
            string? str = ConfigurationManager.AppSettings.Get("MarginSize");
            if (str == null)
                str = "8";
            int iValue = c_MARGIN_DEFAULT;
            if (int.TryParse(str, out iValue))
            {
                if ((iValue >= 0) && (iValue <= 999))
                {
                    iMarginSize = iValue;
                }
            }
            return (iValue);
        }

        public static int GetImageSize()
        {
            // Returns the parsed stored value even when it is out of range, but updates iImageSize
            // only within 18 to 256. A missing key reads as 128, and non-numeric text gives 0.
            string? str = ConfigurationManager.AppSettings.Get("ImageSize");
            if (str == null)
                str = "128";
            int iValue = c_IMAGE_DEFAULT;
            if (int.TryParse(str, out iValue))
            {
                if ((iValue >= MyOptions.c_IMAGE_MINIMUM) && (iValue <= MyOptions.c_IMAGE_MAXIMUM))
                {
                    iImageSize = iValue;
                }
            }
            return (iValue);
        }

        public static int GetTextSize()
        {
            // Follows the same pattern: a missing key reads as 12, and iTextSize changes only for
            // values from 6 to 64.
            string? str = ConfigurationManager.AppSettings.Get("TextSize");
            if (str == null)
                str = "12";
            int iValue = c_TEXT_DEFAULT;
            if (int.TryParse(str, out iValue))
            {
                if (iValue >= c_TEXT_MINIMUM && (iValue <= c_TEXT_MAXIMUM))
                {
                    iTextSize = iValue;
                }
            }
            return (iValue);
        }

        public static int GetPage()
        {
            // A missing key reads as 1; iPage changes only for values from -1 to 99998.
            string? str = ConfigurationManager.AppSettings.Get("Page");
            if (str == null)
                str = "1";
            int iValue = 0;
            if (int.TryParse(str, out iValue))
            {
                if (iValue > -2 && iValue < 99999)
                {
                    iPage = iValue;
                }
            }
            return (iValue);
        }


        public static string GetHideGraphicsState()
        {
            // A missing key counts as "0", so the state is "ON" only for exactly "1".
            return (((ConfigurationManager.AppSettings.Get("HideGraphics") ?? "0") == "1") ? "ON" : "OFF");

        }

        public static string GetAutoSilentState()
        {
            return (((ConfigurationManager.AppSettings.Get("Silent") ?? "0") == "1") ? "ON" : "OFF");

        }

        public static string GetBottomPageState()
        {
            return (((ConfigurationManager.AppSettings.Get("BottomPage") ?? "0") == "1") ? "ON" : "OFF");

        }


        // aggiorna una specifica key in appsettings da codice C#
        public static void AddOrUpdateAppSettings(string key, string value)
        {
            // https://stackoverflow.com/questions/19258296/updating-app-config-file-in-c-sharp/19258770#19258770
            try
            {
                // Saves only the modified entries and then refreshes appSettings, so the next
                // AppSettings.Get returns the new value. The switch handlers rely on this when
                // they echo the setting.
                var configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);

            }
            catch (ConfigurationErrorsException ex)
            {
                // Only configuration errors are caught and reported; other exceptions propagate to
                // the caller.
                WriteError(OptionsWriteError + ex.ToString());
            }
        }


    }
}
