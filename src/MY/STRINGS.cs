/*
 * Every message shown to the user. The fields hold the English texts; SetLangIta replaces each of
 * them with its Italian text when the installed UI language is Italian.
 */
namespace MY
{
    public class STRINGS
    {
        public static string ConsoleCopyright = "*** Signs PDF files (PAdES, CAdES SHA-256) with a certificate of the current user";
        public static string ConsoleError = "ERROR: ";
        public static string ConsoleLanguage = "UI language: ";
        public static string ConsoleHelp = "Usage: signpades [switches] file.pdf [file2.pdf \"folder/*.pdf\" ...]\n"
            + "Each file is signed into <name>_signed.pdf beside it.\n"
            + "  --help        -h       this help\n"
            + "  --log                  open the log file\n"
            + "  --license     -l       open the license\n"
            + "  --readme      -r       open the readme\n"
            + "  --openopt     -oo      open the settings file\n"
            + "  --printcert   -p       list the certificates with a private key\n"
            + "  --cert=N      -c=N     sign with certificate N for this run (default: the first fit for signing)\n"
            + "  --silent      -s       no console output (stored)\n"
            + "  --verbose     -v       console output (stored)\n"
            + "  --toppage     -tp      signature at the top of the page (stored)\n"
            + "  --bottompage  -bp      signature at the bottom of the page (stored)\n"
            + "  --firstpage   -fp      signature on the first page (stored)\n"
            + "  --lastpage    -lp      signature on the last page (stored)\n"
            + "  --page=N      -pg=N    signature on page N (stored)\n"
            + "  --drawgraphics -dg     visible signature with image and text (stored)\n"
            + "  --hidegraphics -hg     invisible signature (stored)\n"
            + "  --imagesize=N -is=N    image size in points, 18-256 (stored)\n"
            + "  --textsize=N  -ts=N    text size in points, 6-64 (stored)\n"
            + "  --marginsize=N -ms=N   margin in points, 0-999 (stored)\n"
            + "  --signfile=PATH -sf=PATH  image of the signature (stored)\n"
            + "Stored settings:";
        public static string MainNoArguments = "No file to sign: see --help";
        public static string MainProcessingFiles = "Signing files ";
        public static string MainConvertedIn = "signed in ";
        public static string MainProcessedXFIles = "Files signed: ";
        public static string Main_BLOCKINGERRORCREATINGDIRCTORY = "Cannot create the folder ";
        public static string MissingCertificate = "No certificate fit for signing";
        public static string ErrorMissingCerts = "Signing stopped: no usable certificate";
        public static string FileGenericError = "Error on file ";
        public static string FileNotExists = "File not found: ";
        public static string CertAutomaticSelect = "Certificate chosen automatically: ";
        public static string CertErrorNonPrivate = "The certificate has no private key";
        public static string CertNum = "Certificate: ";
        public static string CertSerial = "  Serial: ";
        public static string CertIssuer = "  Issuer: ";
        public static string CertSubject = "  Subject: ";
        public static string CertThumb = "  Thumbprint: ";
        public static string CertValidity = "  Valid: ";
        public static string CertForSign = "  Fit for signing: ";
        public static string OptionsSilent = "Silent: ";
        public static string OptionsBottomPage = "Bottom of page: ";
        public static string OptionsPage = "Page: ";
        public static string OptionsHideGraphics = "Hide graphics: ";
        public static string OptionsImageSize = "Image size: ";
        public static string OptionsTextSize = "Text size: ";
        public static string OptionsMarginSize = "Margin size: ";
        public static string OptionsSignFile = "Sign file: ";
        public static string OptionsValueError = "Value out of range ";
        public static string OptionsWriteError = "Cannot save the settings: ";
        public static string UpdateNewVersion = "A new version is available: ";

        public static void SetLangIta()
        {
            ConsoleCopyright = "*** Firma file PDF (PAdES, CAdES SHA-256) con un certificato dell'utente corrente";
            ConsoleError = "ERRORE: ";
            ConsoleLanguage = "Lingua: ";
            ConsoleHelp = "Uso: signpades [opzioni] file.pdf [file2.pdf \"cartella/*.pdf\" ...]\n"
                + "Ogni file viene firmato in <nome>_signed.pdf accanto all'originale.\n"
                + "  --help        -h       questo aiuto\n"
                + "  --log                  apre il file di log\n"
                + "  --license     -l       apre la licenza\n"
                + "  --readme      -r       apre il leggimi\n"
                + "  --openopt     -oo      apre il file delle impostazioni\n"
                + "  --printcert   -p       elenca i certificati con chiave privata\n"
                + "  --cert=N      -c=N     firma con il certificato N per questa esecuzione (predefinito: il primo adatto alla firma)\n"
                + "  --silent      -s       nessun messaggio a video (memorizzato)\n"
                + "  --verbose     -v       messaggi a video (memorizzato)\n"
                + "  --toppage     -tp      firma in alto nella pagina (memorizzato)\n"
                + "  --bottompage  -bp      firma in basso nella pagina (memorizzato)\n"
                + "  --firstpage   -fp      firma sulla prima pagina (memorizzato)\n"
                + "  --lastpage    -lp      firma sull'ultima pagina (memorizzato)\n"
                + "  --page=N      -pg=N    firma sulla pagina N (memorizzato)\n"
                + "  --drawgraphics -dg     firma visibile con immagine e testo (memorizzato)\n"
                + "  --hidegraphics -hg     firma invisibile (memorizzato)\n"
                + "  --imagesize=N -is=N    dimensione dell'immagine in punti, 18-256 (memorizzato)\n"
                + "  --textsize=N  -ts=N    dimensione del testo in punti, 6-64 (memorizzato)\n"
                + "  --marginsize=N -ms=N   margine in punti, 0-999 (memorizzato)\n"
                + "  --signfile=PERCORSO -sf=PERCORSO  immagine della firma (memorizzato)\n"
                + "Impostazioni memorizzate:";
            MainNoArguments = "Nessun file da firmare: vedi --help";
            MainProcessingFiles = "Firma dei file ";
            MainConvertedIn = "firmato in ";
            MainProcessedXFIles = "File firmati: ";
            Main_BLOCKINGERRORCREATINGDIRCTORY = "Impossibile creare la cartella ";
            MissingCertificate = "Nessun certificato adatto alla firma";
            ErrorMissingCerts = "Firma interrotta: nessun certificato utilizzabile";
            FileGenericError = "Errore sul file ";
            FileNotExists = "File inesistente: ";
            CertAutomaticSelect = "Certificato scelto automaticamente: ";
            CertErrorNonPrivate = "Il certificato non ha la chiave privata";
            CertNum = "Certificato: ";
            CertSerial = "  Seriale: ";
            CertIssuer = "  Emittente: ";
            CertSubject = "  Soggetto: ";
            CertThumb = "  Impronta: ";
            CertValidity = "  Validità: ";
            CertForSign = "  Adatto alla firma: ";
            OptionsSilent = "Silenzioso: ";
            OptionsBottomPage = "In fondo alla pagina: ";
            OptionsPage = "Pagina: ";
            OptionsHideGraphics = "Nascondi grafica: ";
            OptionsImageSize = "Dimensione immagine: ";
            OptionsTextSize = "Dimensione testo: ";
            OptionsMarginSize = "Dimensione margine: ";
            OptionsSignFile = "File della firma: ";
            OptionsValueError = "Valore fuori intervallo ";
            OptionsWriteError = "Impossibile salvare le impostazioni: ";
            UpdateNewVersion = "È disponibile una nuova versione: ";
        }
    }
}
