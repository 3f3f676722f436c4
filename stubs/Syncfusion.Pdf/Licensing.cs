/*
 * Stand-in for Syncfusion.Licensing (see the README). It holds no keys and accepts none: every
 * document that this stand-in saves carries a notice on its first page that it was made by an
 * unlicensed copy of the PDF library.
 */
using iTextSharp.text.pdf;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            // No key is valid for the stand-in, so the notice below is always written.
        }

        internal static void AddUnlicensedNotice(PdfContentByte page)
        {
            page.BeginText();
            page.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false), 8);
            page.ShowTextAligned(PdfContentByte.ALIGN_LEFT, "Made by an unlicensed copy of the PDF library.", 4, 4, 0);
            page.EndText();
        }
    }
}
