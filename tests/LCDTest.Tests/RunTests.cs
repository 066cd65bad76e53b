/*
 * Launches the program with command-line arguments, drives it with clicks or a window close, then
 * checks its exit code and the INI log it writes, with a fresh temporary log path per run or the
 * default file next to the program when no arguments are given.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace LCDTest.Tests
{
    /// <summary>
    /// Runs of the program as its own process, each ending in its exit code and log entry.
    /// </summary>
    public class RunTests
    {
        private static string TempFile()
        {
            // Only a name is made here; the program's log write creates the file.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void TimeoutExitsZeroAndLogsUnderTheSection()
        {
            string log = TempFile();
            // The arguments wrap values in brackets and escaped quotes; the expected header
            // [Display], written once, shows that the wrapping is removed before the section is
            // used.
            using (LcdProcess run = new LcdProcess("[White] \\\"English\\\" [8] \"\" [2] [4] \"[Display]\" \"\\\"" + log + "\\\"\"")) {
                Assert.Equal(0, run.ExitCode());
            }
            Assert.Equal(new[] { "[Display]", "Result=Test time out." }, File.ReadAllLines(log));
        }

        [Theory]
        [InlineData(-60, 1, "Test pass.", false)]
        [InlineData(60, 0, "Test fail.", true)]
        [InlineData(180, 255, "Test cancel.", false)]
        public void FiveClicksReachTheButtonsAndEachButtonGivesItsVerdict(int buttonOffset, int exitCode, string text, bool noArguments)
        {
            string log = noArguments ? Path.Combine(LcdProcess.Dir, "log.txt") : TempFile();
            // Deleting first matters because the log writer keeps existing lines, so a log.txt
            // left by an earlier run would add lines to the check.
            File.Delete(log);
            string section = noArguments ? "LCD" : "Verdict";
            string arguments = noArguments ? "" : "\"\" \"\" \"\" \"\" 30 \"\" " + section + " " + log;
            using (LcdProcess run = new LcdProcess(arguments)) {
                run.ClickForm(5);
                // From the centre, 60 above is Pass (exit 1), 60 below is Fail (exit 0) and 180
                // below is Cancel (exit 255).
                run.Click(run.Width / 2, run.Height / 2 + buttonOffset);
                Assert.Equal(exitCode, run.ExitCode());
            }
            Assert.Equal(new[] { "[" + section + "]", "Result=" + text }, File.ReadAllLines(log));
        }

        [Fact]
        public void ClosingTheWindowEndsTheRunAtOnceAsAFail()
        {
            using (LcdProcess run = new LcdProcess("")) {
                run.Close();
                // Closing must end the run within 3 seconds, with 0, the fail exit code.
                Assert.Equal(0, run.ExitCode(3000));
            }
        }

        [Fact]
        public void ScreensRunOnTheirOwnThroughTheBrightnessSweepToTheButtons()
        {
            string log = TempFile();
            using (LcdProcess run = new LcdProcess("White English 1 \"\" 30 1 LCD " + log)) {
                // Five one-second colour screens, then the sweep: clicks on the Pass button's place
                // from then on hit the sweep's picture until the buttons show.
                Thread.Sleep(7000);
                // Each round waits about 1.8 seconds: 800 ms inside Click plus up to 1000 ms in
                // HasExited.
                do {
                    run.Click(run.Width / 2, run.Height / 2 - 60);
                } while (!run.HasExited(1000));
                Assert.Equal(1, run.ExitCode());
            }
            Assert.Equal(new[] { "[LCD]", "Result=Test pass." }, File.ReadAllLines(log));
        }

        [Fact]
        public void APictureThatIsNoImageFailsTheTest()
        {
            string log = TempFile();
            string picture = TempFile();
            File.WriteAllText(picture, "not an image");
            using (LcdProcess run = new LcdProcess("White English 8 " + picture + " 30 4 LCD " + log)) {
                run.ClickForm(5);
                // The unreadable picture gives exit 0 and an Error key in place of Result.
                Assert.Equal(0, run.ExitCode());
            }
            Assert.Equal(new[] { "[LCD]", "Error=Show picture exception." }, File.ReadAllLines(log));
        }
    }
}
