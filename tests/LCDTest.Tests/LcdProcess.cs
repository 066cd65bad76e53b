using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace LCDTest.Tests
{
    /// <summary>
    /// Starts the built LCDTest.exe under mono, as the README does, and clicks on its window with
    /// xdotool. The test run must have an X display (xvfb-run -a).
    /// </summary>
    internal sealed class LcdProcess : IDisposable
    {
        public static readonly string Exe = typeof(MainForm).Assembly.Location;
        public static readonly string Dir = Path.GetDirectoryName(Exe);

        private readonly Process process;
        private readonly string window;
        public readonly int Width;
        public readonly int Height;

        public LcdProcess(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + arguments);
            info.UseShellExecute = false;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(info);

            window = XDoTool("search --sync --limit 1 --name \"LCD Test\"").Trim();
            string[] size = XDoTool("getdisplaygeometry").Trim().Split(' ');
            Width = int.Parse(size[0]);
            Height = int.Parse(size[1]);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Clicks at a point of the form, in form coordinates, then waits past the double-click
        /// time so that the next click is a click of its own.
        /// </summary>
        public void Click(int x, int y)
        {
            XDoTool("mousemove --window " + window + " " + x + " " + y + " click 1");
            Thread.Sleep(800);
        }

        /// <summary>
        /// Clicks on the right-hand side of the form, away from the prompt and the bottom label.
        /// </summary>
        public void ClickForm(int times)
        {
            for (int i = 0; i < times; i++) {
                Click(Width - 100, Height / 2);
            }
        }

        /// <summary>
        /// Asks the window to close with WM_DELETE_WINDOW, as a window manager's close does.
        /// </summary>
        public void Close()
        {
            IntPtr display = XOpenDisplay(null);
            long[] message = new long[24];
            message[0] = 33; // ClientMessage
            message[4] = long.Parse(window);
            message[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
            message[6] = 32;
            message[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
            XSendEvent(display, (IntPtr)message[4], false, IntPtr.Zero, message);
            XCloseDisplay(display);
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] message);
        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        public bool HasExited(int milliseconds)
        {
            return process.WaitForExit(milliseconds);
        }

        public int ExitCode(int milliseconds = 30000)
        {
            Assert.True(process.WaitForExit(milliseconds), "LCDTest did not exit");
            return process.ExitCode;
        }

        public void Dispose()
        {
            if (!process.HasExited) {
                process.Kill();
            }
        }

        private string XDoTool(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process xdotool = Process.Start(info)) {
                if (!xdotool.WaitForExit(30000)) {
                    xdotool.Kill();
                }
                return xdotool.StandardOutput.ReadToEnd();
            }
        }
    }
}
