// Stand-in for Xamarin.CommunityToolkit's LocalizedString: a text made by the app's generator,
// read again and announced whenever the current culture is set.
using System;
using System.ComponentModel;

namespace Xamarin.CommunityToolkit.Helpers
{
    public class LocalizedString : INotifyPropertyChanged
    {
        private readonly Func<string> _generator;

        public LocalizedString(Func<string> generator)
        {
            _generator = generator;
            LocalizationResourceManager.Current.PropertyChanged += (sender, e) =>
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Localized)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Localized => _generator();
    }
}
