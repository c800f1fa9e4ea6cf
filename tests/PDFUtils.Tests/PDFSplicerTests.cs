/*
 * Checks the zips that PDFSplicer builds from the Invoice PDF, read back through TestPdf.Entries
 * as one name-and-pages string per entry. GetPages takes zero-based page indexes and keeps each
 * entry's requested page order. GetPagesAsSeparatesFiles names its entries page_N.pdf after the
 * zero-based index.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace com.evrivo.PDFUtils.Tests
{
    public class PDFSplicerTests
    {
        [Fact]
        public async Task GetPages_WritesOneEntryPerPropertiesWithItsPagesInOrder()
        {
            var zip = await PDFSplicer.GetPages(new MemoryStream(TestPdf.Invoice()), new[]
            {
                new PDFSplicerOutputProperties() { Filename = "back.pdf", EntryPageIndexes = new[] { 2, 0 } },
                new PDFSplicerOutputProperties() { Filename = "middle.pdf", EntryPageIndexes = new[] { 1 } },
            });

            // Indexes 2 then 0 put the third page before the first, and the entries appear in the
            // order the properties were given.
            Assert.Equal(new[]
            {
                "back.pdf: Third page | Invoice No: 7 Total: 42",
                "middle.pdf: Second page",
            }, TestPdf.Entries(zip));
        }

        [Fact]
        public async Task GetPagesAsSeparatesFiles_WritesOnePdfPerPage()
        {
            var zip = await PDFSplicer.GetPagesAsSeparatesFiles(new MemoryStream(TestPdf.Invoice()));

            Assert.Equal(new[]
            {
                "page_0.pdf: Invoice No: 7 Total: 42",
                "page_1.pdf: Second page",
                "page_2.pdf: Third page",
            }, TestPdf.Entries(zip));
        }
    }
}
