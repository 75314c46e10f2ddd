using Xamarin.Forms;

namespace SyroLix.Views.Pages.SparesAndAccessories.Templates;

/// <summary>
/// Шаблон просмотра наличия детали по дилерам.
/// </summary>
public partial class ViewByDealerTemplate : ContentView
{
    /// <summary>
    /// Sets no BindingContext; row taps reach its commands through x:Reference this.
    /// </summary>
    public ViewByDealerTemplate()
    {
        InitializeComponent();
    }
}
