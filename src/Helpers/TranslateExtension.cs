using ObleRix.Resources;
using Plugin.Multilingual;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleRix.Helpers
{
    /// <summary>
    /// {helpers:Translate Key}: the text of Key in AppResources for the current culture.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            var translation = AppResources.ResourceManager.GetString(Text, CrossMultilingual.Current.CurrentCultureInfo);
            // A key with no text in that language shows the key itself.
            return string.IsNullOrEmpty(translation) ? Text : translation;
        }
    }
}
