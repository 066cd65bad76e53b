/*
 * Sets a gamma curve through the form, reads the device ramp back to check every channel, then
 * restores the ramp GetGamma saved.
 */
using System;
using Xunit;

namespace LCDTest.Tests
{
    public class GammaTests
    {
        [Fact]
        public void SetGammaWritesTheCurveAndSetGammaRestoresTheSavedRamp()
        {
            MainForm form = new MainForm();
            form.GetGamma();
            form.SetGamma(43);

            MainForm.RAMP read = new MainForm.RAMP();
            MainForm.GetDeviceGammaRamp(IntPtr.Zero, ref read);
            Assert.Equal(0, read.Red[0]);
            for (int i = 1; i < 256; i++) {
                // The argument 43 is expected as exponent 4.3; i = 255 gives 1^4.3 * 65535 + 0.5,
                // which the cast truncates to 65535.
                ushort expected = (ushort)(Math.Pow((i + 1) / 256.0, 4.3) * 65535 + 0.5);
                Assert.Equal(expected, read.Red[i]);
                Assert.Equal(expected, read.Green[i]);
                Assert.Equal(expected, read.Blue[i]);
            }

            form.SetGamma();
            MainForm.GetDeviceGammaRamp(IntPtr.Zero, ref read);
            // Restored entries are expected at i * 257, so entry 200 holds 51400.
            Assert.Equal(200 * 257, read.Red[200]);
            Assert.Equal(255 * 257, read.Blue[255]);
        }
    }
}
