using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Converters
{
    /// <summary>
    /// An image embedded in this assembly, named by its manifest resource name.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider) => ImageSource.FromResource(Source, typeof(ImageResourceExtension).Assembly);

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
