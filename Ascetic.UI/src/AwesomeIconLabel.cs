/*
 * Shows an icon glyph chosen by a code such as "fas-question-circle". When IconCode changes, the
 * prefix before the first hyphen selects a font resource key, and an unknown prefix puts the raw
 * code into Text. Otherwise the glyph comes from FontAwesomeCollection.Icons, falling back to the
 * "fas-question-circle" entry, and FontFamily is set from the matching OnPlatform<string>
 * resource.
 */
using System;
using System.Resources;
using Xamarin.Forms;

namespace Ascetic.UI
{
    public class AwesomeIconLabel : Label
    {
        public static readonly BindableProperty IconCodeProperty = BindableProperty.Create("IconCode", typeof(string), typeof(AwesomeIconLabel), null, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            // A null code leaves Text and FontFamily as they were.
            if (newValue != null)
            {
                var text = (newValue as string).Split('-')[0];
                
                string fontFamily = null;
                switch (text)
                {
                    case "icon": fontFamily = "Fontello"; break;
                    case "fas": fontFamily = "AwesomeSolidFamily"; break;
                    case "far": fontFamily = "AwesomeRegularFamily"; break;
                    case "fab": fontFamily = "AwesomeBrandsFamily"; break;
                    default:
                        (bindable as AwesomeIconLabel).Text = (newValue as string);
                        return;
                };
                // If the key is absent from the application resources, the label is left
                // unchanged.
                if (Application.Current.Resources.TryGetValue(fontFamily, out var iconFamila))
                {
                    if (FontAwesomeCollection.Icons.TryGetValue(newValue as string, out var newText))
                    {
                        (bindable as AwesomeIconLabel).Text = newText;
                    }
                    else
                    {
                        (bindable as AwesomeIconLabel).Text = FontAwesomeCollection.Icons["fas-question-circle"];
                    }
                    (bindable as AwesomeIconLabel).FontFamily = (iconFamila as OnPlatform<string>);
                }

            }
        });

        public string IconCode => (string)GetValue(IconCodeProperty);
    }
}
