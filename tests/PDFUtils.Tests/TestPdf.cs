using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace com.evrivo.PDFUtils.Tests
{
    /// <summary>
    /// Builds the test PDFs in memory and reads back what the library writes.
    /// </summary>
    internal static class TestPdf
    {
        /// <summary>
        /// Three pages; the first page's lower line is written before its upper one.
        /// </summary>
        public static byte[] Invoice()
        {
            return Build(
                new[] { ("Total: 42", 200.0, 500.0), ("Invoice No: 7", 50.0, 700.0) },
                new[] { ("Second page", 50.0, 700.0) },
                new[] { ("Third page", 50.0, 700.0) });
        }

        /// <summary>
        /// One page per array, each text at its baseline (x, y) in Helvetica 12.
        /// </summary>
        public static byte[] Build(params (string Text, double X, double Y)[][] pages)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (var texts in pages)
            {
                PdfPageBuilder page = builder.AddPage(PageSize.A4);
                foreach (var text in texts)
                    page.AddText(text.Text, 12, new PdfPoint(text.X, text.Y), font);
            }

            return builder.Build();
        }

        /// <summary>
        /// The words of the first page, in the order PdfPig gives them.
        /// </summary>
        public static List<Word> Words(byte[] pdf)
        {
            using (PdfDocument document = PdfDocument.Open(pdf))
                return document.GetPage(1).GetWords().ToList();
        }

        /// <summary>
        /// Each zip entry as "name: page | page ...", each page's words joined by spaces.
        /// </summary>
        public static List<string> Entries(Stream zip)
        {
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Read))
            {
                return archive.Entries.Select(entry =>
                {
                    MemoryStream pdf = new MemoryStream();
                    using (Stream stream = entry.Open())
                        stream.CopyTo(pdf);
                    using (PdfDocument document = PdfDocument.Open(pdf.ToArray()))
                        return entry.FullName + ": " + string.Join(" | ", document.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
                }).ToList();
            }
        }
    }
}
