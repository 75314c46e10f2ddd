// Stand-in for Xamarin.CommunityToolkit's LocalizationResourceManager: the app's resources looked
// up in the current culture. Every culture assignment, even of the same culture, raises
// PropertyChanged, so bindings over the indexer and LocalizedString values follow it.
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Xamarin.CommunityToolkit.Helpers
{
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        public static LocalizationResourceManager Current { get; } = new LocalizationResourceManager();

        private ResourceManager _resourceManager;
        private CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        public event PropertyChangedEventHandler PropertyChanged;

        public CultureInfo CurrentCulture
        {
            get => _currentCulture;
            set
            {
                _currentCulture = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        public string this[string text] => GetValue(text);

        public void Init(ResourceManager resourceManager) => _resourceManager = resourceManager;

        public string GetValue(string text) => _resourceManager.GetString(text, _currentCulture);
    }
}
