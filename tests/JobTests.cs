/*
 * One test for each thing the program does, each through the built program, then the rules and
 * error paths that these rest on.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static Helpers;

public class JobTests
{
    const string Qualified = "CN=Mario Rossi, dnQualifier=IT-12345";

    [Fact]
    public void SignsEachExistingFileAndCountsEveryPath()
    {
        var home = NewHome();
        var cert = AddCertificate(home, Qualified);
        var a = MakePdf(Path.Combine(home, "a.pdf"));
        MakePdf(Path.Combine(home, "dir", "b.pdf"));
        var before = File.ReadAllBytes(a);

        var run = Run(home, "a.pdf", "dir/*.pdf", "missing.pdf");

        Assert.Equal(3, run.Code);
        Assert.Contains("a_signed.pdf", run.Out);
        Assert.Contains("2/3", run.Out);
        Assert.Equal(cert.Thumbprint, Signature(Path.Combine(home, "a_signed.pdf")).Signer.Thumbprint);
        Assert.Equal(cert.Thumbprint, Signature(Path.Combine(home, "dir", "b_signed.pdf")).Signer.Thumbprint);
        Assert.Equal(before, File.ReadAllBytes(a));
    }

    [Fact]
    public void AFileThatIsNoPdfIsReportedAndTheOthersAreSigned()
    {
        var home = NewHome();
        AddCertificate(home, Qualified);
        File.WriteAllText(Path.Combine(home, "bad.pdf"), "no pdf");
        MakePdf(Path.Combine(home, "good.pdf"));

        var run = Run(home, "bad.pdf", "good.pdf");

        Assert.Equal(2, run.Code);
        Assert.Contains("bad.pdf", run.Err);
        Assert.Contains("1/2", run.Out);
        Assert.False(File.Exists(Path.Combine(home, "bad_signed.pdf")));
    }

    [Fact]
    public void ChoosesTheFirstQualifiedCertificateOrTheNumberGiven()
    {
        var home = NewHome();
        var plain = AddCertificate(home, "CN=Plain Key");
        MakePdf(Path.Combine(home, "a.pdf"));

        Assert.Equal(255, Run(home, "a.pdf").Code);
        Assert.False(File.Exists(Path.Combine(home, "a_signed.pdf")));

        Assert.Equal(1, Run(home, "--cert=0", "a.pdf").Code);
        Assert.Equal(plain.Thumbprint, Signature(Path.Combine(home, "a_signed.pdf")).Signer.Thumbprint);

        var qualified = AddCertificate(home, Qualified);
        Assert.Equal(1, Run(home, "a.pdf").Code);
        Assert.Equal(qualified.Thumbprint, Signature(Path.Combine(home, "a_signed_1.pdf")).Signer.Thumbprint);

        var noKey = NewHome();
        AddCertificate(noKey, Qualified, withKey: false);
        MakePdf(Path.Combine(noKey, "a.pdf"));
        var run = Run(noKey, "-c=0", "a.pdf");
        Assert.Equal(255, run.Code);
        Assert.False(File.Exists(Path.Combine(noKey, "a_signed.pdf")));
    }

    [Fact]
    public void PrintcertListsEveryCertificateWithItsNumber()
    {
        var home = NewHome();
        AddCertificate(home, Qualified);
        AddCertificate(home, "CN=Second Signer");

        var run = Run(home, "--printcert");

        Assert.Equal(0, run.Code);
        Assert.Contains("Certificate: 0", run.Out);
        Assert.Contains("Certificate: 1", run.Out);
        Assert.Contains("CN=Mario Rossi", run.Out);
        Assert.Contains("CN=Second Signer", run.Out);
    }

    [Fact]
    public void HelpShowsTheSwitchesAndTheStoredSettings()
    {
        var run = Run(NewHome(), "-h");

        Assert.Equal(0, run.Code);
        foreach (var text in new[] { "--printcert", "--cert=N", "--signfile=PATH", "--marginsize=N", "Page: 0", "Text size: 6", "UI language: " })
            Assert.Contains(text, run.Out);
    }

    [Fact]
    public void SilentTurnsTheConsoleOffForLaterRunsButTheLogKeepsEveryMessage()
    {
        var home = NewHome();
        AddCertificate(home, Qualified);
        MakePdf(Path.Combine(home, "a.pdf"));

        Assert.Equal(0, Run(home, "--silent").Code);
        var silent = Run(home, "a.pdf");
        Assert.DoesNotContain("a_signed.pdf", silent.Out);
        Assert.Contains("a_signed.pdf", File.ReadAllText(Path.Combine(AppFolder(home), "signpades_log.txt")));

        Assert.Contains("a_signed_1.pdf", Run(home, "-v", "a.pdf").Out);
        Assert.Contains("a_signed_2.pdf", Run(home, "a.pdf").Out);
    }

    [Fact]
    public void PutsTheSignatureOnTheStoredPageAtTopOrBottom()
    {
        var home = NewHome();
        AddCertificate(home, Qualified);
        MakePdf(Path.Combine(home, "b.pdf"), pages: 3);

        Run(home, "--bottompage", "--lastpage", "b.pdf");
        var field = Signature(Path.Combine(home, "b_signed.pdf")).Field;
        Assert.Equal(new[] { 3f, 5f }, new[] { field[0], field[2] });

        Run(home, "-tp", "-pg=2", "b.pdf");
        field = Signature(Path.Combine(home, "b_signed_1.pdf")).Field;
        Assert.Equal(new[] { 2f, 837f }, new[] { field[0], field[4] });

        var run = Run(home, "-pg=100000", "b.pdf");
        Assert.Contains("-pg=100000", run.Err);
        Assert.Equal("2", Setting(home, "Page"));
        Assert.Equal(2f, Signature(Path.Combine(home, "b_signed_2.pdf")).Field[0]);

        Run(home, "--page=9", "b.pdf");
        Assert.Equal(3f, Signature(Path.Combine(home, "b_signed_3.pdf")).Field[0]);
    }

    [Fact]
    public void DrawsTheSignatureAtTheStoredSizesOrHidesIt()
    {
        var home = NewHome();
        AddCertificate(home, Qualified);
        MakePdf(Path.Combine(home, "a.pdf"));

        Run(home, "--imagesize=40", "--textsize=10", "--marginsize=20", "a.pdf");
        Assert.Equal(new[] { 1f, 20f, 782f, 575f, 822f }, Signature(Path.Combine(home, "a_signed.pdf")).Field);

        Run(home, "-hg", "a.pdf");
        var hidden = Signature(Path.Combine(home, "a_signed_1.pdf")).Field;
        Assert.Equal(hidden[1], hidden[3]);

        var run = Run(home, "-is=5", "-sf=nope.png", "-dg", "a.pdf");
        Assert.Contains("-is=5", run.Err);
        Assert.Contains("nope.png", run.Err);
        Assert.Equal("40", Setting(home, "ImageSize"));
        Assert.Equal("avatar.jpg", Setting(home, "SignFile"));
        var drawn = Signature(Path.Combine(home, "a_signed_2.pdf")).Field;
        Assert.Equal(40f, drawn[4] - drawn[2]);
    }

    [Fact]
    public void OpensTheLogLicenseReadmeAndSettingsWithTheDesktop()
    {
        var home = NewHome();
        var folder = AppFolder(home);
        Assert.Contains($"xdg-open: {folder}/signpades_log.txt", Run(home, "--log").Out);
        Assert.Contains($"xdg-open: {folder}/license.txt", Run(home, "-l").Out);
        Assert.Contains($"xdg-open: {folder}/README.html", Run(home, "--readme").Out);
        Assert.Contains($"xdg-open: {folder}/signpades.dll.config", Run(home, "-oo").Out);
        Assert.Contains($"xdg-open: {folder}/licenza.txt", RunIn(home, "it_IT.UTF-8", "--license").Out);
        Assert.Contains($"xdg-open: {folder}/LEGGIMI.html", RunIn(home, "it_IT.UTF-8", "-r").Out);
    }

    [Fact]
    public void FirstRunFillsTheFolderAndResetsInvalidStoredNumbers()
    {
        var home = NewHome();
        Directory.CreateDirectory(AppFolder(home));
        File.WriteAllText(Path.Combine(AppFolder(home), "signpades.dll.config"),
            "<configuration><appSettings><add key=\"TextSize\" value=\"999\" /><add key=\"ImageSize\" value=\"5\" />"
            + "<add key=\"MarginSize\" value=\"-3\" /><add key=\"Page\" value=\"-7\" /></appSettings></configuration>");

        Assert.Equal(0, Run(home, "-h").Code);

        foreach (var file in new[] { "README.html", "LEGGIMI.html", "license.txt", "licenza.txt", "sign.png" })
            Assert.True(File.Exists(Path.Combine(AppFolder(home), file)), file);
        Assert.Equal(new[] { "12", "32", "6", "0" },
            new[] { Setting(home, "TextSize"), Setting(home, "ImageSize"), Setting(home, "MarginSize"), Setting(home, "Page") });
    }

    [Fact]
    public void SpeaksItalianWhenTheInstalledLanguageIsItalian()
    {
        var run = RunIn(NewHome(), "it_IT.UTF-8");

        Assert.Equal(255, run.Code);
        Assert.Contains("Nessun file da firmare", run.Err);
    }

    [Fact]
    public void TellsOfANewerPublishedVersionOnly()
    {
        var home = NewHome();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var published = "99.0.0";
        Task.Run(async () =>
        {
            while (true)
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                await stream.ReadAsync(new byte[4096]);
                var body = Encoding.ASCII.GetBytes(published);
                await stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
                await stream.WriteAsync(body);
            }
        });
        Directory.CreateDirectory(AppFolder(home));
        File.WriteAllText(Path.Combine(AppFolder(home), "signpades.dll.config"),
            $"<configuration><appSettings><add key=\"UpdateUrl\" value=\"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/version\" /></appSettings></configuration>");

        Assert.Contains("A new version is available: 99.0.0", Run(home, "-h").Out);
        published = "0.9";
        Assert.DoesNotContain("new version", Run(home, "-h").Out);
        published = "no version";
        var run = Run(home, "-h");
        Assert.Equal(0, run.Code);
        Assert.DoesNotContain("new version", run.Out);
        listener.Stop();
    }

    [Fact]
    public void WithoutFilesItEndsWithAMessage()
    {
        var home = NewHome();

        var none = Run(home);
        Assert.Equal(255, none.Code);
        Assert.Contains("No file to sign", none.Err);

        var onlySwitches = Run(home, "-v");
        Assert.Equal(0, onlySwitches.Code);
        Assert.Contains("No file to sign", onlySwitches.Out);
    }
}
