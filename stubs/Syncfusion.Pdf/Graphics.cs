/*
 * Stand-in for the drawing part of Syncfusion's PDF library (see the README): the graphics of a
 * signature appearance record what is drawn, top-left based as in Syncfusion, and replay it on an
 * iTextSharp template, bottom-left based, when the document is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Syncfusion.Drawing
{
    public record struct SizeF(float Width, float Height);

    public record struct RectangleF(float X, float Y, float Width, float Height);
}

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfFontFamily { Helvetica, Courier, TimesRoman, Symbol, ZapfDingbats }

    public abstract class PdfFont
    {
        internal BaseFont Font = null!;
        public float Size { get; protected set; }
    }

    public class PdfStandardFont : PdfFont
    {
        static readonly string[] Names = { BaseFont.HELVETICA, BaseFont.COURIER, BaseFont.TIMES_ROMAN, BaseFont.SYMBOL, BaseFont.ZAPFDINGBATS };

        public PdfStandardFont(PdfFontFamily fontFamily, float size)
        {
            Font = BaseFont.CreateFont(Names[(int)fontFamily], BaseFont.WINANSI, false);
            Size = size;
        }
    }

    public class PdfBrush
    {
        internal BaseColor Color = BaseColor.Black;
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black => new PdfBrush { Color = BaseColor.Black };
    }

    public abstract class PdfImage
    {
        internal Image Image = null!;
    }

    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            Image = Image.GetInstance(bytes.ToArray());
        }
    }

    public class PdfGraphics
    {
        // Each entry draws on a template whose height it is given.
        internal readonly List<Action<PdfContentByte, float>> Drawings = new();

        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            Drawings.Add((page, h) => page.AddImage(image.Image, width, 0, 0, height, x, h - y - height));
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, float x, float y)
        {
            Drawings.Add((page, h) =>
            {
                page.BeginText();
                page.SetColorFill(brush.Color);
                page.SetFontAndSize(font.Font, font.Size);
                page.ShowTextAligned(PdfContentByte.ALIGN_LEFT, s, x, h - y - font.Size, 0);
                page.EndText();
            });
        }
    }

    public class PdfTemplate
    {
        public PdfGraphics Graphics { get; } = new();
    }
}

namespace Syncfusion.Pdf.Interactive
{
    public class PdfAppearance
    {
        public Graphics.PdfTemplate Normal { get; } = new();
    }
}
