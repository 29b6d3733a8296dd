using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix
{
    /// <summary>
    /// Base of the converters, each used in XAML as a markup extension ({local:Name}).
    /// </summary>
    public abstract class CVTBase : IValueConverter, IMarkupExtension
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
        public object ProvideValue(IServiceProvider serviceProvider) => this;
        protected static Color Cor(string chave) => (Color)Application.Current.Resources[chave];
    }

    /// <summary>Side panel buttons: the open panel's button stands out.</summary>
    public class CVTBoolTOListaBackGround : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Cor((bool)value ? "MediumColor" : "HighColor");
    }

    /// <summary>Topic buttons: the selected topic stands out.</summary>
    public class CVTBoolTOBackGround : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Cor((bool)value ? "MediumColor" : "LowColor");
    }

    public class CVTBoolTOTextColor : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Cor((bool)value ? "LowColor" : "ReadingText");
    }

    /// <summary>A note with no text yet shows its placeholder in the EmptyText colour.</summary>
    public class CVTInformacaoPlaceholderTOColor : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Cor(string.IsNullOrEmpty((string)value) ? "EmptyText" : "ReadingText");
    }

    /// <summary>A selected topic shows the delete image.</summary>
    public class CVTListaBoolTOImagem : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (bool)value ? new FileImageSource { File = "Deletar.png" } : null;
    }

    /// <summary>A topic can be deleted only while it has no notes.</summary>
    public class CVTListaCountTOVisibility : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (int)value == 0;
    }

    /// <summary>A minutes never saved (ID 0) has nothing to deactivate.</summary>
    public class CVTIDArquivoTOVisibility : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (int)value != 0;
    }

    /// <summary>The model's "dd/MM/yyyy" string to the picker's date and back.</summary>
    public class CVTStringTODate : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => DateTime.ParseExact((string)value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => ((DateTime)value).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>The model's "HH:mm" string to the picker's time and back.</summary>
    public class CVTStringTOTime : CVTBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => TimeSpan.ParseExact((string)value, "hh\\:mm", CultureInfo.InvariantCulture);
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => ((TimeSpan)value).ToString("hh\\:mm", CultureInfo.InvariantCulture);
    }
}
