using System.Collections.Generic;
using UglyToad.PdfPig.Content;

namespace com.evrivo.PDFUtils
{

    /// <summary>
    /// Processor of words within the PDF according to requirements.
    /// </summary>
    public interface IWordSorter
    {
        /// <summary>
        /// Sorts words based on the bounding boundaries placed on words by PDFPig.
        /// </summary>
        /// <param name="words"></param>
        /// <returns></returns>
        IEnumerable<Word> SortWords(IEnumerable<Word> words);

        /// <summary>
        /// Reduces words to lines based on XY boundaries.
        /// Useful when only line-level information is required.
        /// </summary>
        /// <param name="words"></param>
        /// <returns></returns>
        IEnumerable<IEnumerable<Word>> GetLines(IEnumerable<Word> words);
    }
}
