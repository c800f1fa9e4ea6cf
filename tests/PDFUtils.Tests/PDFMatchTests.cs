/*
 * Runs PDFMatch.GetMatches on the three-page Invoice PDF, which yields one Match per page. Page
 * text follows sorted reading order, with words joined by spaces and lines by newlines.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace com.evrivo.PDFUtils.Tests
{
    public class PDFMatchTests
    {
        [Fact]
        public void GetMatches_GivesFirstMatchOfEachPageInReadingOrder()
        {
            byte[] pdf = TestPdf.Invoice();

            // '^' anchors at the start of the page text, so this matches only if the upper line
            // comes first even though it is written second.
            var invoice = PDFMatch.GetMatches(new MemoryStream(pdf), "^Invoice No: 7");
            var page = PDFMatch.GetMatches(new MemoryStream(pdf), "page");
            // The first page matches the newline-spanning alternative; the other pages have no
            // digits, so their failed Match has an empty Value.
            var lines = PDFMatch.GetMatches(new MemoryStream(pdf), @"\d+\nTotal: 42$|\d+");

            Assert.Equal(new[] { true, false, false }, invoice.Select(m => m.Success));
            Assert.Equal(new[] { false, true, true }, page.Select(m => m.Success));
            Assert.Equal(new[] { "7\nTotal: 42", "", "" }, lines.Select(m => m.Value));
        }

        [Fact]
        public void GetMatches_UsesTheSorterHandedIn()
        {
            byte[] pdf = TestPdf.Invoice();

            // An Epsilon of 300 exceeds the 200-unit gap between the first page's lines, so they
            // merge into one space-joined line; with null, the lines stay apart and the pattern
            // fails.
            var wide = PDFMatch.GetMatches(new MemoryStream(pdf), "^Invoice No: 7 Total: 42$", new DefaultWordSorter() { Epsilon = 300 });
            var fallback = PDFMatch.GetMatches(new MemoryStream(pdf), "^Invoice No: 7 Total: 42$", null);

            Assert.True(wide[0].Success);
            Assert.False(fallback[0].Success);
        }
    }
}
