/*
 * Signs one PDF file (PAdES: CAdES with SHA-256) into a copy beside it named <name>_signed.pdf;
 * the input file is never changed. The signature goes on the chosen page, at its top or bottom,
 * with the sign image and the signer's name and signing time, or invisible. A file that cannot be
 * signed is reported and leaves IsConverted false.
 */
using System;
using System.IO;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using static MY.MyConsole;

namespace MY
{
    public class PDFSigner
    {
        public string FileConverted = "";
        public bool IsConverted = false;

        public PDFSigner(string file, PdfCertificate cert, bool hideGraphics, bool bottomPage, int page, int textSize, int imageSize, int marginSize, string signFile)
        {
            try
            {
                PdfLoadedDocument doc;
                using (var input = File.OpenRead(file))
                    doc = new PdfLoadedDocument(input);

                // 0 and 1 give the first page, -1 and any number past the end the last one.
                var count = doc.Pages.Count;
                var pdfPage = doc.Pages[(page < 0 || page > count) ? count - 1 : Math.Max(page - 1, 0)];

                var signature = new PdfSignature(doc, pdfPage, cert, "Signature");
                signature.Settings.CryptographicStandard = CryptographicStandard.CADES;
                signature.Settings.DigestAlgorithm = DigestAlgorithm.SHA256;

                if (!hideGraphics)
                {
                    // The image on the left, the name and the time on two lines beside it.
                    var height = Math.Max(imageSize, 2 * textSize + 4);
                    var top = bottomPage ? pdfPage.Size.Height - marginSize - height : marginSize;
                    signature.Bounds = new RectangleF(marginSize, top, pdfPage.Size.Width - 2 * marginSize, height);
                    var graphics = signature.Appearance.Normal.Graphics;
                    // il file della firma può stare anche nella cartella dei documenti
                    var image = File.Exists(signFile) ? signFile : Path.Combine(MyInit.cDocAppPath, signFile);
                    using (var imageStream = File.OpenRead(image))
                        graphics.DrawImage(new PdfBitmap(imageStream), 0, 0, imageSize, imageSize);
                    var font = new PdfStandardFont(PdfFontFamily.Helvetica, textSize);
                    graphics.DrawString(cert.SubjectName, font, PdfBrushes.Black, imageSize + 4, 0);
                    graphics.DrawString(DateTime.Now.ToString(), font, PdfBrushes.Black, imageSize + 4, textSize + 4);
                }

                var signedFile = MyFile.GetFirstFreeFilename(Path.Combine(Path.GetDirectoryName(file) ?? "", Path.GetFileNameWithoutExtension(file) + "_signed.pdf"));
                // Saved in memory first, so a failure leaves no partial file behind.
                var output = new MemoryStream();
                doc.Save(output);
                doc.Close(true);
                File.WriteAllBytes(signedFile, output.ToArray());
                FileConverted = signedFile;
                IsConverted = true;
            }
            catch (Exception ex)
            {
                WritePaddedError(STRINGS.FileGenericError + file + " - " + ex.Message);
            }
        }
    }
}
