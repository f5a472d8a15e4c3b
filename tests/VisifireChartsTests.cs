/*
 * Checks that StringCollection.GetString returns the Content of the ContentString at a zero-based
 * index and throws ArgumentException for -1 and for Count, the first index past the end.
 */
using System;
using Visifire.Charts;
using Xunit;

namespace FrontEnd.Tests
{
    public class VisifireChartsTests
    {
        [Fact]
        public void GetStringReturnsTheContentAtAnIndexAndRejectsIndexesOutOfRange()
        {
            StringCollection strings = new StringCollection();
            strings.Add(new ContentString { Content = "first" });
            strings.Add(new ContentString { Content = "second" });

            Assert.Equal("second", strings.GetString(1));
            Assert.Throws<ArgumentException>(() => strings.GetString(-1));
            Assert.Throws<ArgumentException>(() => strings.GetString(strings.Count));
        }
    }
}
