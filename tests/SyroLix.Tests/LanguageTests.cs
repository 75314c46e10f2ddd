using System;
using SyroLix.Resources;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xunit;

namespace SyroLix.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ChoosingRussianOnTheLanguageScreenTranslatesShownTexts() => AppHost.Run(async () =>
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new TranslateExtension { Text = nameof(AppResources.Common_Label_Cancel) }.ProvideValue(null));
            var vm = new LanguageSelectPageViewModel();

            vm.SetLanguageCommand.Execute("en").Subscribe();
            Assert.Equal("Cancel", label.Text);

            vm.SetLanguageCommand.Execute("ru").Subscribe();
            Assert.Equal("Отмена", label.Text);
            Assert.Equal("Отмена", AppResources.Common_Label_Cancel);
            Assert.True(vm.IsRus);

            vm.SetLanguageCommand.Execute("en").Subscribe();
        });
    }
}
