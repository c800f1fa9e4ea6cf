/*
 * Wraps an enumerator as a lazy sequence that resumes where it stands and is walked once.
 */
using System.Collections.Generic;

namespace com.evrivo.PDFUtils
{
    public static class EnumeratorUtils
    {  
        public static IEnumerable<T> ToIEnumerable<T>(this IEnumerator<T> enumerator)
        {
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }
    }
}
