/*
 * Tells the user when the version published at the address in the setting UpdateUrl is newer than
 * the running one. Without the setting nothing is fetched; any failure is only logged, so the run
 * goes on.
 */
using System;
using System.Configuration;
using System.Net.Http;

namespace MY
{
    public class MyUpdate
    {
        public static void CheckUpdate()
        {
            var url = ConfigurationManager.AppSettings.Get("UpdateUrl");
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                // il testo pubblicato è solo il numero di versione, per esempio 1.2.0
                var published = Version.Parse(client.GetStringAsync(url).Result.Trim());
                if (published > System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
                    MyConsole.WriteLine(STRINGS.UpdateNewVersion + published);
            }
            catch (Exception ex)
            {
                MyLog.Logger.Error(ex.ToString());
            }
        }
    }
}
