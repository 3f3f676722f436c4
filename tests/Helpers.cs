/*
 * Runs the built signpades as a user does: a child process with its own HOME (a temp folder with
 * Documents/ and its own certificate store), so the real user's files are never touched.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

static class Helpers
{
    static readonly string Stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));

    public static string NewHome()
    {
        var home = Directory.CreateTempSubdirectory("signpades-").FullName;
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        return home;
    }

    public static string AppFolder(string home) => Path.Combine(home, "Documents", "signpades");

    public static (int Code, string Out, string Err) Run(string home, params string[] args) => RunIn(home, "C.UTF-8", args);

    public static (int Code, string Out, string Err) RunIn(string home, string lang, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = home, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(typeof(MY.MyFile).Assembly.Location);
        foreach (var arg in args)
            start.ArgumentList.Add(arg);
        start.Environment["HOME"] = home;
        start.Environment["LANG"] = lang;
        start.Environment["PATH"] = Stubs + ":" + Environment.GetEnvironmentVariable("PATH");
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output.Result, error);
    }

    // A certificate in the HOME's CurrentUser/My store, as .NET keeps it on Linux.
    public static X509Certificate2 AddCertificate(string home, string subject, bool withKey = true)
    {
        using var rsa = RSA.Create(2048);
        var cert = new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        var store = Directory.CreateDirectory(Path.Combine(home, ".dotnet/corefx/cryptography/x509stores/my")).FullName;
        var saved = withKey ? cert : X509CertificateLoader.LoadCertificate(cert.RawData);
        File.WriteAllBytes(Path.Combine(store, cert.Thumbprint + ".pfx"), saved.Export(X509ContentType.Pfx));
        return cert;
    }

    public static string MakePdf(string path, int pages = 1)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var stream = File.Create(path);
        var document = new Document(PageSize.A4);
        PdfWriter.GetInstance(document, stream);
        document.Open();
        for (var i = 1; i <= pages; i++)
        {
            document.NewPage();
            document.Add(new Paragraph("Page " + i));
        }
        document.Close();
        return path;
    }

    // Checks the file's last signature, SHA-256 over the whole file, and returns its signer and
    // its field as {page, left, bottom, right, top}.
    public static (X509Certificate2 Signer, float[] Field) Signature(string path)
    {
        var bytes = File.ReadAllBytes(path);
        var text = Encoding.Latin1.GetString(bytes);
        var range = Regex.Matches(text, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)").Last()
            .Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToArray();
        Assert.Equal(0, range[0]);
        Assert.Equal(bytes.Length, range[2] + range[3]);
        var cms = new SignedCms(new ContentInfo(bytes[..range[1]].Concat(bytes[range[2]..]).ToArray()), detached: true);
        cms.Decode(Convert.FromHexString(text[(range[1] + 1)..(range[2] - 1)]));
        cms.CheckSignature(verifySignatureOnly: true);
        Assert.Equal("2.16.840.1.101.3.4.2.1", cms.SignerInfos[0].DigestAlgorithm.Value);
        var fields = new PdfReader(bytes).AcroFields;
        return (cms.SignerInfos[0].Certificate!, fields.GetFieldPositions(fields.GetSignatureNames().Last()));
    }

    public static string Setting(string home, string key) =>
        XDocument.Load(Path.Combine(AppFolder(home), "signpades.dll.config")).Descendants("add")
            .First(e => (string?)e.Attribute("key") == key).Attribute("value")!.Value;
}
