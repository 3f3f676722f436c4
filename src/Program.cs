/*
 * Drives one signing run: it sets the UI language, logging, the per-user folder and settings, then
 * applies the command-line switches and signs each listed file that exists with one certificate
 * chosen once up front. Switches change static fields in MyOptions and MyCertificates, and the
 * loop reads those fields afterwards, so switches on this command line already take effect. The
 * process exit code is the number of paths visited.
 */
using System;
using System.Linq;
using MY;
using NLog.Layouts;
using Syncfusion.Licensing;
using Syncfusion.Pdf.Security;
using static MY.MyShell;
using static MY.StringExt;
using static MY.STRINGS;
using static MY.MyConsole;
using static MY.MyInit;
using static MY.MyOptions;
using static MY.MyArgSwitches;
using static MY.MyFile;

class Program
{
    static int Main(string[] args)
    {
        SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

        InitLanguage();
        // Logging must be ready before the first WriteLine, because every console message is also
        // written to the log.
        MyLog.InitLog();

        ShowTitle();
        // InitVars creates the documents folder and rewrites the resource paths. InitConfig writes
        // its file into that folder, and InitEmbeddedFiles copies files to those paths, so this
        // order is required.
        InitVars();
        InitConfig();

        InitEmbeddedFiles();

        MyUpdate.CheckUpdate();

        if (args.Count() < 1)
        {
            ExitAppWithErrorMsg(MainNoArguments);
        }

        // Help, log, license, readme and similar switches end the process here, before any file is
        // touched.
        ProcessSwitches(args);

        int countFile = 0;
        int countConverted = 0;

        var files = ExpandFilePaths(args);

        var howmany = files.Length;

        if (howmany < 1)
            ExitAppWithMsg(MainNoArguments);

        if (!bSilent)
            WriteLine($"{MainProcessingFiles}[{howmany}] ...");

        try
        {
            // The certificate is fetched once for all files. A null result becomes an exception
            // that reaches the catch below and ends the process with code -1.
            PdfCertificate mCert = new PdfCertificate((MyCertificates.GetCertificateFromNumber(MyCertificates.NumCertificate)) ?? throw new System.InvalidOperationException(MissingCertificate));

            foreach (var file in files)
            {
                countFile++;

                // Paths that do not exist are skipped without a message, but they still count
                // toward countFile.
                if (System.IO.File.Exists(file))
                {
                    var numField = $"{countFile:0000}";
                    WriteLine($"[{numField}] - {MainProcessingFiles} - {file.HeadAndTail(70)}");
                    var pdf = new PDFSigner(file, mCert, bHideGraphics, bBottomPage, iPage, iTextSize, iImageSize, iMarginSize, sSignFile);

                    var fromfile = pdf.FileConverted;
                    if (pdf.IsConverted)
                    {
                        WriteLine($"       > {MainConvertedIn}{fromfile.HeadAndTail(70)}");
                        countConverted++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ExitAppWithErrorMsg($"{ErrorMissingCerts}{Environment.NewLine}{ex.ToString()}");
        }

        if (countConverted > 0 && !bSilent)
            WriteLine($"{MainProcessedXFIles}{countConverted}/{howmany}");

        if (!bSilent)
            System.Console.WriteLine("");

        // Every path visited is counted, not only the signed ones: three paths with one missing
        // yield 3.
        return (countFile);

    }


}
