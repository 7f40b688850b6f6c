/*
 * Checks UpdateDate.GetVersion by writing an AutoUpdater.xml into a fresh temporary folder, or
 * none at all, and asserting the number it returns: the first Version element's Num, or 0.0 for a
 * missing, empty or Version-less file.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using RalveVik;
using Xunit;

namespace RalveVik.Tests
{
    public class UpdateDateTests
    {
        // GetVersion reads Dir + @"\AutoUpdater.xml"; the file is written at exactly that string.
        private static double Read(string content)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // Null content writes no file, so GetVersion meets a missing file; File.Delete then
            // does nothing rather than throwing.
            if (content != null)
                File.WriteAllText(dir + @"\AutoUpdater.xml", content);
            double version = UpdateDate.GetVersion(dir);
            File.Delete(dir + @"\AutoUpdater.xml");
            return version;
        }

        [Theory]
        [InlineData("<AutoUpdater><Version Num=\"2.0\"/><Version Num=\"3.0\"/></AutoUpdater>", 2.0)]
        [InlineData(null, 0.0)]
        [InlineData("<AutoUpdater></AutoUpdater>", 0.0)]
        [InlineData("", 0.0)]
        public void GetVersion_ReadsFirstVersionNumOrZero(string content, double expected)
        {
            Assert.Equal(expected, Read(content));
        }

        [Fact]
        public void GetVersion_IgnoresCommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a comma as the decimal separator, so the assertion only holds
            // if "1.5" is parsed independently of the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5, Read("<AutoUpdater><Version Num=\"1.5\"/></AutoUpdater>"));
            }
            finally
            {
                // Restoring in finally keeps the German culture from reaching later tests on this
                // thread, even when the assertion fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
