/*
 * Checks that ToIEnumerable continues from the enumerator's current position: after one MoveNext
 * consumes 1, only 2 and 3 remain.
 */
using System.Collections.Generic;
using Xunit;

namespace com.evrivo.PDFUtils.Tests
{
    public class EnumeratorUtilsTests
    {
        [Fact]
        public void ToIEnumerable_YieldsWhatTheEnumeratorHasLeft()
        {
            IEnumerator<int> enumerator = new List<int>() { 1, 2, 3 }.GetEnumerator();
            enumerator.MoveNext();

            Assert.Equal(new[] { 2, 3 }, enumerator.ToIEnumerable());
        }
    }
}
