using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace com.evrivo.PDFUtils
{
    public static class PDFMatch
    {
        /// <summary>
        /// Get regex Match information based on the pattern. The method will not return multiple Match instances for each match pattern, but will return the match based on the pattern input.
        /// </summary>
        /// <param name="pdf">PDF input stream.</param>
        /// <param name="pattern">---pattern should not account for line breaks---
        ///       ex. colon character(s) on a single line:
        ///       "(^.*:(\x0D)?(\x0A)?(\x20)?.*$)?"
        /// </param>
        /// <param name="wordSorter">Implementation of boundary determining words/lines in the PDF. Defaults to DefaultWordSorter.</param>
        /// <returns></returns>
        public static Match[] GetMatches(Stream pdf, string pattern, IWordSorter wordSorter = default)
        {
            // A null sorter falls back to the default line grouping.
            if (wordSorter == default)
                wordSorter = new DefaultWordSorter();

            Regex re = new Regex(pattern);

            Match[] outputMatch = default;
            using (PdfDocument document = PdfDocument.Open(pdf))
            {
                // One slot per page, filled in page order, so index i holds the result for the
                // i-th page.
                outputMatch = new Match[document.NumberOfPages];
                int i = 0;
                foreach (Page page in document.GetPages())
                {
                    // Rebuilds each page's text as top-to-bottom lines so the pattern sees reading
                    // order rather than the raw order of words in the file.
                    var sortedWords = wordSorter.GetLines(page.GetWords().GetEnumerator().ToIEnumerable());
                    var lines = sortedWords.Select(l => string.Join(" ", l.Select(w => w.Text)));
                    // Words are joined by single spaces and lines by "\n"; without
                    // RegexOptions.Multiline, ^ and $ still anchor to the whole page text.
                    string lineText = string.Join("\n", lines);
                    // Only the first match per page is kept; a page with no match gets an
                    // unsuccessful Match, not null.
                    outputMatch[i] = re.Match(lineText);
                    i++;
                }
            }

            return outputMatch;
        }
    }
}
