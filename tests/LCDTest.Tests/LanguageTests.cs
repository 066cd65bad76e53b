/*
 * Loads the shipped Language.xml from the build output for several languages and checks the
 * verdict and label texts, and checks that a missing file leaves every string blank.
 */
using System.IO;
using Xunit;

namespace LCDTest.Tests
{
    public class LanguageTests
    {
        private static readonly string LanguageFile = Path.Combine(LcdProcess.Dir, "Language.xml");

        [Theory]
        [InlineData("English", "Pass", "Fail", "Cancel", "Brightness")]
        [InlineData("", "Pass", "Fail", "Cancel", "Brightness")]
        [InlineData("Chinese", "通过", "失败", "取消", "亮度")]
        public void ShippedLanguageFileGivesTheTexts(string language, string pass, string fail, string cancel, string brightness)
        {
            CLanguage lan = new CLanguage();
            lan.InitLanguage(LanguageFile, language);

            Assert.Equal(pass, lan.GetResultPass());
            Assert.Equal(fail, lan.GetResultFail());
            Assert.Equal(cancel, lan.GetResultCancel());
            // The command label's text is not pinned, only required to be present.
            Assert.False(string.IsNullOrEmpty(lan.GetLabelCommand()));
            Assert.Equal(brightness, lan.GetLabelBrightness());
        }

        [Fact]
        public void MissingFileBlanksEveryString()
        {
            CLanguage lan = new CLanguage();
            lan.InitLanguage(Path.Combine(LcdProcess.Dir, "missing.xml"), "English");

            // Indices 0 to 19 are each expected as an empty string rather than null.
            for (int i = 0; i < 20; i++) {
                Assert.Equal("", lan.GetString(i));
            }
        }
    }
}
