/*
 * Translates a resource key for XAML. ProvideValue looks up Text, the content property, in one
 * ResourceManager built lazily on first use, using the Multilingual plugin's current culture, and
 * falls back to the key itself. AtribuirLingua switches that culture for both the plugin and
 * AppResources. Text already provided stays as it was, so restart sends a RestartPage message for
 * listeners to rebuild pages.
 */
using Plugin.Multilingual;
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "GarriNix.Languages.Resources.AppResources";
        private static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            CultureInfo ci = CrossMultilingual.Current.CurrentCultureInfo;
            string translation = resmgr.Value.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
            }
            return translation;
        }

        public static void AtribuirLingua(string lingua, bool restart)
        {
            // new CultureInfo throws for a name it does not recognise, before either culture is
            // changed.
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(lingua);
            Languages.Resources.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;

            if (restart)
            {
                MessagingCenter.Send<string>("TranslateExtension", "RestartPage");
            }
        }
    }
}
