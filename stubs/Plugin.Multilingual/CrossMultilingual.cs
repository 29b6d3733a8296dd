// Stand-in for Plugin.Multilingual (not served): the culture that the app's texts are read in,
// starting at the device's UI culture.
using System.Globalization;

namespace Plugin.Multilingual
{
    public class CrossMultilingual
    {
        public static CrossMultilingual Current { get; } = new CrossMultilingual();
        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentUICulture;
    }
}
