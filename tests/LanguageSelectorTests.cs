using System.Globalization;
using System.Reflection;
using Quoting4ActLanguage;
using Xunit;

namespace Enterprise.Tests
{
    public class LanguageSelectorTests
    {
        [Fact]
        public void CaptionsComeInEnglishOrFrenchWithEnglishFallback()
        {
            // Off Windows the keyboard-layout call fails, so the selector falls back to US English.
            var selector = LanguageSelector.GetInstance();
            Assert.True(selector.IsEnglish);
            Assert.Equal("To:", selector.GetString("ToColon"));

            // A French keyboard sets the culture that the constructor builds from its string table.
            var field = typeof(LanguageSelector).GetField("culture", BindingFlags.NonPublic | BindingFlags.Static);
            var english = field.GetValue(null);
            var toFrench = typeof(LanguageSelector).Assembly.GetType("ValueConverter.bdK7Z0nfYNt5RxiClA")
                .GetMethod("IVprvxxXa4", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.StartsWith((string)toFrench.Invoke(null, new object[] { 0 }), "fr-CA");
            field.SetValue(null, CultureInfo.CreateSpecificCulture((string)toFrench.Invoke(null, new object[] { 8 })));
            try
            {
                Assert.Equal("Objet :", selector.GetString("Subject"));
                // A key with no French text falls back to the neutral (English) resources.
                Assert.Equal("Disclaimer", selector.GetString("Disclaimer"));
            }
            finally
            {
                field.SetValue(null, english);
            }
        }
    }
}
