/*
 * Tests the CPU usage readout, the autostart shortcut and the screenshot feature against the real
 * system. The file tests work in a fresh random folder under the temp path and delete it
 * afterwards.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace ShutdowNer.Tests
{
    public class FeaturesTests
    {
        [Fact]
        public void CpuUsageNeedsTheCounter()
        {
            CpuUsage cpu = new CpuUsage();
            // Before InitialisierePerformanceCounter is called, GetCPUUsage returns "n/a" instead
            // of a number.
            Assert.Equal("n/a", cpu.GetCPUUsage());

            cpu.InitialisierePerformanceCounter();
            float usage;
            Assert.True(float.TryParse(cpu.GetCPUUsage(), out usage));
        }

        [Fact]
        public void ShortcutKeepsTheMinimizedParameter()
        {
            string folder = NewFolder();
            AdditionalFeatures features = new AdditionalFeatures();
            Assert.False(features.CheckForMinimizedStartupParameter(folder, "ShutdowNer.exe"));

            features.CreateShortcut(folder, "ShutdowNer.exe", true);
            Assert.True(features.CheckForMinimizedStartupParameter(folder, "ShutdowNer.exe"));

            // Creating the shortcut again without the flag overwrites the same .lnk file, so the
            // parameter is gone and the folder still holds one file.
            features.CreateShortcut(folder, "ShutdowNer.exe");
            Assert.False(features.CheckForMinimizedStartupParameter(folder, "ShutdowNer.exe"));
            Assert.Equal(new string[] { Path.Combine(folder, "ShutdowNer.lnk") }, Directory.GetFiles(folder));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ScreenshotIsSavedAsJpeg()
        {
            string folder = NewFolder();

            new AdditionalFeatures().MakeScreenshot(folder);

            string file = Path.GetFileName(Assert.Single(Directory.GetFiles(folder)));
            // The file name is "shutdowner_" followed by a date and a four-digit time, with a
            // .jpeg extension.
            Assert.Matches(new Regex(@"^shutdowner_\d{4}-\d{2}-\d{2}_\d{4}\.jpeg$"), file);
            Assert.True(new FileInfo(Path.Combine(folder, file)).Length > 0);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// GetRandomFileName gives a fresh name each time, so tests never see each other's files.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
