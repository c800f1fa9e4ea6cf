using System;
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig.Content;

namespace com.evrivo.PDFUtils
{
    /// <summary>
    /// Provides a default implementation of a word boundary implementation for the library, without needing to implement one separately. 
    /// </summary>
    public class DefaultWordSorter : IWordSorter
    {
        /// <summary>
        /// The arrangement of lines in a PDF is relative to the XY plane, with (0,0) initiating at the lower-left corner of the page.
        /// The XY plane at 1:1 for this application, so rounding errors would not apply.
        /// In order to have a more forgiving posture on the line orientation (Y-axis), this property allows flexibility in providing
        /// a varience of which a line is considered equal or outside the current line.
        /// </summary>
        public double Epsilon { get; set; } = 8.0;

        public IEnumerable<IEnumerable<Word>> GetLines(IEnumerable<Word> words)
        {
            List<IEnumerable<Word>> output = new List<IEnumerable<Word>>();
            // Read once, so a sequence that can be walked only once keeps all its words.
            words = words.ToList();
            if (words.Any())
            {
                // Larger Y is higher on the page, so descending Y gives top-to-bottom order.
                var sw = words.OrderByDescending(w => w.BoundingBox.Centroid.Y);
                List<Word> workingWord = new List<Word>();
                // The first line's reference Y is taken from the topmost word, whatever the input order.
                double? lineReferenceY = sw.First().BoundingBox.Centroid.Y;
                //process words by line horizontally using the XY plane, measuring from bottom-left corner of the pdf.
                foreach (var word in sw)
                {
                    // A word stays in the current line while it is less than Epsilon from the
                    // line's reference Y; for example, with Epsilon 8 and a reference of 700, a
                    // word at 693 joins the line, and one at 692 starts a new line.
                    double actualDiff = Math.Abs((double)(word.BoundingBox.Centroid.Y - lineReferenceY));
                    if (lineReferenceY.HasValue && actualDiff >= Epsilon)
                    {
                        // Within a line, words run left to right by centre X.
                        output.Add(workingWord.OrderBy(m => m.BoundingBox.Centroid.X).ToList());
                        workingWord.Clear();
                        // The reference changes only when a new line begins, so it is always
                        // measured from that line's first word and not from the previous word.
                        lineReferenceY = word.BoundingBox.Centroid.Y;
                    }

                    workingWord.Add(word);
                }

                // Flushes the last line, which no later word closes.
                if (workingWord.Any())
                    output.Add(workingWord.OrderBy(m => m.BoundingBox.Centroid.X).ToList());
            }
            // Empty input gives an empty list.
            return output;
        }

        public IEnumerable<Word> SortWords(IEnumerable<Word> words)
        {
            return GetLines(words).SelectMany(l => l);
        }
    }
}
