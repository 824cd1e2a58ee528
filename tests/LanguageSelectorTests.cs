using Quoting4ActLanguage;
using Xunit;

namespace Enterprise.Tests
{
    public class LanguageSelectorTests
    {
        [Fact]
        public void CaptionsComeInEnglishForAKeyboardOfAnotherLanguage()
        {
            // Off Windows the keyboard-layout call fails, so the selector falls back to US English and
            // reads the neutral (English) resources.
            var selector = LanguageSelector.GetInstance();
            Assert.True(selector.IsEnglish);
            Assert.False(selector.IsFrench);
            Assert.Equal("To:", selector.GetString("ToColon"));
        }
    }
}
