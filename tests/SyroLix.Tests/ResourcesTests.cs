using System.Globalization;
using SyroLix.Resources;
using Xunit;

namespace SyroLix.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void LanguageSwitchPicksRussianOrEnglishStrings()
        {
            AppResources.Culture = new CultureInfo("ru");
            Assert.Equal("Отмена", AppResources.Common_Label_Cancel);
            AppResources.Culture = new CultureInfo("en");
            Assert.Equal("Cancel", AppResources.Common_Label_Cancel);
            AppResources.Culture = null;
        }
    }
}
