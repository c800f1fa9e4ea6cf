/*
 * Splits one PDF into several PDFs packed as entries of a zip archive held in memory. Each output
 * names a file and the zero-based source page indexes it takes. The public methods open the source
 * once in import mode and add one entry per output, and the private helper fills each entry in
 * turn. The returned stream stays open and is rewound.
 */
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace com.evrivo.PDFUtils
{
    public static class PDFSplicer
    {

        /// <summary>
        /// Copies the listed pages into a new document in the order given, without annotations, so
        /// indexes may repeat or reorder pages.
        /// </summary>
        private static async Task GetPages(PdfDocument inputPdf, int[] pageIndexes, Stream outputStream)
        {
            await Task.Run(() =>
            {
                PdfDocument outputPdf = new PdfDocument();
                foreach (int page in pageIndexes)
                {
                    PdfPage pdfPage = inputPdf.Pages[page];
                    outputPdf.AddPage(pdfPage, AnnotationCopyingType.DoNotCopy);
                }

                MemoryStream memoryStream = new MemoryStream();
                outputPdf.Save(memoryStream);
                // CopyTo reads from the current position, so without rewinding nothing would be
                // copied.
                memoryStream.Position = 0;

                memoryStream.CopyTo(outputStream);
            });
        }

        public static async Task<Stream> GetPages(Stream pdf, PDFSplicerOutputProperties[] pageIndexes)
        {
            Stream outputStream = new MemoryStream();
            // The final true leaves outputStream open after disposal writes the zip directory, so
            // it can be rewound and returned.
            using (ZipArchive archive = new ZipArchive(outputStream, ZipArchiveMode.Create, true))
            {
                using (PdfDocument inputPdf = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                {
                    foreach (PDFSplicerOutputProperties properties in pageIndexes)
                    {
                        // Entries are awaited one by one, since a create-mode archive allows only
                        // one open entry stream at a time.
                        ZipArchiveEntry entry = archive.CreateEntry(properties.Filename);
                        using (Stream entryStream = entry.Open())
                        {
                            await GetPages(inputPdf, properties.EntryPageIndexes, entryStream);
                        }
                    }
                }
            }

            outputStream.Position = 0;
            return outputStream;
        }

        public static async Task<Stream> GetPagesAsSeparatesFiles(Stream pdf)
        {
            Stream outputStream = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(outputStream, ZipArchiveMode.Create, true))
            {
                using (PdfDocument inputPdf = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                {
                    // One output per page, so a three-page input yields page_0.pdf, page_1.pdf and
                    // page_2.pdf.
                    PDFSplicerOutputProperties[] props = new PDFSplicerOutputProperties[inputPdf.PageCount];
                    for (int i = 0; i < props.Length; i++)
                    {
                        props[i] = new PDFSplicerOutputProperties()
                        {
                            Filename = $"page_{i}.pdf",
                            EntryPageIndexes = new int[]{i},
                        };
                    }

                    foreach(PDFSplicerOutputProperties properties in props)
                    {
                        ZipArchiveEntry entry = archive.CreateEntry(properties.Filename);
                        using (Stream entryStream = entry.Open())
                        {
                            await GetPages(inputPdf, properties.EntryPageIndexes, entryStream);
                        }
                    }
                }
            }

            outputStream.Position = 0;
            return outputStream;
        }
    }

    public class PDFSplicerOutputProperties
    {
        public string Filename { get; set; }
        public int[] EntryPageIndexes { get; set; }
    }
}
