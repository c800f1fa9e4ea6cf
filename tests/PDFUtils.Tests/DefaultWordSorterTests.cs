/*
 * Checks DefaultWordSorter on pages built by TestPdf. GetLines should order lines top to bottom
 * and words left to right by position, whatever order the words arrive in. SortWords should
 * flatten those lines into one sequence. On the Invoice page the lower line is written first, so
 * the reading order can only come from position.
 */
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig.Content;
using Xunit;

namespace com.evrivo.PDFUtils.Tests
{
    public class DefaultWordSorterTests
    {
        /// <summary>
        /// Renders each line as its word texts joined by single spaces, so the assertions compare
        /// whole lines.
        /// </summary>
        private static string[] Texts(IEnumerable<IEnumerable<Word>> lines)
        {
            return lines.Select(l => string.Join(" ", l.Select(w => w.Text))).ToArray();
        }

        [Fact]
        public void GetLines_GroupsEveryWordOfASequenceReadOnceIntoLines()
        {
            List<Word> words = TestPdf.Words(TestPdf.Invoice());

            // Handed in as PDFMatch hands a page's words, a sequence that can be walked only once.
            var lines = new DefaultWordSorter().GetLines(words.GetEnumerator().ToIEnumerable());

            Assert.Equal(new[] { "Invoice No: 7", "Total: 42" }, Texts(lines));
        }

        [Fact]
        public void GetLines_GivesTheSameLinesInAnyInputOrder()
        {
            List<Word> words = TestPdf.Words(TestPdf.Invoice());
            // Reversing the words makes the input order differ from PdfPig's.
            words.Reverse();

            Assert.Equal(new[] { "Invoice No: 7", "Total: 42" }, Texts(new DefaultWordSorter().GetLines(words)));
        }

        [Fact]
        public void GetLines_StartsALineEpsilonOrMoreFromTheLinesFirstWord()
        {
            // Reference 700: 693 joins, 692 starts a line, and 686 joins 692's line.
            List<Word> words = TestPdf.Words(TestPdf.Build(new[] { ("a", 50.0, 700.0), ("b", 100.0, 693.0), ("c", 50.0, 692.0), ("d", 100.0, 686.0) }));

            // With the default Epsilon this gives two lines, so that Epsilon must lie above 7 and
            // at most 8. 693 and 692 differ by only 1 yet fall on different lines, because each
            // word is measured against its line's first word rather than its neighbour.
            Assert.Equal(new[] { "a b", "c d" }, Texts(new DefaultWordSorter().GetLines(words)));
        }

        [Fact]
        public void GetLines_GivesAnEmptyListForNoWords()
        {
            // No words gives an empty result, not a single empty line.
            Assert.Empty(new DefaultWordSorter().GetLines(new Word[0]));
        }

        [Fact]
        public void SortWords_FlattensTheLinesInReadingOrder()
        {
            List<Word> words = TestPdf.Words(TestPdf.Invoice());
            words.Reverse();

            // Even from reversed input, the top line's words come before the bottom line's.
            var sorted = new DefaultWordSorter().SortWords(words).Select(w => w.Text);

            Assert.Equal(new[] { "Invoice", "No:", "7", "Total:", "42" }, sorted);
        }
    }
}
